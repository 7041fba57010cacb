/*
 * Provides a collision-layer test and a serializable pair of integer bounds.
 */
using System;

namespace SBGameDefine
{
    /// <summary>
    /// The layers the runner's units collide with.
    /// </summary>
    public static class SBTagManager
    {
        public static bool IsCollidableLayer(int layer)
        {
            // A layer counts only when it equals the index NexusLayerMask gives for "OBJECT";
            // every other layer returns false.
            return layer == NexusLayerMask.NameToIndex("OBJECT");
        }
    }

    [Serializable]
    public class SBRunMinMax
    {
        public int min;
        public int max;

        public SBRunMinMax(int min, int max)
        {
            this.min = min;
            this.max = max;
        }
    }
}
