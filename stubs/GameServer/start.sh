#!/usr/bin/env bash
# Builds the game server stand-in and starts it in the background on 127.0.0.1:
#   stubs/GameServer/start.sh PORT DATA_DIR [LOG_FILE]
# waits until it answers, then prints its PID (stop it with: kill PID).
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
port=$1
data=$2
log=${3:-/dev/null}
dotnet build "$here/GameServer.csproj" -o "$here/bin/out" -nologo -v q -clp:NoSummary >&2
mkdir -p "$data"
dotnet "$here/bin/out/GameServer.dll" --urls "http://127.0.0.1:$port" --data "$data" >"$log" 2>&1 &
pid=$!
for i in $(seq 200); do
	if curl -s -o /dev/null "http://127.0.0.1:$port/"; then
		echo "$pid"
		exit 0
	fi
	kill -0 "$pid" 2>/dev/null || break
	sleep 0.1
done
echo "the game server did not start on port $port" >&2
kill "$pid" 2>/dev/null || true
exit 1
