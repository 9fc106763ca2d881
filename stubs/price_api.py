# Stand-in for the player-price API (GET /futbin/api/{date}/fetchPriceInformation?playerresource=
# &platform=). It keeps one price per player and platform: the first request for a pair sets it
# from the player id, later requests answer the same price. GET /block?on=1 makes it refuse every
# caller with 403, as the real API refuses a blocked address; /block?on=0 ends that.
import json, re, threading

prices = {}
blocked = [False]
lock = threading.Lock()
PATH = re.compile(r"^/futbin/api/[^/]+/fetchPriceInformation$")


def handle(method, path, query, headers, body):
    if path == "/block":
        blocked[0] = query.get("on") == "1"
        return 200, "application/json", json.dumps({"blocked": blocked[0]}).encode()
    player, platform = query.get("playerresource", ""), query.get("platform", "").upper()
    if method != "GET" or not PATH.match(path) or not player.isdigit() or platform not in ("PC", "PS"):
        return 404, "application/json", b'{"error":"not found"}'
    if blocked[0]:
        return 403, "text/html", b"<html>Forbidden</html>"
    with lock:
        # A plausible market price from the id: PC a little above PS.
        price = prices.setdefault((player, platform), 1000 + int(player) % 97 * 100 + (50 if platform == "PC" else 0))
    return 200, "application/json", json.dumps({"LCPrice": price, "platform": platform}).encode()
