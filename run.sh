#!/usr/bin/env bash
# Starts the game: builds it and runs the host, which reads taps from standard input.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build stubs/Player/Player.csproj -v q -nologo >/dev/null
exec dotnet stubs/Player/bin/Debug/net10.0/Player.dll "$@"
