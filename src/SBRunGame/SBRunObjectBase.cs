/*
 * Plain, non-Unity object that can both observe subjects and be observed, keeping one list of
 * subjects it watches and one of observers watching it.
 */
using System;
using System.Collections.Generic;

namespace SBRunGame
{
	// 기본 오브젝트
	public class SBRunObjectBase : ISBRunObserver, ISBRunSubject
	{
		protected List<ISBRunObserver> _observers = new List<ISBRunObserver>();
		protected List<ISBRunSubject> _subjects = new List<ISBRunSubject>();
		
		public virtual void Initialize( object obj = null ) { }
		public virtual void Release() 
		{
			// Release detaches from subjects only, and the observer list is kept, so observers
			// still receive later Notify calls.
			foreach(ISBRunSubject t in _subjects) { t.RemoveObserver(this); }
			_subjects.Clear();
		}
			
		public virtual void OnSubjectNotify(Enum eventType, object val){ }
		
		#region Add Remove Observer
		
		public void AddSubject(ISBRunSubject subject)
		{
			if(_subjects.Contains(subject) == false)
			{
				_subjects.Add(subject);
				subject.AddObserver(this);
			}
		}
		
		public virtual void RemoveSubject(ISBRunSubject subject)
		{
			if(_subjects.Contains(subject))
			{
				
				_subjects.Remove(subject);
				subject.RemoveObserver(this);
				
				subject = null;
			}
		}
		
		public virtual void Notify(Enum notMsg, object val)
		{			
			// A snapshot is iterated so that observers can unsubscribe during their own callback.
			ISBRunObserver[] observers = _observers.ToArray();
			foreach(ISBRunObserver o in observers) o.OnSubjectNotify(notMsg, val);
		}
		
		public virtual void RemoveObserver(ISBRunObserver observer) 
		{
			_observers.Remove(observer);
		}
		
		public virtual void AddObserver(ISBRunObserver observer) 
		{
			// Duplicates are ignored, so each observer is told once per Notify.
			if(_observers.Contains(observer) == false)
			{
				_observers.Add (observer);
			}
		}
		
		#endregion
	}
}
