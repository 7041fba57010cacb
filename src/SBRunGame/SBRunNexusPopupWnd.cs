/*
 * Popup window base that, when its parameters name a target window, registers that window as its
 * observer. Button clicks are then forwarded to it as OnSubWndButtonClick, with the popup and the
 * clicked object in the parameters. Escape closes the popup unless a tutorial is in progress.
 * Closing hides all banners and calls ShowPopupUI with false for the popup's object name.
 */
using UnityEngine;
using System;

namespace SBRunGame
{
	public class SBRunNexusPopupWnd : SBRunNexusNGUIWindow, PxIBanner
	{
		[HideInInspector]
		public float hideTime;

		public override bool isPopupWnd { get { return true; } }
		public override bool isPageWnd { get { return false; } }

		public SBRunPanelTopMenu topHudMenu
		{
			get { return NexusSingleton<SBRunUISystem>.Instance.topMenu; }
		}

		public override void Initialize(object obj)
		{
			base.Initialize(obj);

			if(initParameters != null && initParameters.targetWnd != null)
				initParameters.targetWnd.AddSubject(this);
		}

		public override void Release()
		{
			// Release must unhook the target window before base.Release, while initParameters
			// still names it.
			if(initParameters != null && initParameters.targetWnd != null)
				initParameters.targetWnd.RemoveSubject(this);

			base.Release();
		}

		public override void OnWindowUpdate(float deltaTime)
		{
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				if(SBRunUtility.IsSettedID(NexusSingleton<SBRunTutorialManager>.Instance.GetProgressingTutorialID()))
					return;

				CloseComplete();
			}
		}

		public virtual void CloseComplete()
		{
			NexusSingleton<PxAds>.Instance.AllHideBanner();
			NexusSingleton<SBRunUISystem>.Instance.ShowPopupUI(gameObject.name, false, null);
		}

		public override void HandleEvent(Enum eventType, object param)
		{
			if(eventType.Equals(NexusWndMsg.OnButtonClick))
				OnButtonClick(param as GameObject);

			base.HandleEvent(eventType, param);
		}

		public virtual int OnButtonClick(GameObject _go)
		{
			if(initParameters == null)
				initParameters = new WinInitParameter();

			// The same parameter object is reused, so these two keys overwrite the previous
			// click's values.
			initParameters["popup"] = this;
			initParameters["object"] = _go;
			Notify(NexusWndMsg.OnSubWndButtonClick, initParameters);
			return 0;
		}

		public void OnBannerOpen() { }
		public void OnBannerClose() { }
	}
}
