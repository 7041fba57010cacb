/*
 * Averages the bounds centres of the active SpriteRenderers on a transform and its children to
 * give their common world-space centre.
 */
using System.Linq;
using UnityEngine;

public static class NexusTransformExtensions
{
    public static Vector3 GetSpriteRendererCenterPosition(this Transform tr)
    {
        var renderers = tr.GetComponentsInChildren<SpriteRenderer>();
        Vector3 centerPosition = Vector3.zero;

        renderers.ToList().ForEach((item) =>
        {
            centerPosition += item.bounds.center;
        });

        // With no renderers this divides zero by zero, giving NaN components.
        centerPosition /= renderers.Length;
        return centerPosition;
    }
}
