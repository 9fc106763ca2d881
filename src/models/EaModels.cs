using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace FifaJiekaByToken.models.eamodel
{
    /// <summary>
    /// A transfer market answer: the auctions found, or the one bid on.
    /// </summary>
    public class PlayerInfoModel
    {
        public List<JObject> auctionInfo;
    }

    public class ListingResult
    {
        public bool isSucces;
    }
}
