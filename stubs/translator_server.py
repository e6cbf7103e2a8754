#!/usr/bin/env python3
"""Stand-in for the online translation service that RESX Translator (007) calls.

Not the real service: it answers the same request,
GET <path>?appId=..&contentType=text/html&from=xx&to=yy&text=..., with
<string xmlns="http://schemas.microsoft.com/2003/10/Serialization/">translated</string>.
The "translation" is a reversible transform chosen by the target language: letters are
rotated by a shift derived from the language code (digits, braces and other characters are
kept), so {0} placeholders survive. A missing appId gets 400.
Usage: translator_server.py [PORT] (default 8766, on 127.0.0.1).
"""
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import urlparse, parse_qs
from xml.sax.saxutils import escape


def shift_for(language):
    return sum(ord(c) for c in language.lower()) % 25 + 1


def rotate(text, shift):
    out = []
    for c in text:
        if 'a' <= c <= 'z':
            out.append(chr((ord(c) - 97 + shift) % 26 + 97))
        elif 'A' <= c <= 'Z':
            out.append(chr((ord(c) - 65 + shift) % 26 + 65))
        else:
            out.append(c)
    return ''.join(out)


class Handler(BaseHTTPRequestHandler):
    def log_message(self, *args):
        pass

    def do_GET(self):
        args = {k: v[0] for k, v in parse_qs(urlparse(self.path).query, keep_blank_values=True).items()}
        if not args.get('appId') or 'to' not in args:
            body, status = b'<string>appId and to are required</string>', 400
        else:
            text = rotate(args.get('text', ''), shift_for(args['to']))
            body = ('<string xmlns="http://schemas.microsoft.com/2003/10/Serialization/">%s</string>' % escape(text)).encode('utf-8')
            status = 200
        self.send_response(status)
        self.send_header('Content-Type', 'application/xml; charset=utf-8')
        self.send_header('Content-Length', str(len(body)))
        self.end_headers()
        self.wfile.write(body)


if __name__ == '__main__':
    HTTPServer(('127.0.0.1', int(sys.argv[1]) if len(sys.argv) > 1 else 8766), Handler).serve_forever()
