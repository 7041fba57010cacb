/*
 * Declares BlockInfo, a serializable class with no members.
 */
using System;

namespace TsumInfo {
    [Serializable]
    public class BlockInfo
    {
    }
}
