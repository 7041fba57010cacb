/*
 * Describes a message box tied to a window, with title, description, and a button layout of none,
 * one or two buttons, each with its own text and callback.
 */
using System;
using UnityEngine;

public enum NexusMessageBoxButtonType
{
	None,
	OneButton,
	TwoButtons,
}

public interface INexusMessageBox
{
    NexusWindow Window { get; }

    string Title { get; set; }

    string Description { get; set; }

    NexusMessageBoxButtonType ButtonType { get; set; }

    string Button1Text { get; set; }
    Action Button1Callback { get; set; }

    string Button2Text { get; set; }
    Action Button2Callback { get; set; }

    bool IsBanner { get; set; }

    void ResetButtons();
	void SwapButtons();
}
