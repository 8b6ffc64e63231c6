# Stand-in for the studio's version server (www.studio.example/CheckNewVersionAndroid.aspx) on
# the desktop: a small HTTP server on 127.0.0.1 answering "version#adNetwork#refreshCount" for
# the game named in the query, from an entries file with lines "game#version#adNetwork#refreshCount".
# The game reaches it as an HTTP proxy: http_proxy=http://127.0.0.1:PORT.
import argparse
import os
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import parse_qs, urlsplit


def read_entries(path):
    entries = {}
    with open(path, encoding="utf-8") as f:
        for line in f:
            line = line.strip()
            if line:
                name, version, network, refresh = line.rsplit("#", 3)
                entries[name] = version + "#" + network + "#" + refresh
    return entries


class Handler(BaseHTTPRequestHandler):
    entries_file = None

    def do_GET(self):
        # Through a proxy the request line holds the absolute URL; urlsplit reads both forms.
        url = urlsplit(self.path)
        game = parse_qs(url.query).get("game", [""])[0]
        reply = None
        if url.path.endswith("/CheckNewVersionAndroid.aspx"):
            reply = read_entries(self.entries_file).get(game)
        if reply is None:
            self.send_response(404)
            self.send_header("Content-Length", "0")
            self.end_headers()
            return
        body = reply.encode("utf-8")
        self.send_response(200)
        self.send_header("Content-Type", "text/plain")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


def main():
    parser = argparse.ArgumentParser()
    parser.add_argument("--port", type=int, default=8089)
    parser.add_argument("--entries", default=os.path.join(os.path.dirname(os.path.abspath(__file__)), "versions.txt"))
    args = parser.parse_args()
    Handler.entries_file = args.entries
    server = HTTPServer(("127.0.0.1", args.port), Handler)
    print("version server on 127.0.0.1:%d, entries %s" % (server.server_port, args.entries), flush=True)
    server.serve_forever()


if __name__ == "__main__":
    main()
