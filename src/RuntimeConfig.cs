/*
 * Static settings for the whole process: a port list with a current index, plus server URL, proxy
 * URL and API key strings.
 */
using System.Collections.Generic;

public class
RuntimeConfig
{
    private static List<int> ports;
    private static int portIndex;
    public static string ServerUrl;
    public static string ProxyUrl;
    public static string ApiKey;
}
