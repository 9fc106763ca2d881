/// <summary>
/// Keeps two uint state arrays; its constructor hands itself and the key to CodeGenerator.
/// </summary>
internal class StreamCipher
{
    private uint[] primaryState;
    private uint[] secondaryState;

    public StreamCipher(byte[] key)
    {
        new CodeGenerator().ExecuteWithHandlers(new object[2] { this, key }, 3289846);
    }
}
