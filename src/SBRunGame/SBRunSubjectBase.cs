/*
 * Plain subject that keeps a duplicate-free list of observers and, when Notify runs, calls
 * OnSubjectNotify on each in the order they were added.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


namespace SBRunGame
{
	// Subject
	public class SBRunSubjectBase : ISBRunSubject
	{
		protected List<ISBRunObserver> _observers = new List<ISBRunObserver>();

		public virtual void Notify(Enum notMsg, object val)
		{			
			// Copying first lets an observer remove itself from inside its callback.
			ISBRunObserver[] observers = _observers.ToArray();
			foreach(ISBRunObserver o in observers)
			{
				o.OnSubjectNotify(notMsg, val);
			}
		}
		
		public virtual void RemoveObserver(ISBRunObserver observer)
		{
			_observers.Remove(observer);
		}
		
		public virtual void AddObserver(ISBRunObserver observer)
		{
			if(!_observers.Contains(observer))
			{
				_observers.Add(observer);
			}
		}
	}
}
