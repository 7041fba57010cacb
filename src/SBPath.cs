using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One lane of a track segment: its nodes are the child objects, in order. Lengths are arc
/// lengths along the nodes; nodeLengths holds the length reached at each node.
/// </summary>
public class SBPath : MonoBehaviour
{
    public enum PATH_SIDE
    {
        LEFT,
        CENTER,
        RIGHT,
        INVALID,
    }

    /// <summary>
    /// Distance between two lanes.
    /// </summary>
    public static float pathSideDistance = 2f;

    public PATH_SIDE Side = PATH_SIDE.CENTER;

    /// <summary>
    /// The lane of the next segment that this lane runs into.
    /// </summary>
    public PATH_SIDE NextPathSide = PATH_SIDE.CENTER;

    public SBPartsHandler PartsHandler;

    public List<GameObject> Nodes
    {
        get
        {
            var nodes = new List<GameObject>();
            foreach (Transform child in transform)
            {
                nodes.Add(child.gameObject);
            }
            return nodes;
        }
    }

    public List<float> NodeLengths
    {
        get
        {
            var nodes = Nodes;
            var lengths = new List<float>();
            float length = 0;
            for (int i = 0; i < nodes.Count; ++i)
            {
                if (i > 0) length += Vector3.Distance(nodes[i - 1].transform.position, nodes[i].transform.position);
                lengths.Add(length);
            }
            return lengths;
        }
    }

    public float Length
    {
        get
        {
            var lengths = NodeLengths;
            return lengths.Count > 0 ? lengths[lengths.Count - 1] : 0;
        }
    }

    /// <summary>
    /// The point at that arc length (clamped to the lane), facing along the lane; nextSlot is the
    /// node ahead. False only without nodes.
    /// </summary>
    public static bool GetMovementByLength(List<GameObject> nodes, List<float> nodeLengths, float length, out Vector3 pos, out Quaternion rot, out GameObject nextSlot)
    {
        pos = Vector3.zero;
        rot = Quaternion.identity;
        nextSlot = null;
        if (nodes == null || nodes.Count == 0 || nodeLengths == null || nodeLengths.Count != nodes.Count)
        {
            return false;
        }
        if (nodes.Count == 1)
        {
            pos = nodes[0].transform.position;
            return true;
        }

        length = Mathf.Clamp(length, 0, nodeLengths[nodeLengths.Count - 1]);
        int i = 0;
        while (i < nodes.Count - 2 && nodeLengths[i + 1] < length)
        {
            ++i;
        }
        Vector3 from = nodes[i].transform.position;
        Vector3 to = nodes[i + 1].transform.position;
        float segment = nodeLengths[i + 1] - nodeLengths[i];
        pos = Vector3.Lerp(from, to, segment > 0 ? (length - nodeLengths[i]) / segment : 0);
        rot = Quaternion.LookRotation(to - from, Vector3.up);
        nextSlot = nodes[i + 1];
        return true;
    }

    public static bool GetMovementByLength(List<GameObject> nodes, List<float> nodeLengths, float length, out Vector3 pos, out Quaternion rot)
    {
        GameObject nextSlot;
        return GetMovementByLength(nodes, nodeLengths, length, out pos, out rot, out nextSlot);
    }

    /// <summary>
    /// Walks distance ahead of startLength on this lane, into the next segments as the lanes lead.
    /// Lengths are in center-lane units, as the units count them. False past the last segment.
    /// </summary>
    public bool GetSpawnPointByDistance(float startLength, float distance, out Vector3 pos, out Quaternion rot, out SBPartsHandler handler, out float elapsedLength)
    {
        pos = Vector3.zero;
        rot = Quaternion.identity;
        handler = null;
        elapsedLength = startLength + distance;

        SBPath path = this;
        while (elapsedLength > path.PartsHandler.CenterPathLength)
        {
            elapsedLength -= path.PartsHandler.CenterPathLength;
            var next = path.PartsHandler.GetNextPartsHandler(path.Side);
            path = next != null ? next.GetPath(path.NextPathSide) : null;
            if (path == null)
            {
                return false;
            }
        }

        handler = path.PartsHandler;
        return GetMovementByLength(path.Nodes, path.NodeLengths, elapsedLength / handler.CenterPathLength * path.Length, out pos, out rot);
    }
}
