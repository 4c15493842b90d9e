#!/usr/bin/env python3
"""Stand-in for the update server and the licence (key) server, which cannot be had here.

usage: server.py PORT FOLDER   (binds 127.0.0.1)
- GET serves files from FOLDER (404 when missing; 'Range: bytes=N-' gives 206, so a download can resume).
- The licence server always refuses: /SC_Key_Service/SC_Key_Gen answers <ret_code>-1</ret_code>,
  /Belvito_Key_Service/download_map answers -1.
"""
import http.server, os, posixpath, re, sys

REFUSALS = {'/SC_Key_Service/SC_Key_Gen': b'<ret_code>-1</ret_code>\n',
            '/Belvito_Key_Service/download_map': b'-1\n'}


class Handler(http.server.BaseHTTPRequestHandler):
    def do_GET(self):
        path = '/' + posixpath.normpath(self.path.split('?', 1)[0]).lstrip('/')
        if path in REFUSALS:
            return self.answer(200, REFUSALS[path])
        file = os.path.join(self.server.folder, *[p for p in path.split('/') if p not in ('', '..')])
        if not os.path.isfile(file):
            return self.answer(404, b'not found\n')
        data = open(file, 'rb').read()
        start = re.match(r'bytes=(\d+)-', self.headers.get('Range', ''))
        if start:
            first = int(start.group(1))
            return self.answer(206, data[first:], {'Content-Range': 'bytes %d-%d/%d' % (first, len(data) - 1, len(data))})
        self.answer(200, data)

    def answer(self, status, body, headers={}):
        self.send_response(status)
        self.send_header('Content-Length', str(len(body)))
        for name, value in headers.items():
            self.send_header(name, value)
        self.end_headers()
        self.wfile.write(body)


if __name__ == '__main__':
    server = http.server.ThreadingHTTPServer(('127.0.0.1', int(sys.argv[1])), Handler)
    server.folder = sys.argv[2]
    server.serve_forever()
