/*
 * Generic singleton system base that is both subject and observer, with an isReleased flag so
 * Release cleans up once per Initialize. Release detaches from every subject and drops all
 * observers. OnDestroy calls Release if the system was initialized and not yet released.
 */
using System;
using System.Collections.Generic;

namespace SBRunGame
{
	public class SBRunSystemBase<T> : GameSingleton<T> , ISBRunObserver, ISBRunSubject  where T : NexusMonoBehaviour
	{
		protected List<ISBRunObserver> _observers = new List<ISBRunObserver>();
		protected List<ISBRunSubject> _subjects = new List<ISBRunSubject>();

		/// <summary>
		/// Starts true so that destroying a system that was never initialized skips Release.
		/// </summary>
		bool isReleased = true;
		public override void OnDestroy()
		{
			if( !isReleased ) Release();
			
			base.OnDestroy();
		}

		public virtual void Initialize( object obj = null ) { isReleased = false; }
		public virtual void Release()
		{
			// After the first call, Release does nothing until Initialize clears the flag again.
			if( isReleased ) return;
			isReleased = true;

			foreach(ISBRunSubject t in _subjects)
			{
				t.RemoveObserver(this);
			}

			_subjects.Clear();
			_observers.Clear();
		}
		
		public virtual void OnSubjectNotify(Enum eventType, object val){ }

		#region ISBRunSubject
		// Subject Interface
		public virtual void AddObserver(ISBRunObserver observer) 
		{
			if(!_observers.Contains(observer)) {
				_observers.Add (observer);
			}
		}
		
		public virtual void RemoveObserver(ISBRunObserver observer) 
		{
			_observers.Remove(observer);
		}
		
		public virtual void Notify(Enum notMsg, object val)
		{			
			ISBRunObserver[] observers = _observers.ToArray();
			foreach(ISBRunObserver o in observers)
			{
				o.OnSubjectNotify(notMsg, val);
			}
		}
		#endregion

		#region Add Remove Observer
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
			if(_subjects.Contains(subject))
			{
				_subjects.Remove(subject);
				subject.RemoveObserver(this);
			}
		}
		#endregion
	}
}
