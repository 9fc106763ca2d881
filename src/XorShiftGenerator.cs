/// <summary>
/// Returns the input XORed with state, then rotates state left seven bits and XORs that output into
/// it.
/// </summary>
public class XorShiftGenerator
{
    private uint state;

    public XorShiftGenerator()
    {
        state = 3074256809u;
    }

    public uint NextValue(uint input)
    {
        uint v = input ^ state;
        state = (state << 7 | state >> 25) ^ v;
        return v;
    }
}
