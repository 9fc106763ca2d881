// Stand-in for the Microsoft.Web.WebView2 browser control. The real control needs the Windows-only
// WebView2 runtime, which does not load under Mono, and a browser is not rebuilt here: this file
// holds only the members the program calls. It renders nothing and runs no script; a script's
// result is whatever ScriptHandler returns (JSON text, "null" when none is set).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Microsoft.Web.WebView2.Core
{
    public class CoreWebView2Settings
    {
        public bool AreDevToolsEnabled { get; set; }
    }

    public class CoreWebView2
    {
        public CoreWebView2Settings Settings { get; } = new CoreWebView2Settings();
        public string Source { get; private set; }
        public bool DevToolsOpen { get; private set; }
        public Func<string, string> ScriptHandler { get; set; }

        public void Navigate(string uri) => Source = uri;

        public void OpenDevToolsWindow()
        {
            if (!Settings.AreDevToolsEnabled) throw new InvalidOperationException("dev tools are disabled");
            DevToolsOpen = true;
        }

        public Task<string> ExecuteScriptAsync(string javaScript) =>
            Task.FromResult(ScriptHandler?.Invoke(javaScript) ?? "null");
    }

    public class CoreWebView2EnvironmentOptions
    {
        public CoreWebView2EnvironmentOptions(string additionalBrowserArguments = null)
        {
            AdditionalBrowserArguments = additionalBrowserArguments;
        }

        public string AdditionalBrowserArguments { get; set; }
    }

    public class CoreWebView2Environment
    {
        public CoreWebView2EnvironmentOptions Options { get; private set; }

        public static Task<CoreWebView2Environment> CreateAsync(string browserExecutableFolder = null,
            string userDataFolder = null, CoreWebView2EnvironmentOptions options = null) =>
            Task.FromResult(new CoreWebView2Environment { Options = options });
    }
}

namespace Microsoft.Web.WebView2.WinForms
{
    using Microsoft.Web.WebView2.Core;

    public class WebView2 : Control, ISupportInitialize
    {
        public static Func<string, string> DefaultScriptHandler { get; set; }

        public bool AllowExternalDrop { get; set; }
        public object CreationProperties { get; set; }
        public Color DefaultBackgroundColor { get; set; }
        public double ZoomFactor { get; set; } = 1D;
        public CoreWebView2 CoreWebView2 { get; private set; }
        public CoreWebView2Environment Environment { get; private set; }

        public Task EnsureCoreWebView2Async(CoreWebView2Environment environment = null)
        {
            if (CoreWebView2 == null)
            {
                Environment = environment;
                CoreWebView2 = new CoreWebView2 { ScriptHandler = DefaultScriptHandler };
            }
            return Task.CompletedTask;
        }

        public Task<string> ExecuteScriptAsync(string script)
        {
            if (CoreWebView2 == null) throw new InvalidOperationException("CoreWebView2 is not initialized");
            return CoreWebView2.ExecuteScriptAsync(script);
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}
