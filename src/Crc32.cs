/*
 * Computes a table-driven 32-bit checksum over unmanaged memory, one byte at a time.
 */
using System;

public static partial class Crc32
{
    public static unsafe uint ComputeChecksum(nint data, uint length)
    {
        uint crc = 0u;
        byte* bytes = (byte*)((IntPtr)data).ToPointer();
        for (int index = 0; index < length; index++)
        {
            // The input byte XOR the low byte of crc selects the table entry.
            crc = table[(byte)(bytes[index] ^ crc)] ^ (crc >> 8);
        }
        return ~crc;
    }
}
