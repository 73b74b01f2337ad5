#!/usr/bin/env bash
# Builds RadToolbar.dll, puts it into the site's bin/ and serves the site with
# fastcgi-mono-server4 behind nginx, both on 127.0.0.1.
# Usage: ./serve.sh [site folder, default example/] [port, else $PORT, else 8080]
# Ctrl-C or SIGTERM ends the two servers that it started.
set -euo pipefail
root=$(cd "$(dirname "$0")" && pwd)
site=$(cd "${1:-$root/example}" && pwd)
port=${2:-${PORT:-8080}}
run=$(mktemp -d /tmp/radtoolbar-serve.XXXXXX)
mkdir -p "$run/logs" "$run/tmp" "$site/bin"

dotnet build "$root/src/RadToolbar.csproj" -c Release -nologo -v q
cp "$root/src/bin/Release/net48/RadToolbar.dll" "$site/bin/"
sed -e "s|@PORT@|$port|g; s|@SITE@|$site|g; s|@RUN@|$run|g" "$root/nginx.conf" > "$run/nginx.conf"

export MONO_IOMAP=all
fastcgi-mono-server4 /applications=/:"$site" /socket=unix:"$run/fcgi.sock" > "$run/logs/mono.log" 2>&1 &
mono_pid=$!
nginx -p "$run" -e "$run/logs/error.log" -c "$run/nginx.conf" -g "daemon off;" &
nginx_pid=$!
trap 'kill $nginx_pid $mono_pid 2>/dev/null || true; wait' EXIT
trap 'exit 0' INT TERM
echo "Serving $site at http://127.0.0.1:$port/ (logs in $run/logs)"
wait
