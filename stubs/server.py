#!/usr/bin/env python3
"""Local stand-in for the vendor's server, for development and tests only.

It speaks the XML protocol of src/TALNOTIA/Core/ClientServerCommunication.cs
(POST <rcall><app>..</app><req><act><name>NAME</name>[<params>..</params>]</act>..</req></rcall>)
and answers every act from the request itself; nothing is read from a canned file.
It never grants anything: activate_license always refuses (params status 1) and
upgr_plan always fails (act status not "success").

Usage:  python3 stubs/server.py [--port N] [--app-version V] [--media DIR] [--dwdurl URL] [--no-ads-size]

  --port N         TCP port on 127.0.0.1 (env TALNOTIA_STUB_PORT, default 8765; 0 = any
                   free port). The port actually bound is printed alone on stdout.
  --app-version V  version reported by get_last_app_ver (env TALNOTIA_STUB_APP_VERSION,
                   default 0.0.0.0, so the program is up to date). Must parse as a .NET
                   System.Version (2 to 4 numbers).
  --media DIR      folder served by plain GET under /media/... with single-range support
                   (env TALNOTIA_STUB_MEDIA, default stubs/media when it exists).
  --dwdurl URL     dwdurl sent by get_client_mapping (env TALNOTIA_STUB_DWDURL). Default:
                   the first media file, if any; an empty value sends none.
  --no-ads-size    get_ads_config sends no interstitial width and height.

Served by GET/HEAD: /media/<file>, /files/setup.exe, /files/yt-dlp.exe, /pages/<name>.html.
POST to any path (the app uses /api/rcsvc.php?v=2) is an API call; the act names of each
request are logged on stderr.
"""
import argparse
import datetime
import hashlib
import html
import mimetypes
import os
import re
import sys
import urllib.parse
import xml.etree.ElementTree as ET
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

HERE = os.path.dirname(os.path.abspath(__file__))
# The free user's limits: the code's own default (AppSettings.cs, FeaturesLimits getter).
FREE_LIMITS = [("pornhub", "2"), ("ffmpeg", "2"), ("youtube", "2")]
INTERSTITIAL_SIZE = ("800", "600")
CFG = {}  # filled in main(): port, version, media, dwdurl, no_ads_size


def base():
    return "http://127.0.0.1:%d" % CFG["port"]


def setup_bytes():
    return ("TALNOTIA stand-in installer placeholder, version %s\n" % CFG["version"]).encode()


# Placeholder for the component update: a wrapper around the system yt-dlp.
YTDLP_BYTES = b'#!/bin/sh\n# TALNOTIA stand-in yt-dlp placeholder\nexec yt-dlp "$@"\n'


def ytdl_hash():
    # AppSettings.GetHashFile: BitConverter.ToString(md5).Replace("-", "") -> upper-case hex,
    # compared with String.CompareTo, which is case-sensitive.
    return hashlib.md5(YTDLP_BYTES).hexdigest().upper()


def page(name, query):
    q = "".join("<li>%s = %s</li>" % (html.escape(k), html.escape(v))
                for k, v in urllib.parse.parse_qsl(query))
    return ("<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>%s</title></head>"
            "<body><h1>TALNOTIA stand-in: %s</h1><p>Local page; nothing can be bought here.</p>"
            "<ul>%s</ul></body></html>" % (html.escape(name), html.escape(name), q)).encode()


def media_files():
    d = CFG["media"]
    if not d or not os.path.isdir(d):
        return []
    out = []
    for root, dirs, files in os.walk(d):
        dirs.sort()
        for f in sorted(files):
            out.append(os.path.relpath(os.path.join(root, f), d).replace(os.sep, "/"))
    return out


def page_url(name):
    # Template markers are filled in by the app (Utilities.AddTemplateParamsValues).
    return base() + "/pages/%s.html?ft=__FT__&lngid=__LNGID__&uid=__UID__&source=__SOURCE__" % name


