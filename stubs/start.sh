#!/usr/bin/env bash
# Starts the company server stand-in in the background and the app on the phone stand-in, which
# reads the typed commands; the server stops when the phone does. Arguments go to the server.
set -e
cd "$(dirname "$0")/.."
dotnet build stubs/Server -v q -nologo > /dev/null
dotnet build stubs/Android -v q -nologo > /dev/null
dotnet run --no-build --project stubs/Server -- "$@" &
server=$!
trap 'kill $server 2>/dev/null' EXIT
sleep 2
dotnet run --no-build --project stubs/Android
