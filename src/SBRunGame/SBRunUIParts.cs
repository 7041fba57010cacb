using System;
using System.Collections.Generic;
using UnityEngine;

namespace SBRunGame
{
	/// <summary>
	/// A tab of the character window.
	/// </summary>
	public abstract class SBRunCharacterTab : SBRunBehaviorBase, ICharacterTabWnd
	{
		public abstract void Refresh();
		public abstract void OnFocusedWindow();
		public abstract void OnBackWindow();
	}

	/// <summary>
	/// A window's tab switch: the selected tab is focused, the others go back (and hear
	/// OnSelectOtherTabWnd when they have it).
	/// </summary>
	public class SBRunTabWnd : MonoBehaviour
	{
		public SBRunCharacterTab[] tabs;

		public void SelectTab(int index)
		{
			for (int i = 0; i < tabs.Length; ++i)
			{
				if (i == index) continue;
				tabs[i].OnBackWindow();
				var character = tabs[i] as SBRunUITabWndCharacter;
				if (character != null) character.OnSelectOtherTabWnd(this);
			}
			tabs[index].OnFocusedWindow();
		}
	}

	/// <summary>
	/// A list of runners or pets: a row (a UILabel child) per item, name and level.
	/// </summary>
	public class SBRunUIItemList<T> : MonoBehaviour where T : SBRunDataCharacter
	{
		public T selectedItem;

		public void Refresh(T[] items)
		{
			NGUITools.DestroyChildren(transform);
			foreach (var item in items)
			{
				var row = new GameObject(item.id, typeof(UILabel));
				row.transform.SetParent(transform, false);
				row.GetComponent<UILabel>().text = string.Format("{0} Lv.{1}{2}", item.name, item.level, item.isRetained ? "" : " (not owned)");
			}
		}

		public void OnSelectedItem(T item)
		{
			selectedItem = item;
		}
	}

	public class SBRunUICharacterItemList : SBRunUIItemList<SBRunDataCharacter>
	{
	}

	public class SBRunUIPetItemList : SBRunUIItemList<SBRunDataPet>
	{
	}

	/// <summary>
	/// A HUD bar that windows lend their menu roots: attached, it shows under the root; detached,
	/// it goes back where it was.
	/// </summary>
	public class SBRunPanelTopMenu : MonoBehaviour
	{
		Transform homeParent;

		public void AttachMenu(GameObject menuRoot)
		{
			if (homeParent == null) homeParent = transform.parent;
			transform.SetParent(menuRoot.transform, false);
			menuRoot.SetActive(true);
			gameObject.SetActive(true);
		}

		public void DetachMenu(GameObject menuRoot)
		{
			transform.SetParent(homeParent, false);
		}
	}

	/// <summary>
	/// A choice among options (a sort order): every choice made runs onChange, which reads it.
	/// </summary>
	public class SBRunMenuPanel : MonoBehaviour
	{
		int selectedIndex;

		public List<EventDelegate> onChange = new List<EventDelegate>();

		public int selected
		{
			get { return selectedIndex; }
			set
			{
				selectedIndex = value;
				EventDelegate.Execute(onChange);
			}
		}

		public int GetSelectedObjectIndex()
		{
			return selectedIndex;
		}
	}

	/// <summary>
	/// The named objects below it (containers, widgets or both), by name; buttons among them can
	/// send a message to a behaviour.
	/// </summary>
	public class SBRunGetNGUIComponent : MonoBehaviour
	{
		public bool containerInclude = true;
		public bool widgetInclude = true;

		Dictionary<string, Transform> objects;

		public void Refresh()
		{
			objects = new Dictionary<string, Transform>();
			foreach (var child in GetComponentsInChildren<Transform>(true))
			{
				bool isWidget = child.GetComponent<UIWidget>() != null;
				if (child != transform && (isWidget ? widgetInclude : containerInclude) && !objects.ContainsKey(child.name))
				{
					objects.Add(child.name, child);
				}
			}
		}

		public Transform this[string name]
		{
			get
			{
				if (objects == null) Refresh();
				Transform found;
				return objects.TryGetValue(name, out found) ? found : null;
			}
		}

		/// <summary>
		/// The object of that name below the named parent.
		/// </summary>
		public Transform this[string parentName, string name]
		{
			get
			{
				var parent = this[parentName];
				return parent != null ? SBRunUtility.FindGameObject(parent.gameObject, name, true).transform : null;
			}
		}

		public T Get<T>(string name) where T : Component
		{
			var found = this[name];
			return found != null ? found.GetComponent<T>() : null;
		}

		/// <summary>
		/// Every button below sends the message with itself to the target, in place of what it did.
		/// </summary>
		public void SetButtonEvent(NexusMonoBehaviour target, Enum msg)
		{
			foreach (var button in GetComponentsInChildren<UIButton>(true))
			{
				var buttonObject = button.gameObject;
				EventDelegate.Set(button.onClick, () => target.HandleEvent(msg, buttonObject));
			}
		}
	}

	/// <summary>
	/// The character window: its tabs, the first focused on opening, and the level-ups and
	/// purchases their buttons ask for, sent to the server before the tabs refresh.
	/// </summary>
	public class SBRunPanelWindowCharacter : SBRunNexusWindow
	{
		public override void Initialize(object obj)
		{
			base.Initialize(obj);
			foreach (var tab in GetComponentsInChildren<SBRunCharacterTab>(true))
			{
				tab.Initialize(this);
			}
			GetComponentInChildren<SBRunTabWnd>(true).SelectTab(0);
		}

		public override void Release()
		{
			foreach (var tab in GetComponentsInChildren<SBRunCharacterTab>(true))
			{
				tab.Release();
			}
			base.Release();
		}

		public void OnLevelUp(SBRunDataCharacter data, bool isCharacter)
		{
			if (isCharacter)
				NexusHomeServer.Instance.RequestAction<RunReqPacket.UpgradeCharacter, RunResPacket.UpgradeCharacter>("run_upgrade_character", new RunReqPacket.UpgradeCharacter { id = data.id }, true, OnResponse);
			else
				NexusHomeServer.Instance.RequestAction<RunReqPacket.UpgradePet, RunResPacket.UpgradePet>("run_upgrade_pet", new RunReqPacket.UpgradePet { id = data.id }, true, OnResponse);
		}

		public void OnBuyCharacter(SBRunDataCharacter data)
		{
			if (data is SBRunDataPet)
				NexusHomeServer.Instance.RequestAction<RunReqPacket.BuyPet, RunResPacket.BuyPet>("run_buy_pet", new RunReqPacket.BuyPet { id = data.id, count = 1 }, true, OnResponse);
			else
				NexusHomeServer.Instance.RequestAction<RunReqPacket.BuyCharacter, RunResPacket.BuyCharacter>("run_buy_character", new RunReqPacket.BuyCharacter { id = data.id, count = 1 }, true, OnResponse);
		}

		void OnResponse(RunResPacket.UpgradeCharacter response, NexusWebResult result)
		{
			if (result != NexusWebResult.Ok) return;

			NexusHomeServer.Instance.RunGameInfo = response.game_info;
			NexusSingleton<SBRunSystem>.Instance.ConvertGameData(response.game_info);
			User.Instance.SetUserGameProperty(response.user_game_property);
			foreach (var tab in GetComponentsInChildren<ICharacterTabWnd>(true))
			{
				tab.Refresh();
			}
		}
	}
}
