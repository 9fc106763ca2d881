/*
 * Extends cf; its file path and lock object are static, so every instance shares them.
 */
using FifaJiekaByToken;

public class
CachedSettings : cf
{
	private static readonly string filePath;
	private static object syncRoot;
}
