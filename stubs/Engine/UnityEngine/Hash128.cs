// Stand-in for UnityEngine.Hash128: four 32-bit parts, written as 32 hex digits.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Hash128
    {
        public uint u32_0;
        public uint u32_1;
        public uint u32_2;
        public uint u32_3;

        public Hash128(uint u32_0, uint u32_1, uint u32_2, uint u32_3)
        {
            this.u32_0 = u32_0;
            this.u32_1 = u32_1;
            this.u32_2 = u32_2;
            this.u32_3 = u32_3;
        }

        public static Hash128 Parse(string hashString)
        {
            hashString = (hashString ?? "").PadLeft(32, '0');
            return new Hash128(Convert.ToUInt32(hashString.Substring(0, 8), 16), Convert.ToUInt32(hashString.Substring(8, 8), 16),
                Convert.ToUInt32(hashString.Substring(16, 8), 16), Convert.ToUInt32(hashString.Substring(24, 8), 16));
        }

        public override string ToString() { return string.Format("{0:x8}{1:x8}{2:x8}{3:x8}", u32_0, u32_1, u32_2, u32_3); }
    }
}
