/*
 * Reads sale and current prices by running fetch-and-parse scripts inside the WebView2 browser of
 * a single shared MonitorForm. Each price method normalizes the URL's platform query and takes a
 * unique id from a locked counter. It then marshals onto the browser's thread to start a script
 * that writes its answer into a window global named with that id. Finally it polls that global
 * until it is set, parses it and deletes it. Both methods return -1 when no usable browser window
 * exists, after opening the panel.
 */
using System;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

public class PriceMonitor
{
    /// <summary>
    /// Recreated by ShowPanel when null or disposed; both price methods read its browser control.
    /// </summary>
    public MonitorForm Window;

    private PriceMonitor() { }

    /// <summary>
    /// Eagerly created singleton; the private constructor means every caller shares one window and
    /// one id counter.
    /// </summary>
    private static PriceMonitor instance = new PriceMonitor();
    public static PriceMonitor Instance => instance;

    /// <summary>
    /// Reuses the open window unless it was disposed, so repeated calls replace its viewData rather
    /// than opening a second form.
    /// </summary>
    public void ShowPanel(ViewData v)
    {
        if (Window == null || Window.IsDisposed)
        {
            Window = new MonitorForm();
        }
        Window.viewData = v;
        Window.Show();
        Window.BringToFront();
    }

    /// <summary>
    /// Each request takes the next value under counterLock, so concurrent calls write to different
    /// window globals instead of overwriting each other's result.
    /// </summary>
    private int requestCounter;
    private object counterLock = new object();

