#!/bin/sh
# Starts the D365 server stand-in (stubs/D365) on https://localhost:<port> and, once it listens, the phone
# (stubs/Device) trusting the server's certificate. The phone reads its commands from standard input; the server
# stops when the phone quits.
# Usage: ./run.sh [phone home folder (default: a fresh one; the same folder again is the same phone restarted)] [port (default 44365)]
set -e
cd "$(dirname "$0")"
PHONE_HOME=${1:-$(mktemp -d)}
PORT=${2:-44365}
ARTIFACTS=${ARTIFACTS:-/tmp/calrora-run}
dotnet build stubs/D365 --artifacts-path "$ARTIFACTS" -v q -nologo >&2
dotnet build stubs/Device --artifacts-path "$ARTIFACTS" -v q -nologo >&2

LOG=$(mktemp)
dotnet "$ARTIFACTS/bin/D365/debug/D365.dll" --urls "https://localhost:$PORT" > "$LOG" 2>&1 &
SERVER=$!
trap 'kill $SERVER 2>/dev/null; rm -f "$LOG"' EXIT
until grep -q "listening" "$LOG"; do
    if ! kill -0 $SERVER 2>/dev/null; then cat "$LOG" >&2; exit 1; fi
    sleep 0.5
done
cat "$LOG" >&2
CERTS=$(sed -n 's/^D365 stand-in certificate folder: //p' "$LOG")
echo "Phone home folder: $PHONE_HOME" >&2

HOME="$PHONE_HOME" SSL_CERT_DIR="/etc/ssl/certs:$CERTS" dotnet "$ARTIFACTS/bin/Device/debug/Device.dll"
