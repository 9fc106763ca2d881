public class AppInfo
{
    public static string VersionInfo => typeof(AppInfo).Assembly.GetName().Version.ToString();
}
