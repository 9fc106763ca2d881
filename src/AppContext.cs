/*
 * Global state shared by the windows: the main window, the form that takes log lines, the
 * signed-in user's permissions and licence time, and the data folder. Nothing in the program fills
 * AuthInfo, so the permission gate closes a plain start.
 */
using System;

public static class AppContext
{
    public static FifaJiekaByToken.Main MainForm;
    public static SbcMainForm LogForm;
    public static AuthData AuthInfo;
    public static TimeWindow TwFns = new TimeWindow();
    public static string FjbFolderBasePath = FifaJiekaByToken.Main.RootPath;

    public class AuthData
    {
        /// <summary>
        /// Dash-separated permission codes, such as "sk-jk-sbc".
        /// </summary>
        public string permissions;
    }

    public class TimeWindow
    {
        public DateTime? active_time;
        /// <summary>
        /// Hours after active_time until the licence expires.
        /// </summary>
        public double valid_time;
    }
}
