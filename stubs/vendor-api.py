#!/usr/bin/env python3
# Stand-in for the maker's web API that CallApiService calls (ApiBaseAddress in src/App.config):
#   GET  /sendnumbers?webid=ID  -> the sender numbers held for that web id, [{"call_no": ...}], [] when unknown
#   POST /email                 <- a mail send request (ClsSendEmail as JSON); GET /email lists those kept
#   POST /webid                 <- a web-id registration {"serial", "webid"}; GET /webid lists those kept
# Sender numbers come from the data file (default vendor-api.json beside this file); what it is sent is
# kept in memory while it runs. Usage: vendor-api.py [PORT [DATAFILE]] (or $VENDOR_API_PORT; default 8765).
import json, os, sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import urlsplit, parse_qs

PORT = int(sys.argv[1] if len(sys.argv) > 1 else os.environ.get("VENDOR_API_PORT", 8765))
DATA = sys.argv[2] if len(sys.argv) > 2 else os.path.join(os.path.dirname(os.path.abspath(__file__)), "vendor-api.json")
with open(DATA, encoding="utf-8") as f:
    numbers = json.load(f)["sendnumbers"]
kept = {"email": [], "webid": []}
required = {"email": ("webid", "snd_mail", "res_mail", "file_name", "snd_gb"), "webid": ("serial", "webid")}


class Handler(BaseHTTPRequestHandler):
    def answer(self, code, body):
        data = json.dumps(body, ensure_ascii=False).encode("utf-8")
        self.send_response(code)
        self.send_header("Content-Type", "application/json; charset=utf-8")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def do_GET(self):
        url = urlsplit(self.path)
        name = url.path.strip("/")
        if name == "sendnumbers":
            webid = parse_qs(url.query).get("webid", [""])[0]
            self.answer(200, [{"call_no": n} for n in numbers.get(webid, [])])
        elif name in kept:
            self.answer(200, kept[name])
        else:
            self.answer(404, {"error": "not found"})

    def do_POST(self):
        name = urlsplit(self.path).path.strip("/")
        if name not in kept:
            return self.answer(404, {"error": "not found"})
        try:
            body = json.loads(self.rfile.read(int(self.headers.get("Content-Length", 0))).decode("utf-8"))
        except ValueError:
            return self.answer(400, {"error": "not JSON"})
        if not isinstance(body, dict) or any(k not in body for k in required[name]):
            return self.answer(400, {"error": "missing " + ", ".join(required[name])})
        kept[name].append(body)
        self.answer(200, {"result": "ok"})


ThreadingHTTPServer(("127.0.0.1", PORT), Handler).serve_forever()
