#!/bin/bash
# Builds the site, serves a copy of it and checks what Default.aspx answers and reads.
dotnet build -v q || exit 1
d=$(mktemp -d)
cp -r Default.aspx bin App_Data nginx.conf $d
cd $d
MONO_ENV_OPTIONS=--trace=M:System.Diagnostics.Debugger:Log,M:System.Xml.XmlReader:ReadElementString fastcgi-mono-server4 /applications=/:. /socket=tcp:127.0.0.1:9000 >log 2>&1 &
m=$!
nginx -p . -c nginx.conf -g 'daemon off;' &
n=$!
p=0 f=0
get() { curl -s -o out -w %{http_code} 127.0.0.1:8080/Default.aspx; }
ok() { if eval "$2"; then ((p++)); else ((f++)); echo "FAIL: $1"; fi; }
seen() { grep -q "ReadElementString ().*:$1]" log; }
for i in {1..60}; do [ "$(get)" = 200 ] && break; sleep 1; done
ok "page renders" '[ $(get) = 200 ] && grep -q "<messges />" out && grep -q form1 out'
ok "each message read" 'seen "Hello Ann" && seen "Hi Bob"'
echo '<messages><message to="a" from="b">x</message><message to="c" from="d">y</message></messages>' >App_Data/Data.xml
ok "message after a message read" '[ $(get) = 200 ] && seen x && seen y'
echo '<messages><message>' >App_Data/Data.xml
ok "malformed data fails" '[ $(get) = 500 ] && grep -q XmlException out'
kill $m $n
wait
echo "$p passed, $f failed"
[ $f = 0 ]
