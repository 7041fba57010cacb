/*
 * uGUI toast whose Text property reads and writes one Text component directly.
 */
using UnityEngine;
using UnityEngine.UI;

public class NexusUguiToast : NexusUguiWindow, INexusToast
{
	[SerializeField]
	Text text;

	public NexusWindow Window
	{
		get
		{
			return this;
		}
	}

	public string Text
	{
		get
		{
			return text.text;
		}

		set
		{
			text.text = value;
		}
	}
}
