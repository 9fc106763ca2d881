using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using Microsoft.Web.WebView2.WinForms;

public class BrowserTests
{
    static T Field<T>(object owner, string name) =>
        (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);

    /// <summary>
    /// Answers the player page's scripts as a browser would, JSON-encoded.
    /// </summary>
    static string PlayerPage(string script) =>
        script.Contains("cards\\/hd") ? "\"3\"" :
        script.Contains("og:image") ? "\"20801\"" :
        script.Contains("img\\/players\\/p") ? "\"50352449\"" :
        script.Contains("price-history") ? "\"https://example.test/sales/20801\"" : "null";

    [Fact]
    public void FutbinForm_LoadsHomeAndCopiesPlayerInfo()
    {
        b.ix.mx = " 127.0.0.1:8888 ";
        WebView2.DefaultScriptHandler = PlayerPage;
        var form = new FutbinForm { editForm = new hd() };
        form.Show();
        b.ix.mx = "";
        Assert.Equal("https://www.futbin.com/", form.browser.CoreWebView2.Source);
        Assert.Equal("--proxy-server=http://127.0.0.1:8888", form.browser.Environment.Options.AdditionalBrowserArguments);
        Field<Button>(form, "devToolsButton").PerformClick();
        Assert.True(form.browser.CoreWebView2.DevToolsOpen);

        Field<Button>(form, "getPlayerInfoButton").PerformClick();
        Assert.Equal("20801", Field<TextBox>(form, "playerIdTextBox").Text);
        Assert.Equal("3", Field<TextBox>(form, "playerRareIdTextBox").Text);
        Assert.Equal("50352449", Field<TextBox>(form, "defIdTextBox").Text);
        Assert.Equal(new[] { "20801", "3", "https://example.test/sales/20801" },
            new[] { form.editForm.fvp.Text, form.editForm.fvq.Text, form.editForm.fvv.Text });
        form.Close();
    }

    [Fact]
    public void FutbinForm_FailingScriptShowsMessageAndFillsNothing()
    {
        WebView2.DefaultScriptHandler = s => s.Contains("price-history") ? throw new InvalidOperationException("no page") : "\"1\"";
        var form = new FutbinForm();
        form.Show();
        var message = StartTests.MessageShownBy(() => Field<Button>(form, "getPlayerInfoButton").PerformClick());
        WebView2.DefaultScriptHandler = null;
        Assert.Equal("获取失败", message);
        Assert.Equal("", Field<TextBox>(form, "playerIdTextBox").Text);
        form.Close();
    }

    [Fact]
    public async System.Threading.Tasks.Task PriceMonitor_WithoutWindowShowsPanel()
    {
        PriceMonitor.Instance.Window?.Close();
        PriceMonitor.Instance.Window = null;
        Assert.Equal(-1, await PriceMonitor.Instance.GetMinSoldPrice("https://example.test/sales/1?platform=pc", "PC"));
        Assert.True(PriceMonitor.Instance.Window.Visible);
        PriceMonitor.Instance.Window.Close();
        PriceMonitor.Instance.Window = null;
        Assert.Equal(-1, await PriceMonitor.Instance.GetNowPrice("https://example.test/sales/1", "ps"));
        Assert.True(PriceMonitor.Instance.Window.Visible);
        PriceMonitor.Instance.Window.Close();
    }
}
