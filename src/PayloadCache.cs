/*
 * Holds one static byte array that the whole process shares, and no other state.
 */
using System.Security.Cryptography;

public class
PayloadCache
{
    private static byte[] payload;
}
