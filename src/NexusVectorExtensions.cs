/*
 * Converts positions between the main camera's world and the UI: ToUIPosition projects a world
 * point to the screen and into the first UICamera's world space, and ToWorldPosition casts a
 * screen point onto the y = 0 plane.
 */
using UnityEngine;

public static class NexusVectorExtensions
{
    public static Vector3 ToUIPosition(this Vector3 worldPosition)
    {
        var cam = Camera.main;
        var uicam = UICamera.first != null ? UICamera.first.cachedCamera : null;
        // Returns zero when either camera is missing.
        if (null == cam || null == uicam)
            return Vector3.zero;

        Vector2 screenPosition = cam.WorldToScreenPoint(worldPosition);
        return uicam.ScreenToWorldPoint(screenPosition);
    }

    public static Vector3 ToWorldPosition(this Vector2 uiPosition)
    {
        var ray = Camera.main.ScreenPointToRay(uiPosition);
        var plane = new Plane(Vector3.up, 0);
        float dist;

        if(plane.Raycast(ray, out dist))
            return ray.GetPoint(dist);

        // Returns zero when the ray is parallel to the plane or points away from it.
        return Vector3.zero;
    }
}
