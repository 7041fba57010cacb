using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The track: its segments in order, each linked to the one after it, with each lane knowing its
/// segment.
/// </summary>
public class SBPartsManager : MonoBehaviour
{
    public List<SBPartsHandler> parts = new List<SBPartsHandler>();

    void Awake()
    {
        for (int i = 0; i < parts.Count; ++i)
        {
            parts[i].NextPartsHandler = i + 1 < parts.Count ? parts[i + 1] : null;
            foreach (var side in new[] { SBPath.PATH_SIDE.LEFT, SBPath.PATH_SIDE.CENTER, SBPath.PATH_SIDE.RIGHT })
            {
                var path = parts[i].GetPath(side);
                if (path != null)
                {
                    path.PartsHandler = parts[i];
                    path.Side = side;
                }
            }
        }
    }
}
