#!/usr/bin/env bash
# Starts the backend stand-in on 127.0.0.1 and the phone stand-in pointed at it; the phone reads
# its commands from standard input. PORT picks the backend's port (5080).
set -e
cd "$(dirname "$0")"
dotnet build Bridenex.slnx -v q -nologo > /dev/null
PORT="${PORT:-5080}"
dotnet stubs/Backend/bin/Debug/net10.0/Backend.dll "127.0.0.1:$PORT" > /dev/null &
trap 'kill $!' EXIT
export MOBILE_SERVICE_URL="http://127.0.0.1:$PORT" DEEZER_API_URL="http://127.0.0.1:$PORT"
dotnet stubs/Phone/bin/Debug/net10.0/Phone.dll
