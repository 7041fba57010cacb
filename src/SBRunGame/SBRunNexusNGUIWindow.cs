/*
 * Provides the base NGUI window, with observer and subject lists, reflection-based delayed calls,
 * label localisation, and the parameter bag that windows receive. Initialize releases any earlier
 * run and stores the WinInitParameter. It then replaces each label text that starts with "$" with
 * the looked-up string. Delayed calls wait in a list that a repeating InvokeCheck polls, running
 * each due call by method name on its target. Release cancels the poll, drops pending calls,
 * detaches from every subject and clears the observers.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace SBRunGame
{
	public class WinInitParameter
	{
		public SBRunNexusNGUIWindow targetWnd;
		public Dictionary<string, object> m_params = new Dictionary<string, object>();

		public WinInitParameter() {}
		public WinInitParameter(string key, object userData)
		{
			this[key] = userData;
		}
		public WinInitParameter(WinInitParameter copy)
		{
			// The copy gets its own dictionary holding the same value objects, but targetWnd is
			// not carried over.
			foreach(KeyValuePair<string, object> t in copy.m_params)
			{
				m_params.Add(t.Key, t.Value);
			}
		}

		public object this[string key]
		{
			get {
				object val = null;
				// A missing key returns null rather than throwing.
				m_params.TryGetValue(key, out val);
				return val;
			}
			set {
				// Removing first lets setting an existing key overwrite it instead of throwing.
				m_params.Remove(key);
				m_params.Add(key, value);
			}
		}
	}

	/// <summary>
	/// One pending delayed call. delay holds the Time.time it is due.
	/// </summary>
	public class InvokeObjects
	{
		public NexusMonoBehaviour target;
		public string methodName;
		public float delay;
		public object[] args;
	}

	public class SBRunNexusNGUIWindow : NexusNguiWindow, ISBRunSubject, ISBRunObserver
	{
		public bool noOrderArrange;
		protected WinInitParameter initParameters;
		protected List<ISBRunObserver> _observers = new List<ISBRunObserver>();
		protected List<ISBRunSubject> _subjects = new List<ISBRunSubject>();

		public virtual bool isPopupWnd { get { return false; } }
		public virtual bool isPageWnd { get { return false; } }
		public bool isInitialized { get; protected set; }

		public override void OnPushWindow()
		{
			Initialize(null);
		}

		public virtual void Initialize(object obj)
		{
			// Initializing again first runs Release, which also cancels pending delayed calls and
			// detaches subjects.
			if(isInitialized) Release();

			isInitialized = true;
			Reset();
			initParameters = obj as WinInitParameter;

			List<UILabel> labels = new List<UILabel>(GetComponentsInChildren<UILabel>(true));
			foreach(UILabel label in labels)
			{
				string text = label.text.TrimStart();
				if(text.StartsWith("$"))
				{
					// For example, a label reading "  $title_ok" is trimmed to "$title_ok" and
					// looked up under the key "title_ok".
					string key = text.Substring(text.IndexOf("$") + 1);
					label.text = NexusText.Get(key);
				}
			}
		}

		public virtual void Release()
		{
			if(IsInvoking("InvokeCheck")) CancelInvoke("InvokeCheck");
			methods.Clear();

			isInitialized = false;

			foreach(ISBRunSubject t in _subjects)
			{
				t.RemoveObserver(this);
			}

			_subjects.Clear();
			_observers.Clear();
		}

		public virtual void OnSubjectNotify(Enum notMsg, object val) { }

		public void OnResetRenderTexture(UITexture texture, Camera camera) { }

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
			// Iterating a snapshot lets an observer add or remove observers inside its callback
			// without breaking the loop.
			ISBRunObserver[] observers = _observers.ToArray();
			foreach(ISBRunObserver ob in observers)
			{
				ob.OnSubjectNotify(notMsg, val);
			}
		}
		#endregion

		#region Add Remove Observer
		public void AddSubject(ISBRunSubject subject)
		{
			if(!_subjects.Contains(subject))
			{
				_subjects.Add(subject);
				// Both sides are registered so that Release can find and detach every subject
				// later.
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

		public virtual void OnWindowUpdate(float deltaTime) { }

		#region 메소드 지연 참조
		List<InvokeObjects> methods = new List<InvokeObjects>();

		public void InvokeParams(string methodName, float time, params object[] arg)
		{
			InvokeObjects inv = new InvokeObjects();
			inv.methodName = methodName;
			// Called at Time.time 10 with a time of 2, the call gets a delay of 12.
			inv.delay = Time.time + time;
			inv.args = arg;
			inv.target = this;

			methods.Add(inv);

			// Only one poll ever runs, from the next frame. Its rate, 0.01 s or 0.05 s, is set by
			// whichever overload started it.
			if(!IsInvoking("InvokeCheck")) InvokeRepeating("InvokeCheck", 0f, 0.01f);
		}

		public void InvokeParams(NexusMonoBehaviour target, string methodName, float time, params object[] arg)
		{
			InvokeObjects inv = new InvokeObjects();
			inv.methodName = methodName;
			inv.delay = Time.time + time;
			inv.args = arg;
			inv.target = target;

			methods.Add(inv);

			if(!IsInvoking("InvokeCheck")) InvokeRepeating("InvokeCheck", 0f, 0.05f);
		}

		public void CancelInvokeParam(string methodName)
		{
			// Removes every pending call with that name, whatever its target, and stops the poll
			// once nothing is left.
			methods.RemoveAll(o => o.methodName.Equals(methodName));
			if(IsInvoking("InvokeCheck") && methods.Count <= 0) CancelInvoke("InvokeCheck");
		}

		private void InvokeCheck()
		{
			// Draining into a queue means a call scheduled from inside an invoked method lands in
			// the fresh list and runs on a later poll.
			Queue<InvokeObjects> pending = new Queue<InvokeObjects>(methods.ToArray());
			methods.Clear();

			while(pending.Count > 0)
			{
				InvokeObjects inv = pending.Dequeue();

				// inv.delay is the Time.time the call is due.
				if(inv.delay > Time.time)
				{
					methods.Add(inv);
					continue;
				}

				MethodInfo mi = inv.target.GetType().GetMethod(inv.methodName,
				                               BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
				try
				{
					mi.Invoke(inv.target, inv.args);
				}
				catch
				{
					// A missing or failing method leaves the calls after it queued.
					methods.AddRange(pending);
					throw;
				}
			}

			// Polling stops once every call has run, and a later InvokeParams starts it again.
			if(methods.Count <= 0)
				CancelInvoke("InvokeCheck");
		}
		#endregion
	}
}
