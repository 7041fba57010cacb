/*
 * Defines a popup whose buttons run delegates passed in through its init parameters, with
 * SBRunPopupArg carrying the popup's type, texts and callbacks. Initialize reads the "popup"
 * argument, finds or adds an SBRunGetNGUIComponent, and passes this window with the OnButtonClick
 * message to its SetButtonEvent. For Custom popups it also stores each parameter holding an
 * SBRunPopupEventDelegate under that parameter's key. OnButtonClick looks up the clicked object's
 * name among those keys.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace SBRunGame
{
	public class SBRunPopupEventDelegate : EventDelegate
	{
		public List<object> callbackArgs { get; protected set; }
		
		[HideInInspector]
		public bool closeAfterCall = true;

		public SBRunPopupEventDelegate(MonoBehaviour _target, string _name, params object[] args) : base(_target, _name)
		{
			if(args != null)
			{
				for(int i = 0; i < args.Length; ++i)
				{
					// Arguments fill the target method's parameters by position.
					parameters[i].value = args[i];
				}
			}
		}
	}

	public class SBRunPopupArg
	{
		public delegate void _CallBack();

		public RunPopUPType type;
		public string title;
		public string message;
		public string subMessage;
		public _CallBack YesCallback;
		public _CallBack NoCallback;

		public SBRunPopupArg() {}
		public SBRunPopupArg(string _title, string _message, RunPopUPType _type = RunPopUPType.Confirm, string _subMessage = "")
		{
			type = _type;
			title = _title;
			message = _message;
			subMessage = _subMessage;
		}
	}

	public class SBRunNexusCallBackPopup : SBRunNexusPopupWnd
	{
		[SerializeField]
		protected SBRunGetNGUIComponent compos = null;		
		protected SBRunPopupArg popupArg = null;
		protected Dictionary<string, SBRunPopupEventDelegate> callbacks = new Dictionary<string, SBRunPopupEventDelegate>();
		
		public override void Initialize (object obj)
		{
			base.Initialize (obj);
			// Callbacks of an earlier Initialize are dropped, so a reused popup runs only its own.
			callbacks.Clear();

			popupArg = initParameters != null ? initParameters["popup"] as SBRunPopupArg : null;

			if(popupArg != null)
			{
				if(compos == null) compos = GetComponentInChildren<SBRunGetNGUIComponent>(true);
				if(compos == null) 
				{ 
					compos = gameObject.AddComponent<SBRunGetNGUIComponent>();
					compos.containerInclude = true;
					compos.widgetInclude = false;
					compos.Refresh();
				}

				if(popupArg.type == RunPopUPType.Custom)
				{
					foreach(KeyValuePair<string, object> t in initParameters.m_params)
					{
						if(t.Value == null) continue;

						Type tType = t.Value.GetType();
						
						// The type test is exact, and the key must equal the name of the button
						// object it serves, because OnButtonClick looks it up by that name.
						if(tType == typeof(SBRunPopupEventDelegate))
						{
							callbacks.Remove(t.Key);
							callbacks.Add(t.Key, t.Value as SBRunPopupEventDelegate);
						}
					}
				}

				compos.SetButtonEvent(	this,		NexusWndMsg.OnButtonClick );
			}
		}

		public override int OnButtonClick (GameObject _go)
		{
			SBRunPopupEventDelegate bt = null;
			if(callbacks.TryGetValue(_go.name, out bt))
			{
				// The close is scheduled 0.1 s later, so the callback below runs first while the
				// popup is still open.
				if(bt.closeAfterCall)
					Invoke("CloseComplete", 0.1f);

				bt.Execute();
				return 1;
			}

			// A return of 0 means no stored callback matched the clicked object.
			return 0;
		}
	}
}
