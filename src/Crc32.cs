using System;

public static class Crc32
{
    private static uint[] table;

    public static unsafe uint ComputeChecksum(nint data, uint length)
    {
        // Seeded with zero rather than all ones, so an empty block returns 0xFFFFFFFF.
        uint crc = 0u;
        byte* bytes = (byte*)data.ToPointer();
        for (int index = 0; index < length; index++)
        {
            crc = table[(byte)(bytes[index] ^ crc)] ^ (crc >> 8);
        }
        return ~crc;
    }

    static Crc32()
    {
        table = new uint[256];
        for (int index = 0; index < table.Length; index++)
        {
            uint crc = (uint)index;
            for (int bit = 0; bit < 8; bit++)
            {
                if ((crc & 1u) == 1u)
                {
                    // Reflected form of the standard CRC-32 polynomial, matching the
                    // right-shifting, low-bit-first processing.
                    crc = (crc >> 1) ^ 0xEDB88320u;
                }
                else
                {
                    crc >>= 1;
                }
            }
            table[index] = crc;
        }
    }
}
