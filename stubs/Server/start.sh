#!/usr/bin/env bash
# Stand-in for the back end: starts Azurite (the Azure Storage emulator, blob service only) and the
# Landatro server stand-in, both on 127.0.0.1. Both keep their state (Azurite's blobs, the server's
# devices, groups and waiting events) in the folder LANDATRO_STATE names, so a later start on it
# finds them; without it, in a temporary folder deleted at exit. Ports come from
# LANDATRO_REST_PORT (5080), LANDATRO_CHAT_PORT (5081), LANDATRO_VOICE_PORT (4569) and
# LANDATRO_BLOB_PORT (10000); arguments go to the server (--rest-port, --chat-port, --voice-port,
# --blob-port, --data).
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
[ -x "$here/node_modules/.bin/azurite-blob" ] || (cd "$here" && npm install --no-audit --no-fund)
if [ -z "${LANDATRO_STATE:-}" ]; then
    LANDATRO_STATE=$(mktemp -d)
    temporary=$LANDATRO_STATE
fi
export LANDATRO_STATE
mkdir -p "$LANDATRO_STATE/azurite"
"$here/node_modules/.bin/azurite-blob" --blobHost 127.0.0.1 --blobPort "${LANDATRO_BLOB_PORT:-10000}" \
    --location "$LANDATRO_STATE/azurite" --skipApiVersionCheck --loose --silent &
azurite=$!
trap 'kill $azurite; [ -z "${temporary:-}" ] || rm -rf "$temporary"' EXIT
dotnet run --project "$here/Server.csproj" -- "$@"
