#!/usr/bin/env bash
# Starts the game: the game server stand-in on 127.0.0.1, then the host, which reads taps from
# standard input. The server stops when the host ends.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build stubs/GameServer/GameServer.csproj -v q -nologo >/dev/null
dotnet build stubs/Player/Player.csproj -v q -nologo >/dev/null
log=$(mktemp)
dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll >"$log" 2>&1 &
server=$!
trap 'kill $server 2>/dev/null || true; rm -f "$log"' EXIT
for _ in $(seq 100); do grep -q "listening" "$log" && break; sleep 0.1; done
dotnet stubs/Player/bin/Debug/net10.0/Player.dll "$@"
