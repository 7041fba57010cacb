using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A track segment of three lanes (a lane may be absent). Leaving it through any lane leads to
/// the next segment the parts manager linked.
/// </summary>
public class SBPartsHandler : MonoBehaviour
{
    public SBPath LeftPath;
    public SBPath CenterPath;
    public SBPath RightPath;

    public SBPartsHandler NextPartsHandler;

    public List<GameObject> LeftPathList { get { return LeftPath != null ? LeftPath.Nodes : null; } }
    public List<GameObject> CenterPathList { get { return CenterPath != null ? CenterPath.Nodes : null; } }
    public List<GameObject> RightPathList { get { return RightPath != null ? RightPath.Nodes : null; } }

    public float LeftPathLength { get { return LeftPath != null ? LeftPath.Length : 0; } }
    public float CenterPathLength { get { return CenterPath != null ? CenterPath.Length : 0; } }
    public float RightPathLength { get { return RightPath != null ? RightPath.Length : 0; } }

    public List<float> LeftNodeLengthList { get { return LeftPath != null ? LeftPath.NodeLengths : null; } }
    public List<float> CenterNodeLengthList { get { return CenterPath != null ? CenterPath.NodeLengths : null; } }
    public List<float> RightNodeLengthList { get { return RightPath != null ? RightPath.NodeLengths : null; } }

    public SBPath GetPath(SBPath.PATH_SIDE side)
    {
        switch (side)
        {
        case SBPath.PATH_SIDE.LEFT: return LeftPath;
        case SBPath.PATH_SIDE.CENTER: return CenterPath;
        case SBPath.PATH_SIDE.RIGHT: return RightPath;
        }
        return null;
    }

    /// <summary>
    /// False for an absent or blocked lane.
    /// </summary>
    public bool IsMovable(SBPath.PATH_SIDE side)
    {
        return GetPath(side) != null;
    }

    public SBPartsHandler GetNextPartsHandler(SBPath.PATH_SIDE side)
    {
        return GetPath(side) != null ? NextPartsHandler : null;
    }
}
