/*
 * NGUI message box with a title, a description and up to two buttons laid out in a grid.
 * ButtonType decides which buttons are active, and SwapButtons can reverse their order. Each click
 * plays a sound when effects are enabled, then runs that button's stored callback. Both callbacks
 * are cleared on disable, so they must be set again for each showing. When IsBanner is set,
 * disabling also hides the ad banner registered under a fixed key.
 */
using UnityEngine;

public class NexusNguiMessageBox : NexusNguiWindow, INexusMessageBox, PxIBanner
{
	[SerializeField]
	UILabel titleLabel;

	[SerializeField]
	UILabel descriptionLabel;

	[SerializeField]
	UIGrid buttonGrid;

	[SerializeField]
	UIButton button1;

	[SerializeField]
	UILabel button1Label;

	[SerializeField]
	UIButton button2;

	[SerializeField]
	UILabel button2Label;

	[SerializeField]
	AudioClip buttonClickSound;

	NexusMessageBoxButtonType buttonType;

	System.Action button1Callback;

	System.Action button2Callback;

	int maxDescriptionLabelWidth;

	int maxDescriptionLabelHeight;

	bool isBanner;

	public NexusWindow Window
	{
		get
		{
			return this;
		}
	}

	public string Title
	{
		get
		{
			return titleLabel != null ? titleLabel.text : string.Empty;
		}

		set
		{
			if (titleLabel != null) titleLabel.text = value;
		}
	}

	public string Description
	{
		get
		{
			return descriptionLabel.text;
		}

		set
		{
			descriptionLabel.text = value;
		}
	}

	public NexusMessageBoxButtonType ButtonType
	{
		get
		{
			return buttonType;
		}

		set
		{
			// Setting the same type returns early, so after changing the button objects directly a
			// caller must call ResetButtons itself.
			if (buttonType == value) return;
			buttonType = value;
			ResetButtons();
		}
	}

	public string Button1Text
	{
		get
		{
			return button1Label.text;
		}

		set
		{
			button1Label.text = value;
		}
	}

	public System.Action Button1Callback
	{
		get
		{
			return button1Callback;
		}

		set
		{
			button1Callback = value;
		}
	}

	public string Button2Text
	{
		get
		{
			return button2Label.text;
		}

		set
		{
			button2Label.text = value;
		}
	}

	public bool IsBanner
	{
		get
		{
			return isBanner;
		}

		set
		{
			isBanner = value;
		}
	}

	public System.Action Button2Callback
	{
		get
		{
			return button2Callback;
		}

		set
		{
			button2Callback = value;
		}
	}

	public void ResetButtons()
	{
		switch (buttonType)
		{
		case NexusMessageBoxButtonType.OneButton:
			button1.gameObject.SetActive(true);
			button2.gameObject.SetActive(false);
			break;
		case NexusMessageBoxButtonType.TwoButtons:
			button1.gameObject.SetActive(true);
			button2.gameObject.SetActive(true);
			break;
		default:
			button1.gameObject.SetActive(false);
			button2.gameObject.SetActive(false);
			break;
		}
		// Moving button1 back to first place undoes any earlier SwapButtons before the grid lays
		// out the active buttons again.
		button1.transform.SetAsFirstSibling();
		buttonGrid.Reposition();
	}

	public void SwapButtons()
	{
		// Whichever button currently comes first is moved to the end, so two calls restore the
		// order; Reposition then re-lays the grid.
		if (button1.transform.GetSiblingIndex() < button2.transform.GetSiblingIndex())
			button1.transform.SetAsLastSibling();
		else
			button2.transform.SetAsLastSibling();
		buttonGrid.Reposition();
	}

	public override void OnEnable()
	{
		base.OnEnable();
		// The size is captured only while the stored width is still zero, so it keeps the first
		// size the label had when enabled.
		if (maxDescriptionLabelWidth == 0)
		{
			maxDescriptionLabelWidth = descriptionLabel.width;
			maxDescriptionLabelHeight = descriptionLabel.height;
		}
	}

	public override void OnDisable()
	{
		base.OnDisable();
		button1Callback = null;
		button2Callback = null;

		// isBanner is cleared after hiding, so one showing hides the banner once and the next
		// showing must set the flag again.
		if (IsBanner)
		{
			NexusSingleton<PxAds>.Instance.DoHideBanner("BANNER_NEXUS_END_POPUP", this);
			isBanner = false;
		}
	}

	public void OnBannerOpen()
	{
	}

	public void OnBannerClose()
	{
	}

	public void OnButton1Click()
	{
		if (NexusPlayerPrefs.IsFxSoundEnabled) NGUITools.PlaySound(buttonClickSound);
		if (button1Callback != null) button1Callback();
	}

	public void OnButton2Click()
	{
		if (NexusPlayerPrefs.IsFxSoundEnabled) NGUITools.PlaySound(buttonClickSound);
		if (button2Callback != null) button2Callback();
	}
}
