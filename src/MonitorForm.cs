using System.Windows.Forms;
using Microsoft.Web.WebView2.WinForms;

/// <summary>
/// The price monitor window: the price scripts run in its browser; viewData is the data it shows.
/// </summary>
public class MonitorForm : Form
{
    public ViewData viewData;
    public WebView2 browser = new WebView2 { Dock = DockStyle.Fill };

    public MonitorForm()
    {
        Controls.Add(browser);
        Load += async (s, e) => await browser.EnsureCoreWebView2Async();
    }
}

public class ViewData
{
}
