#!/usr/bin/env python3
# Stand-in front door for the outside servers, on this machine only. It is an HTTP proxy that the
# program's process proxy points at: plain HTTP requests and HTTPS CONNECT tunnels (TLS ended here
# with a certificate made at run time) are handed to the stand-in for the requested host. Requests
# that name no outside host (the game server, reached through FJB_EA_HOST) go to game_server.
# Every request is kept, and GET /requests on this port lists them, so tests can tell whether a
# request was made.
#   usage: proxy.py PORT CERT KEY
import json, socket, ssl, sys, threading
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import urlsplit, parse_qs

import price_api, sbc_api, push_service, card_images, game_server

ROUTES = {
    "www.futbin.org": price_api.handle,
    "api.easysbc.io": sbc_api.handle,
    "www.pushplus.plus": push_service.handle,
    "cdn.futwiz.com": card_images.handle,
}
seen = []
lock = threading.Lock()


class Handler(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"
    tunnel_host = None

    def log_message(self, *args):
        pass

    def do_CONNECT(self):
        self.send_response(200, "Connection established")
        self.end_headers()
        self.wfile.flush()
        tls = self.server.tls.wrap_socket(self.connection, server_side=True)
        self.connection = tls
        self.rfile = tls.makefile("rb")
        self.wfile = tls.makefile("wb")
        self.tunnel_host = self.path.split(":")[0]
        self.close_connection = False
        while not self.close_connection:
            self.handle_one_request()

    def dispatch(self):
        url = urlsplit(self.path)
        host = self.tunnel_host or url.hostname or self.headers.get("Host", "").split(":")[0]
        scheme = "https" if self.tunnel_host else "http"
        length = int(self.headers.get("Content-Length") or 0)
        body = self.rfile.read(length) if length else b""
        if host not in ROUTES and url.path == "/requests":
            with lock:
                status, kind, data = 200, "application/json", json.dumps(seen).encode()
        else:
            with lock:
                seen.append(f"{self.command} {scheme}://{host}{url.path}" + (f"?{url.query}" if url.query else ""))
            handle = ROUTES.get(host, game_server.handle)
            query = {k: v[0] for k, v in parse_qs(url.query, keep_blank_values=True).items()}
            status, kind, data = handle(self.command, url.path, query, self.headers, body)
        self.send_response(status)
        self.send_header("Content-Type", kind)
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)
        self.wfile.flush()

    do_GET = do_POST = do_PUT = do_DELETE = dispatch


def main():
    port, cert, key = int(sys.argv[1]), sys.argv[2], sys.argv[3]
    server = ThreadingHTTPServer(("127.0.0.1", port), Handler)
    server.tls = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
    server.tls.load_cert_chain(cert, key)
    server.serve_forever()


if __name__ == "__main__":
    main()
