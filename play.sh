#!/bin/bash
# Builds and starts the server stand-ins and the game (stubs/Player) on this terminal; typed commands on standard input,
# e.g. `./play.sh` or `./play.sh < session.txt`. Stops the servers when the game ends.
# Settings: UNITY_PERSISTENT_DATA_PATH (saved login; default ./.playerdata), UNITY_HOSTS ("host:port=127.0.0.1:port;...",
# needed only when a port below is moved), MINER_ACCOUNT_PORT, MINER_CENTER_PORT, MINER_LOG_PORT, MINER_GAME_PORT
# (default 8080, 8081, 9527, 9000), MINER_STATE_FILE (the servers' accounts and roles; default server-state.json in the
# saved-login folder, so one folder is one world).
set -e
cd "$(dirname "$0")"
export UNITY_PERSISTENT_DATA_PATH="${UNITY_PERSISTENT_DATA_PATH:-$PWD/.playerdata}"
export MINER_STATE_FILE="${MINER_STATE_FILE:-$UNITY_PERSISTENT_DATA_PATH/server-state.json}"
for p in stubs/Server/Server.csproj stubs/Player/Player.csproj; do
  out=$(dotnet build "$p" -nologo -v q 2>&1) || { echo "$out" >&2; exit 1; }
done
ports=$(mktemp -u) log=$(mktemp)
dotnet stubs/Server/bin/Debug/net10.0/Server.dll --ports-file "$ports" > "$log" 2>&1 &
server=$!
trap 'kill $server 2>/dev/null; rm -f "$ports" "$log"' EXIT
until [ -s "$ports" ]; do
  kill -0 $server 2>/dev/null || { cat "$log" >&2; exit 1; }
  sleep 0.2
done
dotnet stubs/Player/bin/Debug/net10.0/Player.dll
