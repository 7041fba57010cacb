/*
 * uGUI message box: Title, Description and the button labels map onto Text components, and
 * ButtonType shows none, one or both buttons. Clicks run the stored callbacks, which are cleared
 * when the box is disabled. IsBanner is only stored; nothing here acts on it.
 */
using UnityEngine;
using UnityEngine.UI;

public class NexusUguiMessageBox : NexusUguiWindow, INexusMessageBox
{
	[SerializeField]
	Text titleText;

	[SerializeField]
	Text descriptionText;

	[SerializeField]
	Button button1;

	[SerializeField]
	Text button1Text;

	[SerializeField]
	Button button2;

	[SerializeField]
	Text button2Text;

	NexusMessageBoxButtonType buttonType;

	System.Action button1Callback;

	System.Action button2Callback;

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
			return titleText != null ? titleText.text : string.Empty;
		}

		set
		{
			if (titleText != null) titleText.text = value;
		}
	}

	public string Description
	{
		get
		{
			return descriptionText.text;
		}

		set
		{
			descriptionText.text = value;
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
			// Setting the current type again returns without touching the button objects.
			if (buttonType == value) return;
			buttonType = value;
			ResetButtons();
		}
	}

	public string Button1Text
	{
		get
		{
			return button1Text.text;
		}

		set
		{
			button1Text.text = value;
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
			return button2Text.text;
		}

		set
		{
			button2Text.text = value;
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
			// Any type other than OneButton or TwoButtons hides both buttons.
			button1.gameObject.SetActive(false);
			button2.gameObject.SetActive(false);
			break;
		}
	}

	public void SwapButtons()
	{
		// Whichever button comes earlier among its siblings is moved last, so a second call
		// restores the original order.
		if (button1.transform.GetSiblingIndex() < button2.transform.GetSiblingIndex())
			button1.transform.SetAsLastSibling();
		else
			button2.transform.SetAsLastSibling();
	}

	public override void OnDisable()
	{
		base.OnDisable();
		// With both callbacks cleared on disable, a reused box runs no callback until new ones are
		// assigned.
		button1Callback = null;
		button2Callback = null;
	}

	public void OnButton1Click()
	{
		if (button1Callback != null) button1Callback();
	}

	public void OnButton2Click()
	{
		if (button2Callback != null) button2Callback();
	}
}
