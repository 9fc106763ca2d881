# Stand-in for the card image server (GET /assets/img/fc26/faces/{id}.png and
# /assets/img/fc26/items/{name}.png). It draws a small PNG for each name, its colour taken from
# the name, so different cards get different images. A name that is not a card id or an item
# name is a 404.
import re, struct, zlib

PATH = re.compile(r"^/assets/img/fc26/(faces|items)/([A-Za-z0-9-]+)\.png$")


def png(width, height, rgb):
    def chunk(kind, data):
        return struct.pack(">I", len(data)) + kind + data + struct.pack(">I", zlib.crc32(kind + data) & 0xFFFFFFFF)
    rows = b"".join(b"\x00" + bytes(rgb) * width for _ in range(height))
    header = struct.pack(">IIBBBBB", width, height, 8, 2, 0, 0, 0)
    return b"\x89PNG\r\n\x1a\n" + chunk(b"IHDR", header) + chunk(b"IDAT", zlib.compress(rows)) + chunk(b"IEND", b"")


def handle(method, path, query, headers, body):
    match = PATH.match(path)
    if method != "GET" or not match or (match.group(1) == "faces" and not match.group(2).isdigit()):
        return 404, "text/plain", b"not found"
    seed = zlib.crc32(match.group(2).encode())
    return 200, "image/png", png(20, 24, (seed & 0xFF, seed >> 8 & 0xFF, seed >> 16 & 0xFF))
