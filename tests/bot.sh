#!/bin/bash
# Runs the bot against stubs/telegram.py, checks what both print.
cd "$(dirname "$0")/.." && dotnet build src/MemeBot2.1 -o bin || exit 1
exe=$PWD/bin/MemeBot2.1 url=http://127.0.0.1:8765 passed=0 failed=0
cd $(mktemp -d)
python3 $OLDPWD/stubs/telegram.py 8765 hi '' again >stub.txt & stub=$!
sleep 9 | BOT_TOKEN=1:test BOT_API_URL=$url MEME_URL=$url/main/0.jpg $exe >bot.txt & bot=$!
sleep 8; kill $bot $stub
check() { diff $1 <(echo "$2") && ((++passed)) || ((++failed)); }
check bot.txt $'Hello World!\nhi tester\nagain tester'
reply='Пошел ты нахер, козел'
check stub.txt "sendPhoto 1 meme
sendMessage 1 $reply
sendPhoto 3 meme
sendMessage 3 $reply"
echo "$passed passed, $failed failed"
[ $failed == 0 ]
