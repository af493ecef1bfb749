#!/usr/bin/env bash
# Starts the app: the server stand-in on a free port of 127.0.0.1, then the Player pointed at it as
# the http proxy, reading commands from standard input; the server stops when the Player ends.
# Arguments go to the server (e.g. --clock 2014-08-03T19:59:50).
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build examples/Player/Player.csproj -v q --nologo >&2
dotnet build stubs/server/Server.csproj -v q --nologo >&2
out=$(mktemp)
dotnet stubs/server/bin/Debug/net10.0/CampaignServer.dll "$@" > "$out" &
server=$!
trap 'kill $server 2>/dev/null; rm -f "$out"' EXIT
for _ in $(seq 100); do grep -q listening "$out" && break; sleep 0.1; done
port=$(sed -n 's/^listening on 127.0.0.1://p' "$out")
http_proxy="http://127.0.0.1:$port" dotnet examples/Player/bin/Debug/net10.0/Player.dll
