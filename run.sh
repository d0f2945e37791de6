#!/usr/bin/env bash
# Starts the game: the game server stand-in on 127.0.0.1 (unless one is already listening there, as
# for a second host started beside the first), then the host, which reads taps from standard input.
# A server started here stops when the host ends.
set -euo pipefail
cd "$(dirname "$0")"
port="${CARROM_SERVER_PORT:-5080}"
dotnet build stubs/GameServer/GameServer.csproj -v q -nologo >/dev/null
dotnet build stubs/Player/Player.csproj -v q -nologo >/dev/null
if ! (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null; then
    log=$(mktemp)
    dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll >"$log" 2>&1 &
    server=$!
    trap 'kill $server 2>/dev/null || true; rm -f "$log"' EXIT
    for _ in $(seq 100); do grep -q "listening" "$log" && break; sleep 0.1; done
fi
dotnet stubs/Player/bin/Debug/net10.0/Player.dll "$@"
