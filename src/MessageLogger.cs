public class MessageLogger
{
    public static void Log(string message, bool updateStatus = true) => UiHelper.LogMessage(message, updateStatus);
}
