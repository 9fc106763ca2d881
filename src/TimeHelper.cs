using System;

public class TimeHelper
{
    /// <summary>
    /// The current time for a log line, with the date when withDate is set.
    /// </summary>
    public static string LogTime(bool withDate) => DateTime.Now.ToString(withDate ? "yyyy-MM-dd HH:mm:ss" : "HH:mm:ss");
}
