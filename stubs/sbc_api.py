# Stand-in for the SBC solutions API (POST /sbcs with a JSON body naming the challenge id). It
# keeps one solution per id: a challenge id that is even has a full squad of 11 players, built
# once from the id and the exclusion flags; an odd id has only a partial one (fewer players, as
# for a challenge with no collected solution). A body that is not JSON or has no id is a 400.
import json, threading

solutions = {}
lock = threading.Lock()


def handle(method, path, query, headers, body):
    if method != "POST" or path != "/sbcs":
        return 404, "application/json", b'{"error":"not found"}'
    try:
        request = json.loads(body)
        sbc_id = int(request["id"])
    except (ValueError, KeyError, TypeError):
        return 400, "application/json", b'{"error":"bad request"}'
    lowest = "gold" if request.get("excludeSilverPlayers") else "silver" if request.get("excludeBronzePlayers") else "bronze"
    with lock:
        key = (sbc_id, lowest)
        if key not in solutions:
            count = 11 if sbc_id % 2 == 0 else 5
            solutions[key] = {"id": sbc_id, "players": [
                {"definitionId": sbc_id * 100 + slot, "position": slot, "rarity": lowest} for slot in range(count)]}
        return 200, "application/json", json.dumps(solutions[key]).encode()