def client_mapping(app):
    """uc, uid and source from the request's <app>; kept when the app already has them."""
    uc = app.get("uc", "")
    if not uc:
        try:
            lft = int(app.get("lft") or 0)
        except ValueError:
            lft = 0
        # uc is read back with DateTime.Parse: the install day, now minus the lifetime.
        uc = (datetime.datetime.now() - datetime.timedelta(seconds=max(lft, 0))).strftime("%Y-%m-%d")
    uid = app.get("uid", "") or hashlib.md5(
        ("%s|%s" % (app.get("cid", ""), app.get("isn", ""))).encode()).hexdigest()[:10]
    source = app.get("source", "") or "-app00-"
    if CFG["dwdurl"] is not None:
        dwd = CFG["dwdurl"]
    else:
        files = media_files()
        dwd = base() + "/media/" + urllib.parse.quote(files[0]) if files else ""
    return [("uc", uc), ("uid", uid), ("source", source), ("dwdurl", dwd)]


def answer(name, app):
    """(act status, list of (param, value)); a value that is a list becomes nested children."""
    if name == "activate_license":
        return "success", [("status", "1")]  # 1 = invalid or not found; never 0
    if name == "upgr_plan":
        return "failed", []  # only "success" means paid
    if name == "license_transfer":
        return "success", []
    if name == "get_extractor_config":
        return "success", [("engine_config", FREE_LIMITS)]
    if name == "get_last_app_ver":
        return "success", [("ver", CFG["version"]), ("url", base() + "/files/setup.exe"),
                           ("release_notes", "Stand-in release notes for version %s." % CFG["version"])]
    if name == "get_last_ytdl_hash":
        return "success", [("ytdl_hash", ytdl_hash()), ("url", base() + "/files/yt-dlp.exe")]
    if name == "get_paywall":
        return "success", [("show_in_browser", "1"), ("url", page_url("paywall"))]
    if name == "get_upgrade_plan":
        # "url" must come before "update_details_url": GetParam matches by substring.
        return "success", [("show_in_browser", "1"), ("url", page_url("upgrade")),
                           ("tier", "Free"), ("update_details_url", page_url("payment_details"))]
    if name == "get_ads_config":
        return "success", [] if CFG["no_ads_size"] else [("interstitial_width", INTERSTITIAL_SIZE[0]),
                                                          ("interstitial_height", INTERSTITIAL_SIZE[1])]
    if name in ("get_onboarding", "display_ads"):
        return "success", []  # no url: Mono's WebBrowser has no engine
    if name == "get_client_mapping":
        return "success", client_mapping(app)
    return "unsupported", []


def respond_xml(body):
    req = ET.fromstring(body)
    app_el = req.find("app")
    app = {c.tag: (c.text or "").strip() for c in (app_el if app_el is not None else [])}
    root = ET.Element("rcall")
    rsp = ET.SubElement(root, "rsp")
    names = []
    for act in req.iterfind("req/act"):
        name = (act.findtext("name") or "").strip()
        names.append(name or "?")
        status, out = answer(name, app)
        a = ET.SubElement(rsp, "act")
        ET.SubElement(a, "name").text = name
        ET.SubElement(a, "status").text = status
        p = ET.SubElement(a, "params")
        for key, value in out:
            e = ET.SubElement(p, key)
            if isinstance(value, list):
                for k, v in value:
                    ET.SubElement(e, k).text = v
            else:
                e.text = value
    # Compact output: no whitespace nodes, so a text param has exactly one child node.
    return names, b'<?xml version="1.0" encoding="UTF-8"?>' + ET.tostring(root, encoding="utf-8")


