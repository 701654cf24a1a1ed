#!/usr/bin/env bash
# Stand-in for the back end: starts Azurite (the Azure Storage emulator, blob service only, data in
# a temporary folder) and the Landatro server stand-in, both on 127.0.0.1. Ports come from
# LANDATRO_REST_PORT (5080), LANDATRO_CHAT_PORT (5081), LANDATRO_VOICE_PORT (4569) and
# LANDATRO_BLOB_PORT (10000); arguments go to the server (--rest-port, --chat-port, --voice-port,
# --blob-port, --data).
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
[ -x "$here/node_modules/.bin/azurite-blob" ] || (cd "$here" && npm install --no-audit --no-fund)
data=$(mktemp -d)
"$here/node_modules/.bin/azurite-blob" --blobHost 127.0.0.1 --blobPort "${LANDATRO_BLOB_PORT:-10000}" \
    --location "$data" --skipApiVersionCheck --loose --silent &
azurite=$!
trap 'kill $azurite; rm -rf "$data"' EXIT
dotnet run --project "$here/Server.csproj" -- "$@"