    public async Task<int> GetMinSoldPrice(string url, string platform)
    {
        // Any existing platform query is removed before one is appended, so "…/sales?platform=ps"
        // with platform "PC" becomes "…/sales?platform=pc". Any platform other than "pc", in any
        // case, maps to "ps".
        url = url.Replace("?platform=pc", "").Replace("?platform=ps", "");

        if (platform.ToLower() == "pc")
        {
            url = url + "?platform=pc";
        }
        else
        {
            url = url + "?platform=ps";
        }

        var nowId = 0;
        lock (counterLock)
        {
            requestCounter++;
            nowId = requestCounter;
        }

        // Returns -1 when the browser control is missing or its window was closed, after opening
        // the panel.
        if (Window == null || Window.IsDisposed || Window.browser == null)
        {
            ShowPanel(null);
            return -1;
        }

        var tcs = new TaskCompletionSource<bool>();
        // Invoke returns at the lambda's first await, so the TaskCompletionSource is what signals
        // that the script has been started.
        this.Window.browser.Invoke(new Action(async () =>
        {
            // With no CoreWebView2 the script is skipped, and the polling lambda below also
            // completes at once, leaving the result at 0.
            if (Window.browser.CoreWebView2 == null)
            {
                tcs.SetResult(true);
                return;
            }
            try
            {
                // Keeps successful sales among the first 15 rows, sorts their third column
                // numerically and stores index 1. For example, 1200, 1500 and 900 give 1200. With
                // fewer than two sales, or when the fetch fails, it stores 0.
                await Window.browser.CoreWebView2.ExecuteScriptAsync($@"(async () => {{ 
                var a = await fetch({JsonSerializer.Serialize(url)});
                var b = await a.text();

                var df = document.createDocumentFragment();
                var dom = document.createElement('div');
                dom.innerHTML = b;
                df.appendChild(dom);

                var allTrs = [...df.querySelectorAll('.sales-table tr')];
                allTrs = allTrs.filter(v => v.querySelector('.sales-checkmark-x .positive-color'));
                allTrs = allTrs.slice(0, 15);
                var allSoldFor = allTrs.map(v => v.querySelectorAll('td')[2].innerHTML.replaceAll(',', ''));
                allSoldFor.sort((a,b) => a - b);
                df = null;
                window.hxMinSoldFor{nowId} = allSoldFor[1] ?? 0}})().catch(() => window.hxMinSoldFor{nowId} = 0)");
            }
            finally
            {
                // Runs even if ExecuteScriptAsync throws, so the await below cannot hang.
                tcs.SetResult(true);
            }
        }));
        await tcs.Task;

        int result = 0;
        // The fetch inside the script runs after ExecuteScriptAsync returns, so the global is
        // polled every 100 ms until the script has set it.
        while (true)
        {
            tcs = new TaskCompletionSource<bool>();
            this.Window.browser.Invoke(new Action(async () =>
            {
                if (Window.browser.CoreWebView2 == null)
                {
                    tcs.SetResult(true);
                    return;
                }
                // The value arrives as JSON: "null" while the global is still undefined, and a
                // quoted string once set, because the script stores text. The quotes are stripped
                // before parsing, and text that does not parse leaves 0.
                var price = await Window.browser.ExecuteScriptAsync($"window.hxMinSoldFor{nowId}");
                int.TryParse(price.Replace("\"", ""), out result);
                if (price != "null")
                {
                    // Deleting the global stops finished requests from piling up on the window.
                    await Window.browser.ExecuteScriptAsync($"delete window.hxMinSoldFor{nowId}");
                    tcs.SetResult(true);
                }
                else
                {
                    tcs.SetResult(false);
                }
            }));
            var done = await tcs.Task;
            if (done == false)
            {
                // Blocks the calling thread for 100 ms between polls.
                Thread.Sleep(100);
                continue;
            }
            break;
        }

        return result;
    }

    /// <summary>
    /// Follows the same fetch-then-poll sequence as GetMinSoldPrice, but reads one listed price
    /// from the matching player page.
    /// </summary>
    public async Task<int> GetNowPrice(string url, string platform)
    {
        url = url.Replace("?platform=pc", "").Replace("?platform=ps", "");

        if (platform.ToLower() == "pc")
        {
            url = url + "?platform=pc";
        }
        else
        {
            url = url + "?platform=ps";
        }

        string normalizedPlatform = platform.ToLower() == "pc" ? "pc" : "ps";
        // string.Replace changes every "sales" in the URL, so "…/sales/42?platform=pc" becomes
        // "…/player/42?platform=pc".
        url = url.Replace("sales", "player");

        int nowId = 0;
        lock (counterLock)
        {
            requestCounter++;
            nowId = requestCounter;
        }

        if (Window == null || Window.IsDisposed || Window.browser == null)
        {
            ShowPanel(null);
            return -1;
        }

        var tcs = new TaskCompletionSource<bool>();
        // The selector embeds the normalized platform, so "PC" and "pc" select the same price box.
        var priceClass = $".price-box.player-price-not-{normalizedPlatform}.price-box-original-player";
        this.Window.browser.Invoke(new Action(async () =>
        {
            if (Window.browser.CoreWebView2 == null)
            {
                tcs.SetResult(true);
                return;
            }
            try
            {
                // If either querySelector finds nothing, reading innerText throws, and the catch
                // stores 0.
                await Window.browser.CoreWebView2.ExecuteScriptAsync($@"(async () => {{ 
                var a = await fetch({JsonSerializer.Serialize(url)});
                var b = await a.text();

                var df = document.createDocumentFragment();
                var dom = document.createElement('div');
                dom.innerHTML = b;
                df.appendChild(dom);

                var price = df.querySelector('{priceClass}').querySelector("".price.inline-with-icon.lowest-price-1"").innerText.replaceAll(',', '')
                window.hxNowPrice{nowId} = price}})().catch(() => window.hxNowPrice{nowId} = 0)");
            }
            finally
            {
                tcs.SetResult(true);
            }
        }));
        await tcs.Task;

        var result = 0;
        while (true)
        {
            tcs = new TaskCompletionSource<bool>();
            this.Window.browser.Invoke(new Action(async () =>
            {
                if (Window.browser.CoreWebView2 == null)
                {
                    tcs.SetResult(true);
                    return;
                }
                var price = await Window.browser.ExecuteScriptAsync($"window.hxNowPrice{nowId}");
                int.TryParse(price.Replace("\"", ""), out result);
                if (price != "null")
                {
                    await Window.browser.ExecuteScriptAsync($"delete window.hxNowPrice{nowId}");
                    tcs.SetResult(true);
                }
                else
                {
                    tcs.SetResult(false);
                }
            }));
            if (!await tcs.Task)
            {
                Thread.Sleep(100);
                continue;
            }
            break;
        }
        // This is 0 when the page had no matching price or the browser was not initialized, and
        // otherwise the parsed integer price.
        return result;
    }
}
