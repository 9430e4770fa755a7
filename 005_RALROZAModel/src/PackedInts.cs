using System;
using System.Collections.Generic;
using System.Linq;

namespace RALROZA.Model
{
    /// <summary>
    /// Packs a list of ints into one blob column and back (the "packed Value" of the index rows).
    /// </summary>
    public static class PackedInts
    {
        public static byte[] Pack(IEnumerable<int> values)
        {
            var array = values?.ToArray() ?? new int[0];
            var bytes = new byte[array.Length * sizeof(int)];
            Buffer.BlockCopy(array, 0, bytes, 0, bytes.Length);
            return bytes;
        }

        public static int[] Unpack(byte[] bytes)
        {
            if (bytes == null)
                return new int[0];
            var array = new int[bytes.Length / sizeof(int)];
            Buffer.BlockCopy(bytes, 0, array, 0, array.Length * sizeof(int));
            return array;
        }
    }
}
