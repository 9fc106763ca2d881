using System;
using System.Drawing;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Forms;

public class UiHelper
{
    /// <summary>
    /// 文本信息到日志
    /// </summary>
    /// <param name="message"></param>
    /// <param name="updateStatus"></param>
    public static void LogMessage(string message, bool updateStatus = true)
    {
        if (updateStatus)
        {
            UiHelper.SetStatusText(message);
        }
        if (AppContext.MainForm != null && !AppContext.MainForm.IsDisposed)
        {
            AppContext.MainForm.AppendLog(message, null);
        }
        else if (AppContext.LogForm != null && !AppContext.LogForm.IsDisposed)
        {
            AppContext.LogForm.AppendLog(message);
        }
        if (AppGlobals.LogWindow != null && !AppGlobals.LogWindow.IsDisposed)
        {
            AppGlobals.LogWindow.AppendLog(message);
        }
        AppGlobals.LogListener?.AppendLog(message);
    }

    /// <summary>
    /// 文本信息到标题栏
    /// </summary>
    /// <param name="message"></param>
    public static void SetStatusText(string message)
    {
        if (AppContext.MainForm != null)
        {
            AppContext.MainForm.StatusLabel.Text = message;
        }
    }

    /// <summary>
    /// 根据uri地址加载图片设置到pictureBox控件中
    /// </summary>
    /// <param name="pictureBox">控件</param>
    /// <param name="imageName">读取地址</param>
    /// <returns></returns>
    public static async Task LoadCardImageAsync(PictureBox pictureBox, string imageName, bool isCardImage)
    {
        try
        {
            pictureBox.Image?.Dispose();
            pictureBox.Image = null;
        }
        catch { }

        // 构建文件路径
        string filePath = Path.Combine(AppContext.FjbFolderBasePath, "imgs", isCardImage ? "cardid" : "ratity", imageName);
        if (File.Exists(filePath))
        {
            pictureBox.Image = ResizeImage(Image.FromFile(filePath), pictureBox.Width, pictureBox.Height);
            return;
        }
        try
        {
            if (!isCardImage)
            {
                switch (imageName)
                {
                    case "3":
                        imageName = "gold-if";
                        break;
                    case "1":
                        imageName = "gold-rare";
                        break;
                }
            }
            string url = isCardImage ? "https://cdn.futwiz.com/assets/img/fc26/faces/" + imageName + ".png" : "https://cdn.futwiz.com/assets/img/fc26/items/" + imageName + ".png";
            using var httpClient = new HttpClient();
            var bytes = await httpClient.GetByteArrayAsync(url);
            using var stream = new MemoryStream(bytes);
            var image = Image.FromStream(stream);
            image = ResizeImage(image, pictureBox.Width, pictureBox.Height);
            pictureBox.Image = image;
            pictureBox.Refresh();
            Directory.CreateDirectory(Directory.GetParent(filePath).FullName);
            File.WriteAllBytes(filePath, bytes);
        }
        catch (Exception)
        {
            if (AppContext.MainForm != null && !AppContext.MainForm.IsDisposed) AppContext.MainForm.AppendLog("图片地址错误", null);
            if (pictureBox.Image != null) { pictureBox.Image.Dispose(); pictureBox.Image = null; }
        }
    }

    /// <summary>
    /// 缩放Image图片
    /// </summary>
    /// <param name="source">要缩放的图片</param>
    /// <param name="maxWidth">缩放后的宽度</param>
    /// <param name="maxHeight">缩放后的高度</param>
    /// <returns></returns>
    public static Image ResizeImage(Image source, int maxWidth, int maxHeight)
    {
        int newWidth = source.Width;
        int newHeight = source.Height;

        // 计算新尺寸
        if (source.Width > maxWidth || source.Height > maxHeight)
        {
            double ratioX = (double)maxWidth / source.Width;
            double ratioY = (double)maxHeight / source.Height;
            double ratio = Math.Min(ratioX, ratioY);

            newWidth = (int)(source.Width * ratio);
            newHeight = (int)(source.Height * ratio);
        }

        // 创建调整后的图片
        var result = new Bitmap(newWidth, newHeight);

        using (var graphics = Graphics.FromImage(result))
        {
            graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

            graphics.DrawImage(source, 0, 0, newWidth, newHeight);
        }

        source.Dispose();
        return result;
    }

    #region TextBox

    /// <summary>
    /// TextBox  加数字 
    /// </summary>
    /// <param name="textBox"></param>
    /// <param name="number"></param>
    public static void AddToTextBox(TextBox textBox, int number)
    {
        if (textBox.Text == "")
        {
            textBox.Text = number.ToString();
        }
        else
        {
            int value = int.Parse(textBox.Text);
            value += number;
            textBox.Text = value.ToString();
        }
    }

    /// <summary>
    /// TextBox  获取数字 
    /// </summary>
    /// <param name="textBox"></param>
    /// <param name="fieldName"></param>
    public static int ParseTextBoxInt(TextBox textBox, string fieldName = "")
    {
        int result = 0;
        if (textBox.Text.Trim() != "")
        {
            try
            {
                result = int.Parse(textBox.Text.Trim());
            }
            catch (Exception)
            {
                AppContext.MainForm.AppendLog($"{fieldName}-输入错误", null);
            }
        }
        return result;
    }
    #endregion
}
