/*
 * Plain observer that tracks the subjects it watches, registering itself with each one in
 * AddSubject and unregistering from all of them in Release.
 */
using System;
using System.Collections.Generic;

namespace SBRunGame
{
	// Observer
	public class SBRunObserverBase : ISBRunObserver
	{
		protected List<ISBRunSubject> _subjects = new List<ISBRunSubject>();

		public virtual void Initialize( object obj = null ) { }
		public virtual void Release()
		{
			foreach(ISBRunSubject t in _subjects)
			{
				t.RemoveObserver(this);
			}

			_subjects.Clear();
		}

		public virtual void OnSubjectNotify(Enum eventType, object val) { }

		public void AddSubject(ISBRunSubject subject)
		{
			if(!_subjects.Contains(subject))
			{
				_subjects.Add(subject);
				subject.AddObserver(this);
			}
		}

		public void RemoveSubject(ISBRunSubject subject)
		{
			// Passing null does nothing.
			if(subject == null) return;

			if(_subjects.Contains(subject))
			{
				_subjects.Remove(subject);
				subject.RemoveObserver(this);
			}
		}
	}
}
