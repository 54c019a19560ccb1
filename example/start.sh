#!/usr/bin/env bash
# Starts the game-server stand-in in the background, then the example against it (commands from standard
# input); the server stops when the example ends. GAME_SERVER_PORT (default 8765) picks the port. The server
# keeps its state in server-state.json in the player's data folder (GAME_DATA_DIR, default ./savedata).
set -euo pipefail
cd "$(dirname "$0")/.."
port=${GAME_SERVER_PORT:-8765}
out=$(mktemp -d)
dotnet build stubs/GameServer/GameServer.csproj -nologo -v q -o "$out/server" >/dev/null
dotnet build example/Example.csproj -nologo -v q -o "$out/example" >/dev/null
mkdir -p "${GAME_DATA_DIR:-./savedata}"
GAME_SERVER_STATE=${GAME_DATA_DIR:-./savedata}/server-state.json dotnet "$out/server/GameServer.dll" "$port" >"$out/server.log" 2>&1 &
server=$!
trap 'kill $server; rm -rf "$out"' EXIT
until (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null; do
    sleep 0.2
done
GAME_SERVER=http://127.0.0.1:$port dotnet "$out/example/Example.dll"
