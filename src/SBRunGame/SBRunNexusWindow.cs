/*
 * Page window with optional top and bottom menu objects, found by name if not set in the
 * inspector. OnFront attaches them to the given panel menus, and OnBack detaches them from the
 * panel menu found among their children. Release hides them and detaches their children. Escape
 * hides the page unless the home server is processing.
 */
using UnityEngine;

namespace SBRunGame
{
	public class SBRunNexusWindow : SBRunNexusNGUIWindow
	{
		[SerializeField]
		GameObject topMenu;
		[SerializeField]
		GameObject bottomMenu;

		public override bool isPopupWnd { get { return false; } }
		public override bool isPageWnd { get { return true; } }

		public SBRunPanelTopMenu topHudMenu
		{
			// Returns null both when there is no top menu and when none of its children carries
			// the panel component.
			get { return topMenu == null ? null : topMenu.GetComponentInChildren<SBRunPanelTopMenu>(true); }
		}

		public override void Initialize(object obj)
		{
			base.Initialize(obj);

			if(topMenu == null)
				topMenu = SBRunUtility.FindGameObject(gameObject, "topMenu", false);

			if(bottomMenu == null)
				bottomMenu = SBRunUtility.FindGameObject(gameObject, "bottomMenu", false);
		}

		public override void Release()
		{
			if(topMenu != null)
			{
				topMenu.gameObject.SetActive(false);
				// DetachChildren moves the menu's children to the scene root rather than
				// destroying them.
				topMenu.transform.DetachChildren();
			}

			if(bottomMenu != null)
			{
				bottomMenu.gameObject.SetActive(false);
				bottomMenu.transform.DetachChildren();
			}

			base.Release();
		}

		public virtual void OnFront(SBRunPanelTopMenu topWnd, SBRunPanelTopMenu bottomWnd)
		{
			if(topMenu != null && topWnd != null)
				topWnd.AttachMenu(topMenu);

			if(bottomMenu != null && bottomWnd != null)
				bottomWnd.AttachMenu(bottomMenu);
		}

		public virtual void OnBack()
		{
			SBRunPanelTopMenu menu;

			if(topMenu != null && (menu = topMenu.GetComponentInChildren<SBRunPanelTopMenu>()) != null)
				menu.DetachMenu(topMenu);

			if(bottomMenu != null && (menu = bottomMenu.GetComponentInChildren<SBRunPanelTopMenu>()) != null)
				menu.DetachMenu(bottomMenu);
		}

		public override void OnWindowUpdate(float deltaTime)
		{
			if(Input.GetKeyDown(KeyCode.Escape) && !NexusHomeServer.Instance.isProcessing)
				NexusSingleton<SBRunUISystem>.Instance.HidePageUI(gameObject.name);
		}
	}
}
