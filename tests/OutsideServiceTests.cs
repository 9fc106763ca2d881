using System;
using System.IO;
using System.Linq;
using System.Drawing;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using FifaJiekaByToken;
using Xunit;

public class OutsideServiceTests
{
    static readonly string CacheFile = Path.Combine(FifaJiekaByToken.Main.RootPath, "pricesCache.txt");

    /// <summary>
    /// Forgets the price list held in memory, so the next look-up reads pricesCache.txt as a new start would.
    /// </summary>
    static void Restart() =>
        typeof(PriceFetcher).GetField("priceCache", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);

    static int RequestsFor(string part) => Stubs.Requests().Count(r => r.Contains(part));

    [Fact]
    public async Task Price_FromApiThenFromCacheFile()
    {
        File.Delete(CacheFile);
        Restart();
        var price = await PriceFetcher.GetPriceAsync(20901, "ps5", Stubs.Address);
        Assert.Equal(1000 + 20901 % 97 * 100, price.LCPrice);
        Assert.Equal(1, RequestsFor("playerresource=20901&platform=PS"));
        var line = File.ReadAllLines(CacheFile).Single();
        Assert.Matches(@"^20901\|PS\|" + price.LCPrice + @"\|\d{4}-\d\d-\d\d \d\d:\d\d$", line);

        Restart();
        Assert.Equal(price.LCPrice, (await PriceFetcher.GetPriceAsync(20901, "PS4", Stubs.Address)).LCPrice);
        Assert.Equal(1, RequestsFor("playerresource=20901"));
    }

    [Fact]
    public async Task Price_StaleCacheLinesAreAskedAgain()
    {
        var now = DateTime.Now;
        File.WriteAllLines(CacheFile, new[] {
            $"30001|PC|777|{now.AddMinutes(-89):yyyy-MM-dd HH:mm}",
            $"30002|PC|888|{now.AddMinutes(-92):yyyy-MM-dd HH:mm}" });
        Restart();
        Assert.Equal(777, (await PriceFetcher.GetPriceAsync(30001, "pc", Stubs.Address)).LCPrice);
        Assert.Equal(1000 + 30002 % 97 * 100 + 50, (await PriceFetcher.GetPriceAsync(30002, "pc", Stubs.Address)).LCPrice);
        Assert.Equal(0, RequestsFor("playerresource=30001"));
        Assert.Equal(1, RequestsFor("playerresource=30002"));
    }

    [Fact]
    public void Price_RefusedCallerIsLoggedAndGivesNull()
    {
        var main = StartTests.ShowMain("sk");
        Stubs.Get("http://www.futbin.org/block?on=1");
        try
        {
            Assert.Null(StartTests.Wait(PriceFetcher.FetchPriceFromFutbinAsync(30003, "PS", Stubs.Address)));
        }
        finally
        {
            Stubs.Get("http://www.futbin.org/block?on=0");
        }
        Assert.Contains("当前IP无法访问futbin", main.logBox.Text);
        main.Close();
    }

    [Fact]
    public async Task Price_LookupsWhileOthersStore()
    {
        var now = DateTime.Now;
        File.WriteAllLines(CacheFile, Enumerable.Range(1, 5000).Select(i => $"{i}|PC|{i}|{now:yyyy-MM-dd HH:mm}"));
        Restart();
        var stores = Task.WhenAll(Enumerable.Range(50001, 20).Select(id => Task.Run(() => PriceFetcher.GetPriceAsync(id, "pc", Stubs.Address))));
        var lookups = Task.Run(async () => { while (!stores.IsCompleted) Assert.Equal(5000, (await PriceFetcher.GetPriceAsync(5000, "PC", Stubs.Address)).LCPrice); });
        Assert.All(await stores, Assert.NotNull);
        await lookups;
        Assert.Equal(5020, File.ReadAllLines(CacheFile).Length);
    }

    [Fact]
    public async Task Solutions_FetchedOnceThenCached()
    {
        var solution = await SolutionService.FetchFirstSolutionAsync(40, false, false);
        Assert.Equal(11, solution.players.Count);
        Assert.Same(solution, await SolutionService.FetchFirstSolutionAsync(40, false, false));
        Assert.Equal(1, RequestsFor("api.easysbc.io"));
        Assert.Equal(11, (await SolutionService.FetchSolutionsAsync([40], true, true, true)).Single().players.Count);
        Assert.Equal(2, RequestsFor("api.easysbc.io"));

        Assert.Empty(await SolutionService.FetchSolutionsAsync([41], false, false));
        Assert.Null(await SolutionService.FetchFirstSolutionAsync(41, false, false));
        Assert.False(SolutionService.SolutionCache.ContainsKey(41));
    }

    [Fact]
    public void Push_SendsOnlyWithToken()
    {
        var main = StartTests.ShowMain("sk");
        main.pushPlusTokenBox.Text = "";
        Assert.Null(PushNotifier.SendPushNotification("没有令牌"));
        Assert.Equal(0, RequestsFor("/send"));

        main.pushPlusTokenBox.Text = "tok1";
        Assert.Contains("StatusCode: 200", PushNotifier.SendPushNotification("出价成功 & 上架"));
        Assert.Contains("\"title\": \"出价成功 & 上架\", \"content\": \"出价成功 & 上架\"", Stubs.Get("http://www.pushplus.plus/sent"));
        main.Close();
    }

    [Fact]
    public void CardImage_FetchedThenReadFromDisk()
    {
        var main = StartTests.ShowMain("sk");
        var box = new PictureBox { Width = 10, Height = 12, Image = new Bitmap(10, 12) };
        var file = Path.Combine(AppContext.FjbFolderBasePath, "imgs", "cardid", "20801");
        File.Delete(file);
        var load = UiHelper.LoadCardImageAsync(box, "20801", true);
        box.DrawToBitmap(new Bitmap(10, 12), box.ClientRectangle);
        StartTests.Wait(load);
        Assert.True(File.Exists(file));
        Assert.Equal(10, box.Image.Width);
        StartTests.Wait(UiHelper.LoadCardImageAsync(box, "20801", true));
        Assert.Equal(1, RequestsFor("faces/20801.png"));

        Directory.CreateDirectory(Path.Combine(AppContext.FjbFolderBasePath, "imgs", "ratity"));
        File.Delete(Path.Combine(AppContext.FjbFolderBasePath, "imgs", "ratity", "1"));
        StartTests.Wait(UiHelper.LoadCardImageAsync(box, "1", false));
        Assert.Equal(1, RequestsFor("items/gold-rare.png"));

        StartTests.Wait(UiHelper.LoadCardImageAsync(box, "no-such-card", true));
        Assert.Null(box.Image);
        Assert.Contains("图片地址错误", main.logBox.Text);
        main.Close();
    }
}
