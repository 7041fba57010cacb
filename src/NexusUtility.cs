using UnityEngine;

public static class NexusUtility
{
    public static LayerMask LayerToLayerMask(int layer)
    {
        return 1 << layer;
    }

    public static void Quit()
    {
        Application.Quit();
    }
}
