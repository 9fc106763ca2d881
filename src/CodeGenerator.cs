public partial class CodeGenerator
{
    /// <summary>
    /// Each call consumes one integer from source and inserts it into channel as an IntValue.
    /// </summary>
    private void WriteCounter()
    {
        var tnum2 = new IntValue(source.ReadVarInt32());
        channel.Insert(tnum2);
    }
}
