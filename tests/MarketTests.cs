using System.Linq;
using System.Threading.Tasks;
using Xunit;

public class MarketTests
{
    static readonly EaHttpClient.RequestContext Context = new EaHttpClient.RequestContext();

    [Fact]
    public void Search_ReturnsMatchesAndLogsCount()
    {
        var main = StartTests.ShowMain("sk");
        var found = StartTests.Wait(MarketService.SearchTransferMarket(0, 16000, 90, 99, "20801", "1", "sid", "token", Context));
        Assert.Equal(new[] { 1001 }, found.auctionInfo.Select(a => (int)a["tradeId"]));
        Assert.Contains("搜到个数：1条数据", main.logBox.Text);

        Assert.Null(StartTests.Wait(MarketService.SearchTransferMarket(0, 16000, 90, 99, "20801", "1", "", "token", Context)));
        Assert.Contains("搜索卡失败", main.logBox.Text);
        main.Close();
    }

    [Fact]
    public void Bid_AcceptedAndRefused()
    {
        var main = StartTests.ShowMain("sk");
        Assert.Null(StartTests.Wait(MarketService.PlaceBid("1004", "token", 100, "sid", Context)));
        Assert.Contains("出价失败：1004, 100", main.logBox.Text);
        var won = StartTests.Wait(MarketService.PlaceBid("1004", "token", 12000, "sid", Context));
        Assert.Equal("closed", (string)won.auctionInfo.Single()["tradeState"]);
        Assert.False(StartTests.Wait(MarketService.TryPlaceBid("1004", "token", 13000, "sid", Context)));
        main.Close();
    }

    [Fact]
    public void ListItem_StartsOneStepBelowBuyNow()
    {
        var main = StartTests.ShowMain("sk");
        Assert.True(StartTests.Wait(MarketService.TryPlaceBid("1006", "token", 3800, "seller", Context)));
        Assert.True(StartTests.Wait(MarketService.ListItem("10060", "token", 3800, "seller", Context)).isSucces);
        Assert.Contains("上架成功", main.logBox.Text);
        var listed = StartTests.Wait(MarketService.SearchTransferMarket(0, 3800, 0, 99, "231747", "", "seller", "token", Context));
        Assert.Contains(listed.auctionInfo, a => (int)a["startingBid"] == 3700 && (int)a["itemData"]["id"] == 10060);

        Assert.False(StartTests.Wait(MarketService.TryListItem("10060", "token", 3800, "seller", Context)));
        Assert.False(StartTests.Wait(MarketService.ListItem("10060", "token", 3800, "seller", Context)).isSucces);
        Assert.Contains("上架失败：10060, 3800", main.logBox.Text);
        main.Close();
    }

    [Fact]
    public void PinEvent_TakesJsonOnly()
    {
        Assert.True(StartTests.Wait(MarketService.SendPinEvent("{\"events\":[]}", "token", Context)));
        Assert.False(StartTests.Wait(MarketService.SendPinEvent("not json", "token", Context)));
    }

    [Theory]
    [InlineData(1000, 1, 950)]
    [InlineData(1100, 1, 1000)]
    [InlineData(10000, 1, 9900)]
    [InlineData(10250, 1, 10000)]
    [InlineData(50000, 1, 49750)]
    [InlineData(50500, 1, 50000)]
    [InlineData(100000, 1, 99500)]
    [InlineData(101000, 1, 100000)]
    [InlineData(200, 2, 150)]
    [InlineData(1100, 3, 900)]
    public void PriceMath_StepsDownByMarketSteps(int price, int steps, int expected)
    {
        Assert.Equal(expected, PriceMath.StepDown(price, steps));
    }
}
