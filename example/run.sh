#!/usr/bin/env bash
# Starts the server stand-in (stubs/Server) on a port, runs the example against it for some seconds,
# then stops the server. Usage: bash example/run.sh [seconds, default 10] [data folder]; PORT (8080).
set -euo pipefail
cd "$(dirname "$0")/.."
seconds=${1:-10}
port=${PORT:-8080}
data=()
if [ $# -ge 2 ]; then data=(--data "$2"); fi
dotnet build stubs/Server -nologo -v q
dotnet build example -nologo -v q
dotnet stubs/Server/bin/Debug/net10.0/Server.dll "$port" &
server=$!
trap 'kill $server' EXIT
until (exec 3<>/dev/tcp/127.0.0.1/$port) 2>/dev/null; do sleep 0.2; done
dotnet example/bin/Debug/net10.0/Example.dll --seconds "$seconds" --server "http://127.0.0.1:$port/" --log debug "${data[@]}"