class Handler(BaseHTTPRequestHandler):
    server_version = "TALNOTIAStandIn/1"

    def log_message(self, fmt, *args):
        sys.stderr.write("[stub] %s %s\n" % (self.address_string(), fmt % args))

    def send(self, code, data, ctype, extra=None, head=False):
        self.send_response(code)
        self.send_header("Content-Type", ctype)
        self.send_header("Content-Length", str(len(data)))
        for k, v in (extra or {}).items():
            self.send_header(k, v)
        self.end_headers()
        if not head:
            self.wfile.write(data)

    def do_POST(self):
        body = self.rfile.read(int(self.headers.get("Content-Length") or 0))
        try:
            names, out = respond_xml(body)
        except ET.ParseError as e:
            sys.stderr.write("[stub] bad request XML: %s\n" % e)
            return self.send(400, b"bad XML\n", "text/plain")
        sys.stderr.write("[stub] acts: %s\n" % ", ".join(names))
        sys.stderr.flush()
        self.send(200, out, "text/xml; charset=utf-8")

    def do_HEAD(self):
        self.do_GET(head=True)

    def do_GET(self, head=False):
        u = urllib.parse.urlsplit(self.path)
        path = urllib.parse.unquote(u.path)
        if path == "/files/setup.exe":
            return self.send(200, setup_bytes(), "application/octet-stream", head=head)
        if path == "/files/yt-dlp.exe":
            return self.send(200, YTDLP_BYTES, "application/octet-stream", head=head)
        m = re.fullmatch(r"/pages/([\w-]+)\.html", path)
        if m:
            return self.send(200, page(m.group(1), u.query), "text/html; charset=utf-8", head=head)
        if path.startswith("/media/") and CFG["media"]:
            root = os.path.realpath(CFG["media"])
            full = os.path.realpath(os.path.join(root, path[len("/media/"):]))
            if full.startswith(root + os.sep) and os.path.isfile(full):
                return self.send_file(full, head)
        self.send(404, b"not found\n", "text/plain", head=head)

    def send_file(self, full, head):
        size = os.path.getsize(full)
        ctype = mimetypes.guess_type(full)[0] or "application/octet-stream"
        start, end, code = 0, size - 1, 200
        m = re.fullmatch(r"bytes=(\d*)-(\d*)", self.headers.get("Range", "").strip())
        if m and (m.group(1) or m.group(2)):
            if m.group(1):
                start = int(m.group(1))
                end = min(int(m.group(2)), size - 1) if m.group(2) else size - 1
            else:
                start = max(size - int(m.group(2)), 0)
            if start >= size or start > end:
                return self.send(416, b"", ctype, {"Content-Range": "bytes */%d" % size}, head)
            code = 206
        length = end - start + 1
        self.send_response(code)
        self.send_header("Content-Type", ctype)
        self.send_header("Content-Length", str(length))
        self.send_header("Accept-Ranges", "bytes")
        if code == 206:
            self.send_header("Content-Range", "bytes %d-%d/%d" % (start, end, size))
        self.end_headers()
        if head:
            return
        with open(full, "rb") as f:
            f.seek(start)
            while length > 0:
                chunk = f.read(min(length, 1 << 16))
                if not chunk:
                    break
                self.wfile.write(chunk)
                length -= len(chunk)


def main():
    env = os.environ.get
    default_media = os.path.join(HERE, "media")
    ap = argparse.ArgumentParser(description="Local stand-in for the TALNOTIA vendor server.")
    ap.add_argument("--port", type=int, default=int(env("TALNOTIA_STUB_PORT", "8765")))
    ap.add_argument("--app-version", default=env("TALNOTIA_STUB_APP_VERSION", "0.0.0.0"))
    ap.add_argument("--media", default=env("TALNOTIA_STUB_MEDIA",
                                           default_media if os.path.isdir(default_media) else ""))
    ap.add_argument("--dwdurl", default=env("TALNOTIA_STUB_DWDURL"))
    ap.add_argument("--no-ads-size", action="store_true")
    a = ap.parse_args()
    if not re.fullmatch(r"\d+(\.\d+){1,3}", a.app_version):
        ap.error("--app-version must look like a .NET Version, e.g. 1.2.3.4")
    if a.media and not os.path.isdir(a.media):
        ap.error("--media %s is not a folder" % a.media)
    httpd = ThreadingHTTPServer(("127.0.0.1", a.port), Handler)
    CFG.update(port=httpd.server_address[1], version=a.app_version,
               media=a.media, dwdurl=a.dwdurl, no_ads_size=a.no_ads_size)
    print(CFG["port"], flush=True)
    sys.stderr.write("[stub] listening on %s (app version %s, media %s)\n"
                     % (base(), a.app_version, a.media or "none"))
    sys.stderr.flush()
    try:
        httpd.serve_forever()
    except KeyboardInterrupt:
        pass


if __name__ == "__main__":
    main()
