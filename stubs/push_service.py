# Stand-in for the push notice service (GET /send?token=&title=&content=&template=). It records
# each notice it accepts and answers with its number; GET /sent lists the recorded notices. A
# request without a token is refused.
import json, threading

notices = []
lock = threading.Lock()


def handle(method, path, query, headers, body):
    if method == "GET" and path == "/sent":
        with lock:
            return 200, "application/json", json.dumps(notices, ensure_ascii=False).encode()
    if method != "GET" or path != "/send":
        return 404, "application/json", b'{"code":404}'
    if not query.get("token"):
        return 400, "application/json", b'{"code":400,"msg":"token missing"}'
    with lock:
        notices.append({k: query.get(k, "") for k in ("token", "title", "content", "template")})
        return 200, "application/json", json.dumps({"code": 200, "data": len(notices)}).encode()
