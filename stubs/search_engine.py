# Stand-in for Google's and Bing's result pages, for running FreeSEO where neither can be reached.
# An HTTP proxy on 127.0.0.1 (port from the first argument, default 8089): start the program with
# http_proxy=http://127.0.0.1:8089 and its requests to www.google.com and www.bing.com come here.
# It searches the pages in pages.txt beside it (url|title|text, a line a page) and answers in the
# markup that GoogleDomain and BingDomain parse, ten results to a page.
import html
import os
import re
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlsplit

PAGE_SIZE = 10

with open(os.path.join(os.path.dirname(os.path.abspath(__file__)), 'pages.txt')) as f:
    PAGES = [line.rstrip('\n').split('|', 2) for line in f if line.strip()]


def words(text):
    return re.findall(r'\w+', text.lower())


def search(query):
    wanted = words(query)
    scored = []
    for url, title, text in PAGES:
        score = sum(1 for word in words(title + ' ' + text) if word in wanted)
        if score:
            scored.append((score, url, title, text))
    # sorted() is stable: ties keep their order in the file.
    return sorted(scored, key=lambda page: -page[0])


def google(results, start):
    page = results[start:start + PAGE_SIZE]
    if not page:
        return '<html><body><p>Your search did not match any more documents.</p></body></html>'
    items = ''.join('<li class="g"><h3 class="r"><a href="%s" class="l">%s</a></h3><div class="s">%s</div></li>\n'
                    % (html.escape(url), html.escape(title), html.escape(text)) for _, url, title, text in page)
    return '<html><body><h2>Search Results</h2>\n<ol>\n%s</ol>\n</body></html>' % items


def bing(results, first):
    # Past the last result Bing serves its last page of results again.
    if results and first >= len(results):
        first = (len(results) - 1) // PAGE_SIZE * PAGE_SIZE
    page = results[first:first + PAGE_SIZE]
    items = ''.join('<div class="sb_tlst"><h3><a href="%s" h="ID=SERP">%s</a></h3></div><p>%s</p>\n'
                    % (html.escape(url), html.escape(title), html.escape(text)) for _, url, title, text in page)
    return '<html><body><div id="results">\n%s</div></body></html>' % items


class Handler(BaseHTTPRequestHandler):
    def log_message(self, format, *args):
        pass

    def do_GET(self):
        request = urlsplit(self.path)
        host = request.hostname or self.headers.get('Host', '').split(':')[0]
        query = parse_qs(request.query)
        results = search(query.get('q', [''])[0])
        if host.endswith('google.com'):
            body = google(results, int(query.get('start', ['0'])[0]))
        elif host.endswith('bing.com'):
            body = bing(results, int(query.get('first', ['0'])[0]))
        else:
            self.send_error(404)
            return
        data = body.encode('ascii', 'xmlcharrefreplace')
        self.send_response(200)
        self.send_header('Content-Type', 'text/html')
        self.send_header('Content-Length', str(len(data)))
        self.end_headers()
        self.wfile.write(data)


if __name__ == '__main__':
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 8089
    ThreadingHTTPServer(('127.0.0.1', port), Handler).serve_forever()
