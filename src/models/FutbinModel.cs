namespace FifaJiekaByToken
{
    /// <summary>
    /// A player's price from the price API.
    /// </summary>
    public class FutbinModel
    {
        public long LCPrice;
    }
}
