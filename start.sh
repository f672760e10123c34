#!/usr/bin/env bash
# Serves the site on 127.0.0.1:$PORT (default 8080): fastcgi-mono-server4 behind nginx, in the
# foreground. Stopping it ends both.
cd "$(dirname "$0")" || exit 1
PORT=${PORT:-8080}
tmp=$(mktemp -d)
trap 'kill $(jobs -p) 2>/dev/null; rm -rf "$tmp"' EXIT
trap exit INT TERM
sed "s|TMP|$tmp|; s|PORT|$PORT|; s|FCGI|$((PORT + 1))|" nginx.conf > "$tmp/nginx.conf"
fastcgi-mono-server4 /applications=/:src/ /socket=tcp:127.0.0.1:$((PORT + 1)) &
nginx -p "$PWD" -c "$tmp/nginx.conf" &
echo "Open http://127.0.0.1:$PORT/"
wait
