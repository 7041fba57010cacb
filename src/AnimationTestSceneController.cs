/*
 * Fills a dropdown with the window animation names from the window manager's animator and plays
 * the chosen one on an NGUI window and a UGUI window at once, so both renderings of the same
 * animation can be compared.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class AnimationTestSceneController : NexusMonoBehaviour {
    public NexusWindow nguiWindow;
    public NexusWindow uguiWindow;
    public Dropdown dropdown;

    public void OnDropdownValueChanged(int index)
    {
        // Both windows get the same suffix-free name, and index must fall within the dropdown's
        // options.
        nguiWindow.PlayAnimation(dropdown.options[index].text);
        uguiWindow.PlayAnimation(dropdown.options[index].text);
    }

    void Start()
    {
        // Clearing first drops options set in the Inspector; clips FadeNGUI and FadeUGUI both
        // become Fade, and Distinct keeps a single Fade entry.
        dropdown.ClearOptions();
        // The window animations are the states of the manager's animator without their NGUI/UGUI suffix.
        dropdown.AddOptions(NexusSingleton<NexusWindowManager>.Instance.animator.runtimeAnimatorController.animationClips
            .Select(clip => clip.name.Replace("NGUI", "").Replace("UGUI", "")).Distinct().ToList());
    }
}
