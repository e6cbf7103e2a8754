#!/usr/bin/env python3
"""Stand-in for the product update server that Herald (022) talks to.

Not the vendor's server: a small replacement that answers the REST requests that
HttpRestRequest makes (GET <base>/<action>[/<id>]?<args>) from a feed file it is given:

  <Feed>
    <Product id="P1" title="Tool">
      <ProductUpdate id="U1" version="5.1.0.0" releaseDate="2026-01-02T00:00:00Z">
        <ProductDownload id="D1" fileName="setup.sh" address="files/setup.sh"/>
      </ProductUpdate>
    </Product>
  </Feed>

Actions: products, updates/<productId>?Version=v (only updates newer than v),
update-downloads/<updateId>, download/<downloadId>; files/<name> serves a file from the
feed's folder. Usage: herald_server.py FEED.xml [PORT] (default 8765, on 127.0.0.1).
"""
import os
import sys
import xml.etree.ElementTree as ET
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import urlparse, parse_qs, unquote


def version_key(text):
    return tuple(int(p) for p in text.split('.')) if text else ()


class Handler(BaseHTTPRequestHandler):
    feed_path = None

    def log_message(self, *args):
        pass

    def reply(self, status, body, content_type='text/xml'):
        data = body if isinstance(body, bytes) else body.encode('utf-8')
        self.send_response(status)
        self.send_header('Content-Type', content_type)
        self.send_header('Content-Length', str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def element_xml(self, element):
        """The element without its children; a relative download address is made absolute."""
        copy = ET.Element(element.tag, element.attrib)
        address = copy.get('address')
        if element.tag == 'ProductDownload' and address and '://' not in address:
            copy.set('address', 'http://%s:%d/%s' % (self.server.server_address[:2] + (address,)))
        return ET.tostring(copy, encoding='unicode')

    def do_GET(self):
        url = urlparse(self.path)
        parts = [unquote(p) for p in url.path.split('/') if p]
        args = {k: v[0] for k, v in parse_qs(url.query).items()}
        root = ET.parse(self.feed_path).getroot()
        if 'files' in parts:
            name = os.path.basename(parts[-1])
            path = os.path.join(os.path.dirname(os.path.abspath(self.feed_path)), name)
            if not os.path.isfile(path):
                return self.reply(404, 'not found', 'text/plain')
            with open(path, 'rb') as f:
                return self.reply(200, f.read(), 'application/octet-stream')
        # The action is the last path part, or the one before an id.
        actions = ('products', 'updates', 'update-downloads', 'download')
        index = max((i for i, p in enumerate(parts) if p in actions), default=-1)
        if index < 0:
            return self.reply(404, 'unknown action', 'text/plain')
        action = parts[index]
        item = parts[index + 1] if index + 1 < len(parts) else None
        found = []
        if action == 'products':
            found = root.findall('Product')
        elif action == 'updates':
            current = version_key(args.get('Version', ''))
            for product in root.findall('Product'):
                if product.get('id') == item:
                    found = [u for u in product.findall('ProductUpdate') if version_key(u.get('version')) > current]
        elif action == 'update-downloads':
            found = [d for u in root.iter('ProductUpdate') if u.get('id') == item for d in u.findall('ProductDownload')]
        elif action == 'download':
            found = [d for d in root.iter('ProductDownload') if d.get('id') == item]
        self.reply(200, '<Result>' + ''.join(self.element_xml(e) for e in found) + '</Result>')


def main():
    Handler.feed_path = sys.argv[1]
    port = int(sys.argv[2]) if len(sys.argv) > 2 else 8765
    HTTPServer(('127.0.0.1', port), Handler).serve_forever()


if __name__ == '__main__':
    main()
