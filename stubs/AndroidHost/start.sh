#!/usr/bin/env bash
# Starts the app on this machine: the back end stand-ins (Azurite and stubs/Server, by
# stubs/Server/start.sh; their output goes to a log file) and then the phone stand-in
# (stubs/AndroidHost), whose commands are read from standard input. The first argument is the
# phone's data folder (default: ~/.landatro-phone); a second start on it finds the first one's
# database, preferences and keys, and the back end's state (in DATA-FOLDER/backend). Further
# arguments go to the host (--share-text TEXT, --share-file PATH --type MIME). Ports as
# stubs/Server/start.sh takes them (LANDATRO_REST_PORT...).
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
data=${1:-$HOME/.landatro-phone}
[ $# -gt 0 ] && shift
for project in "$here/AndroidHost.csproj" "$here/../Server/Server.csproj"; do
    out=$(dotnet build "$project" --nologo -v q) || { echo "$out" >&2; exit 1; }
done
log=$(mktemp "${TMPDIR:-/tmp}/landatro-server.XXXXXX.log")
# The back end keeps its state in the data folder too, so the same folder brings back the same back end.
LANDATRO_STATE="$data/backend" setsid "$here/../Server/start.sh" >"$log" 2>&1 &
server=$!
# Azurite outlives a SIGTERM (it closes but its process stays), so what is left after a second is killed.
trap 'kill -- -$server 2>/dev/null; sleep 1; kill -KILL -- -$server 2>/dev/null' EXIT
port=${LANDATRO_REST_PORT:-5080}
for _ in $(seq 120); do
    (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null && break
    kill -0 $server 2>/dev/null || { cat "$log" >&2; exit 1; }
    sleep 0.5
done
echo "back end: REST and own-server URL http://127.0.0.1:$port (log: $log)"
dotnet run --no-build --project "$here/AndroidHost.csproj" -- "$data" "$@"
