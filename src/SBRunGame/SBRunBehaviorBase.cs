using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;


namespace SBRunGame
{
	/// <summary>
	/// Base behaviour that is both subject and observer. Links are stored on both sides, so Release
	/// can unhook this object from every subject it joined.
	/// </summary>
	public class SBRunBehaviorBase : NexusMonoBehaviour, ISBRunSubject, ISBRunObserver
	{
		protected List<ISBRunObserver> _observers = new List<ISBRunObserver>();
		protected List<ISBRunSubject> _subjects = new List<ISBRunSubject>();

		public virtual void Initialize(object obj) { }

		/// <summary>
		/// Pending delayed calls are cancelled, and this object leaves every subject. Observers
		/// registered on this object are dropped from the list without being told.
		/// </summary>
		public virtual void Release()
		{
			if(IsInvoking("InvokeCheck")) CancelInvoke("InvokeCheck");
			methods.Clear();
			
			foreach(ISBRunSubject t in _subjects)
			{
				t.RemoveObserver(this);
			}
			
			_subjects.Clear();
			_observers.Clear();
		}
		
		public virtual void OnSubjectNotify(Enum notMsg, object val) { }

		#region ISBRunSubject
		public virtual void AddObserver(ISBRunObserver observer)
		{
			if(!_observers.Contains(observer))
			{
				_observers.Add(observer);
			}
		}
		
		public virtual void RemoveObserver(ISBRunObserver observer)
		{
			_observers.Remove(observer);
		}
		
		public virtual void Notify(Enum notMsg, object val)
		{
			// Notify walks a copy, so an observer may add or remove observers from inside its
			// callback without breaking the loop.
			ISBRunObserver[] observers = _observers.ToArray();
			foreach(ISBRunObserver ob in observers)
			{
				ob.OnSubjectNotify(notMsg, val);
			}
		}
		#endregion

		#region Add Remove Observer
		/// <summary>
		/// The link is made in both directions. A subject that is already listed is ignored, so
		/// repeated calls never cause double notifications.
		/// </summary>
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
		public void RemoveAllSubject()
		{
			foreach(ISBRunSubject t in _subjects)
			{
				t.RemoveObserver(this);
			}
			
			_subjects.Clear();
		}
		#endregion

		#region 메소드 지연 참조
		/// <summary>
		/// Pending delayed calls, each with its delay set to the Time.time it is due. InvokeCheck
		/// empties this list and rebuilds it on every pass.
		/// </summary>
		List<InvokeObjects> methods = new List<InvokeObjects>();
		// 메소드 지연 참조
		// 딜레이 시간(time)이후 참조 가능한 클래스일때만 쓸수 있다.
		// ( NexusMonoBehaviour<-MonoBehaviour, SBRunWndFramework<-NexusWindow, IPackageIndividual ... ETC )
		public void InvokeParams(string methodName, float time, params object[] arg)
		{
			InvokeObjects inv = new InvokeObjects();
			inv.methodName = methodName;
			inv.delay = Time.time + time;
			inv.args = arg;
			inv.target = this; // 기본적으로 현재 클래스를 타겟으로..
			
			methods.Add(inv);
			
			// Only one repeating InvokeCheck ever runs, from the next frame. If one is already
			// running, this call only sets its own due time, and the running poll keeps its rate.
			if(!IsInvoking("InvokeCheck")) InvokeRepeating("InvokeCheck", 0f, 0.01f);
		}
		// 해당 클래스에 메소드 지연 참조, 타겟이 필요시
		public void InvokeParams(NexusMonoBehaviour target, string methodName, float time, params object[] arg)
		{
			InvokeObjects inv = new InvokeObjects();
			inv.methodName = methodName;
			inv.delay = Time.time + time;
			inv.args = arg;
			inv.target = target;
			
			methods.Add(inv);
			
			// This overload polls every 0.05 s instead of 0.01 s. Whichever overload starts the
			// poll first fixes the rate.
			if(!IsInvoking("InvokeCheck")) InvokeRepeating("InvokeCheck", 0f, 0.05f);

		}
		public void CancelInvokeParam(string methodName)
		{
			// Every pending call with this name is removed, whatever its target.
			methods.RemoveAll(o => o.methodName.Equals(methodName));
			if(IsInvoking("InvokeCheck") && methods.Count <= 0) CancelInvoke("InvokeCheck"); 
		}
		
		private void InvokeCheck()
		{
			// Take a snapshot and clear the list, so a called method can queue new calls without
			// changing this pass.
			Queue<InvokeObjects> invTemp = new Queue<InvokeObjects>(methods.ToArray());
			methods.Clear();
			
			while(invTemp.Count > 0)
			{
				InvokeObjects inv = invTemp.Dequeue();
				
				// A call runs on the first pass at or after its due time, whatever the poll rate.
				if(inv.delay <= Time.time)
				{
					Type type = inv.target.GetType();
					// The name lookup also finds non-public and static methods on the target's
					// runtime type. Overloads that share the name make GetMethod throw
					// AmbiguousMatchException.
					MethodInfo mi = type.GetMethod(inv.methodName, 
					                               BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
					try
					{
						mi.Invoke(inv.target, inv.args);
					}
					catch
					{
						// A missing or failing method leaves the calls after it queued.
						methods.AddRange(invTemp);
						throw;
					}
				}
				else
				{
					methods.Add(inv);
				}
				
			}
			
			// 호출할 목록이 없으면 종료.
			if(methods.Count <= 0)
				CancelInvoke("InvokeCheck");
		}
		#endregion

	}
}
