# Stand-in for the game's web API server (the game itself is not rebuilt), reached through the
# FJB_EA_HOST setting. It holds a few auctions and the items each session has bought:
#   GET  /ut/game/{game}/transfermarket  auctions matching maskedDefId, rarityIds, micr/macr (card
#                                        rating), minb/maxb (buy-now price)
#   PUT  /ut/game/{game}/trade/{id}/bid  {"bid":N}; at the buy-now price the session owns the item
#   POST /ut/game/{game}/auctionhouse    lists an owned item: startingBid below buyNowPrice
#   POST /pinEvents                      takes any JSON body
# /ut/ calls need an X-UT-SID header (401 otherwise); a refused call answers 400 or 404.
import itertools, json, re, threading

lock = threading.Lock()
trade_ids = itertools.count(1001)
auctions = {}
owned = {}
for def_id, rating, rare, price in [(20801, 91, 1, 15000), (20801, 91, 1, 16500), (20801, 91, 3, 90000),
                                    (158023, 90, 1, 12000), (231747, 88, 1, 4000), (231747, 88, 1, 3800)]:
    trade = next(trade_ids)
    auctions[trade] = {"tradeId": trade, "tradeState": "active", "buyNowPrice": price, "startingBid": price - 1000,
                       "currentBid": 0, "itemData": {"id": trade * 10, "assetId": def_id, "rating": rating, "rareflag": rare}}


def reply(status, value):
    return status, "application/json", json.dumps(value).encode()


def matches(auction, query):
    item = auction["itemData"]
    rarities = [int(r) for r in query.get("rarityIds", "").split(",") if r.strip().isdigit()]
    number = lambda name, default: int(query[name]) if query.get(name, "").isdigit() else default
    return (auction["tradeState"] == "active"
            and (not query.get("maskedDefId") or str(item["assetId"]) == query["maskedDefId"])
            and (not rarities or item["rareflag"] in rarities)
            and number("micr", 0) <= item["rating"] <= number("macr", 99)
            and number("minb", 0) <= auction["buyNowPrice"] <= number("maxb", 10 ** 7))


def handle(method, path, query, headers, body):
    if path == "/pinEvents" and method == "POST":
        try:
            json.loads(body)
        except ValueError:
            return reply(400, {"error": "bad body"})
        return reply(200, {"status": "ok"})
    session = headers.get("X-UT-SID")
    if not path.startswith("/ut/game/"):
        return reply(404, {"error": "not found"})
    if not session:
        return reply(401, {"error": "no session"})
    with lock:
        if method == "GET" and path.endswith("/transfermarket"):
            found = [a for a in auctions.values() if matches(a, query)]
            start = int(query.get("start") or 0)
            return reply(200, {"auctionInfo": found[start:start + int(query.get("num") or 21)]})
        bid = re.search(r"/trade/(\d+)/bid$", path)
        if method == "PUT" and bid:
            auction = auctions.get(int(bid.group(1)))
            try:
                amount = int(json.loads(body)["bid"])
            except (ValueError, KeyError, TypeError):
                return reply(400, {"error": "bad body"})
            if auction is None or auction["tradeState"] != "active":
                return reply(404, {"error": "no such trade"})
            if amount < auction["startingBid"] or amount <= auction["currentBid"]:
                return reply(400, {"error": "bid too low"})
            auction["currentBid"] = amount
            if amount >= auction["buyNowPrice"]:
                auction["tradeState"] = "closed"
                owned.setdefault(session, {})[auction["itemData"]["id"]] = auction["itemData"]
            return reply(200, {"auctionInfo": [auction]})
        if method == "POST" and path.endswith("/auctionhouse"):
            try:
                listing = json.loads(body)
                item_id, buy_now, start = int(listing["itemData"]["id"]), int(listing["buyNowPrice"]), int(listing["startingBid"])
            except (ValueError, KeyError, TypeError):
                return reply(400, {"error": "bad body"})
            item = owned.get(session, {}).get(item_id)
            if item is None or not 150 <= start < buy_now:
                return reply(400, {"error": "listing refused"})
            del owned[session][item_id]
            trade = next(trade_ids)
            auctions[trade] = {"tradeId": trade, "tradeState": "active", "buyNowPrice": buy_now, "startingBid": start,
                               "currentBid": 0, "itemData": item}
            return reply(200, {"id": trade})
    return reply(404, {"error": "not found"})
