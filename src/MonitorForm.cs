using System.Windows.Forms;
using Microsoft.Web.WebView2.WinForms;

/// <summary>
/// The price monitor window: aic is the browser the price scripts run in, aia the data it shows.
/// </summary>
public class MonitorForm : Form
{
    public ViewData aia;
    public WebView2 aic = new WebView2 { Dock = DockStyle.Fill };

    public MonitorForm()
    {
        Controls.Add(aic);
        Load += async (s, e) => await aic.EnsureCoreWebView2Async();
    }
}

public class ViewData
{
}
