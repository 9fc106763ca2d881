namespace FifaJiekaByToken.Util
{
    public class LogHelper
    {
        public static void ErrorLog(string message, bool updateStatus = true) => UiHelper.LogMessage(message, updateStatus);
    }
}
