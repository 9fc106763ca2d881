using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace FifaJiekaByToken.models.sbc.easySbc
{
    /// <summary>
    /// One SBC solution: the players that fill it.
    /// </summary>
    public class EzSbcResolve
    {
        public List<JObject> players;
    }
}
