using System.Windows.Forms;

/// <summary>
/// The edit form that FutbinForm fills: player id, quality id and price-history link.
/// </summary>
public class PlayerEditForm : Form
{
    public TextBox playerIdTextBox = new TextBox { Top = 10 };
    public TextBox playerRareIdTextBox = new TextBox { Top = 40 };
    public TextBox priceHistoryTextBox = new TextBox { Top = 70, Width = 260 };

    public PlayerEditForm()
    {
        Controls.AddRange(new Control[] { playerIdTextBox, playerRareIdTextBox, priceHistoryTextBox });
    }
}

public class ProxyHelper
{
    /// <summary>
    /// The proxy string as it is used, or null when none is set.
    /// </summary>
    public static string Normalize(string proxy) => string.IsNullOrWhiteSpace(proxy) ? null : proxy.Trim();
}

public class AppSettings
{
    public static AppSettings Instance = new AppSettings();
    /// <summary>
    /// The configured proxy; empty when none is set.
    /// </summary>
    public string Proxy = "";
}

public class ProxyAddress
{
    /// <summary>
    /// The proxy address for --proxy-server: the proxy string with a scheme.
    /// </summary>
    public static string WithScheme(string proxy) => proxy.Contains("://") ? proxy : "http://" + proxy;
}
