/*
 * NGUI toast whose Text property reads and writes a single label directly.
 */
using UnityEngine;

public class NexusNguiToast : NexusNguiWindow, INexusToast
{
	[SerializeField]
	UILabel label;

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
			return label.text;
		}

		set
		{
			label.text = value;
		}
	}
}
