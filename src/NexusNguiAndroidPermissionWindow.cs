/*
 * Shows a list of permission explanations one at a time, each with localized text and a sprite.
 * Init copies the array and shows entry 0. Confirm, which is also the escape action, moves to the
 * next entry; on the last entry it closes instead. Skip closes at any point. Closing pops the
 * window and then invokes the stored close callback.
 */
using System.Collections.Generic;
using UnityEngine;

public class NexusNguiAndroidPermissionWindow : NexusNguiWindow, INexusAndroidPermissionWindow
{
	[SerializeField]
	UILabel informationTextLabel;

	[SerializeField]
	UISprite informationSprite;

	[SerializeField]
	GameObject skipButtonObject;

	[SerializeField]
	UILabel skipLabel;

	[SerializeField]
	UILabel confirmLabel;

	List<NexusAndroidPermission.DangerousPermission> permissions = new List<NexusAndroidPermission.DangerousPermission>();

	int currentPermissionIndex;

	System.Action closeCallback;

	public NexusWindow Window
	{
		get
		{
			return this;
		}
	}

	public void Init(NexusAndroidPermission.DangerousPermission[] dangerousPermissions, System.Action closeCallback)
	{
		skipLabel.text = NexusText.Get("Tutorial_Skip_Btn");
		confirmLabel.text = NexusText.Get("Popup_OK");

		this.closeCallback = closeCallback;
		permissions.Clear();
		permissions.AddRange(dangerousPermissions);
		// Entry 0 is read directly, so Init needs a non-empty array or it throws.
		SetCurrentPermissionIndex(0);

		CustomEscapeAction = OnConfirmButtonClicked;
	}

	public void OnSkipButtonClicked()
	{
		Close();
	}

	public void OnConfirmButtonClicked()
	{
		// With three permissions, confirm moves 0→1→2 and the third press closes; skip stays
		// visible only before the last entry.
		if (currentPermissionIndex < permissions.Count - 1)
		{
			SetCurrentPermissionIndex(currentPermissionIndex + 1);
		}
		else
		{
			Close();
		}
	}

	void SetCurrentPermissionIndex(int index)
	{
		currentPermissionIndex = index;
		informationTextLabel.text = NexusText.Get(permissions[index].informationLocalizeTextId);
		informationSprite.spriteName = permissions[index].informationSpriteName;
		skipButtonObject.SetActive(index < permissions.Count - 1);
	}

	void Close()
	{
		NexusSingleton<NexusWindowManager>.Instance.PopWindow(this);
		closeCallback();
	}
}
