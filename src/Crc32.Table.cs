/*
 * Computes a 32-bit cyclic redundancy check over raw memory, using a 256-entry lookup table that
 * the static constructor builds once.
 */
using System;



public static partial class Crc32
{
    private static uint[] table;

    static Crc32()
    {
        table = new uint[256];
        // Each entry is its index shifted right eight times, XORing in the reflected polynomial
        // whenever the low bit was set; entry 0 stays 0.
        for (var id = 0; id < table.Length; id++)
        {
            var value = (uint)id;
            for (var bit = 0; bit < 8; bit++)
            {
                if ((value & 1) == 1)
                {
                    value = value >> 1 ^ 0xEDB88320u;
                }
                else
                {
                    value = value >> 1;
                }
            }

            table[id] = value;
        }
    }

    /// <summary>
    /// The caller must pass a pointer to at least length readable bytes; the running value starts
    /// at zero and is inverted on return, so length 0 gives 0xFFFFFFFF.
    /// </summary>
    public static unsafe uint ComputeCrc32(nint data, uint length)
    {
        var crc = 0u;
        var bytes = (byte*)((IntPtr)data).ToPointer();
        for (var index = 0; index < length; index++)
        {
            // The low byte of crc XOR the input byte selects a table entry, which is combined with
            // crc shifted right by one byte.
            crc = table[(byte)(bytes[index] ^ crc)] ^ (crc >> 8);
        }

        return ~crc;
    }
}
