/// <summary>
/// Computes a reflected CRC-32 with polynomial 0xEDB88320 over a raw memory block, using a
/// 256-entry table that the static constructor fills once.
/// </summary>
public static class Crc32
{
    private static uint[] table;

    public static unsafe uint ComputeCrc32(nint data, uint length)
    {
        // Starts from zero rather than all ones, so results differ from the common CRC-32 of the
        // same bytes. Empty input returns 0xFFFFFFFF.
        uint crc = 0u;
        byte* bytes = (byte*)data.ToPointer();
        // data must point to at least length readable bytes.
        for (int i = 0; i < length; i++)
        {
            crc = table[(byte)(bytes[i] ^ crc)] ^ crc >> 8;
        }
        return ~crc;
    }

    static Crc32()
    {
        table = new uint[256];
        for (int i = 0; i < table.Length; i++)
        {
            uint value = (uint)i;
            for (int bit = 0; bit < 8; bit++)
            {
                if ((value & 1u) == 1u)
                {
                    value = value >> 1 ^ 0xEDB88320u;
                }
                else
                {
                    value >>= 1;
                }
            }
            table[i] = value;
        }
    }
}
