/*
 * Describes a toast tied to a window, with settable text.
 */
using UnityEngine;

public interface INexusToast
{
    NexusWindow Window { get; }

    string Text { get; set; }
}
