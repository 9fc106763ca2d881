using System.Windows.Forms;

/// <summary>
/// The edit form that FutbinForm fills: player id, quality id and price-history link.
/// </summary>
public class hd : Form
{
    public TextBox fvp = new TextBox { Top = 10 };
    public TextBox fvq = new TextBox { Top = 40 };
    public TextBox fvv = new TextBox { Top = 70, Width = 260 };

    public hd()
    {
        Controls.AddRange(new Control[] { fvp, fvq, fvv });
    }
}

public class CE354030
{
    /// <summary>
    /// The proxy string as it is used, or null when none is set.
    /// </summary>
    public static string dps(string proxy) => string.IsNullOrWhiteSpace(proxy) ? null : proxy.Trim();
}

public class b
{
    public static b ix = new b();
    /// <summary>
    /// The configured proxy; empty when none is set.
    /// </summary>
    public string mx = "";
}

public class c
{
    /// <summary>
    /// The proxy address for --proxy-server: the proxy string with a scheme.
    /// </summary>
    public static string jx(string proxy) => proxy.Contains("://") ? proxy : "http://" + proxy;
}
