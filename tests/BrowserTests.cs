using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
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
        AppSettings.Instance.Proxy = " 127.0.0.1:8888 ";
        WebView2.DefaultScriptHandler = PlayerPage;
        var form = new FutbinForm { editForm = new PlayerEditForm() };
        form.Show();
        AppSettings.Instance.Proxy = "";
        Assert.Equal("https://www.futbin.com/", form.browser.CoreWebView2.Source);
        Assert.Equal("--proxy-server=http://127.0.0.1:8888", form.browser.Environment.Options.AdditionalBrowserArguments);
        Field<Button>(form, "devToolsButton").PerformClick();
        Assert.True(form.browser.CoreWebView2.DevToolsOpen);

        Field<Button>(form, "getPlayerInfoButton").PerformClick();
        Assert.Equal("20801", Field<TextBox>(form, "playerIdTextBox").Text);
        Assert.Equal("3", Field<TextBox>(form, "playerRareIdTextBox").Text);
        Assert.Equal("50352449", Field<TextBox>(form, "defIdTextBox").Text);
        Assert.Equal(new[] { "20801", "3", "https://example.test/sales/20801" },
            new[] { form.editForm.playerIdTextBox.Text, form.editForm.playerRareIdTextBox.Text, form.editForm.priceHistoryTextBox.Text });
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
        Assert.Equal(-1, await PriceMonitor.Instance.GetNowPrice("https://example.test/sales/1", "ps"));
        Assert.True(PriceMonitor.Instance.Window.Visible);
        PriceMonitor.Instance.Window.Close();
    }

    /// <summary>
    /// A price page whose scripts run in a JavaScript engine as the browser runs them, its globals
    /// kept between calls: fetch fails when sales is null, else the page's sales table holds those
    /// successful sales and its price box, if any, shows the first.
    /// </summary>
    static Func<string, string> SalesPage(params string[] sales)
    {
        var js = new Jint.Engine().Execute("var window = this, sales = " + Newtonsoft.Json.JsonConvert.SerializeObject(sales) + @";
            function fetch(url) { return sales ? Promise.resolve({ text: async () => '' }) : Promise.reject(new Error('offline')); }
            var document = { createElement: () => ({}), createDocumentFragment: () => ({ appendChild() {},
                querySelector: () => sales.length ? { querySelector: () => ({ innerText: sales[0] }) } : null,
                querySelectorAll: () => sales.map(p => ({ querySelector: () => ({}), querySelectorAll: () => [0, 0, { innerHTML: p }] })) }) };");
        return script => js.Evaluate("JSON.stringify(eval(" + Newtonsoft.Json.JsonConvert.SerializeObject(script) + ")) ?? 'null'").ToString();
    }

    /// <summary>
    /// Runs what is posted to it on the thread pool, as with no context, but keeps the error of an
    /// async void handler, which would otherwise end the test run.
    /// </summary>
    class Catching : SynchronizationContext
    {
        public Exception Error;
        public override void Post(SendOrPostCallback d, object state) => ThreadPool.QueueUserWorkItem(_ =>
        {
            try { Run(() => { d(state); return 0; }); } catch (Exception e) { Error = e; }
        });
        public T Run<T>(Func<T> action)
        {
            SetSynchronizationContext(this);
            try { return action(); }
            finally { SetSynchronizationContext(null); }
        }
    }

    /// <summary>
    /// Runs a price request off the window's thread, answering the window's Invoke calls for up to
    /// 10 seconds; an error on the window's thread, which would end the program, fails the test.
    /// </summary>
    static int? Request(Func<Task<int>> request)
    {
        var context = new Catching();
        var task = Task.Run(() => context.Run(request));
        for (var watch = Stopwatch.StartNew(); !task.IsCompleted && watch.ElapsedMilliseconds < 10000;) Application.DoEvents();
        Assert.Null(context.Error);
        return task.IsCompleted ? task.Result : null;
    }

    [Fact]
    public void PriceMonitor_PricesFromPageAndZeroWithout()
    {
        const string url = "https://example.test/sales/1";
        var monitor = PriceMonitor.Instance;
        monitor.Window?.Close();
        monitor.Window = new MonitorForm();
        _ = monitor.Window.Handle; // the window is made, its browser core not yet
        Assert.Equal(0, Request(() => monitor.GetMinSoldPrice(url, "pc")));

        WebView2.DefaultScriptHandler = SalesPage("1,200", "1,500", "900");
        monitor.ShowPanel(null);
        Assert.Equal(1200, Request(() => monitor.GetMinSoldPrice(url, "pc")));
        monitor.Window.browser.CoreWebView2.ScriptHandler = SalesPage("1,200");
        Assert.Equal(0, Request(() => monitor.GetMinSoldPrice(url, "pc")));
        Assert.Equal(1200, Request(() => monitor.GetNowPrice(url, "pc")));
        monitor.Window.browser.CoreWebView2.ScriptHandler = SalesPage(null);
        Assert.Equal(0, Request(() => monitor.GetMinSoldPrice(url, "ps")));
        monitor.Window.browser.CoreWebView2.ScriptHandler = SalesPage();
        Assert.Equal(0, Request(() => monitor.GetNowPrice(url, "ps")));
        WebView2.DefaultScriptHandler = null;
        monitor.Window.Close();
    }
}
