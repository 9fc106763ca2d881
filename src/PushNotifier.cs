using System;
using System.Net.Http;

public class PushNotifier
{
    /// <summary>
    /// 发送通知
    /// </summary>
    /// <param name="content"></param>
    public static string? SendPushNotification(string content)
    {
        try
        {
            
            string token = AppContext.MainForm.pushPlusTokenBox.Text;
            if (String.IsNullOrEmpty(token))
            {
                return null;
            }
            string title = content;

            string url = $"http://www.pushplus.plus/send?token={token}" + $"&title={Uri.EscapeDataString(title ?? "")}" + $"&content={Uri.EscapeDataString(content ?? "")}" +
                         "&template=txt";
            using (HttpClient httpClient = new HttpClient())
            {
                return httpClient.GetAsync(url).Result.ToString();
            }
        }
        catch (Exception)
        {
        }

        return "";

    }
}
