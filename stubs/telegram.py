# Stand-in for the Telegram Bot API and the meme host (GET serves stubs/).
# Arguments: PORT MSG...; MSG n is from "tester" in chat n, '' without text.
import http.server, json, os, re, sys, time
os.chdir(sys.path[0])
meme = open('main/0.jpg', 'rb').read()
updates = [{'update_id': n, 'message': {'message_id': n, 'chat': {'id': n, 'username': 'tester'}, **({'text': text} if text else {})}} for n, text in enumerate(sys.argv[2:], 1)]

class Handler(http.server.SimpleHTTPRequestHandler):
    def do_POST(self):
        body = self.rfile.read(int(self.headers['Content-Length']))
        method = self.path.split('/')[2]
        if method == 'getUpdates':
            end = time.time() + json.loads(body)['timeout']
            while not updates and time.time() < end:
                time.sleep(0.1)
            result, updates[:] = updates[:], []
        else:
            request = json.loads(body) if method == 'sendMessage' else {
                'chat_id': int(re.search(rb'chat_id\s+(-?\d+)', body)[1]), 'text': 'meme' if meme in body else 'other'}
            print(method, request['chat_id'], request['text'], flush=True)
            result = {'message_id': 0, 'chat': {'id': request['chat_id']}}
        self.send_response(200)
        self.end_headers()
        self.wfile.write(json.dumps({'ok': True, 'result': result}).encode())

http.server.ThreadingHTTPServer(('127.0.0.1', int(sys.argv[1])), Handler).serve_forever()
