using UnityEngine;

/// <summary>
/// Gary in the town: a tap on him moves the camera to him.
/// </summary>
public class GarySelector : NexusMonoBehaviour, ISelector
{
    public void OnClick(GameObject go)
    {
        StartCoroutine(NexusSingleton<CameraController>.Instance.GoPosition((Vector2)transform.position, 1f));
    }
}
