#!/usr/bin/env bash
# Builds the add-in and the stand-ins, starts the stand-in web sites (and Xvfb where there is no display),
# then either runs the tests (bash run.sh test) or starts the stand-in ArcMap with the add-in (bash run.sh start).
# Needs dotnet, mono and Xvfb.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build -nologo -v q tests/RadarToolsCorrect.Tests.csproj
dotnet build -nologo -v q stubs/WebServer/WebServer.csproj
trap 'kill $(jobs -p) 2>/dev/null' EXIT

# Port 0 lets the server take a free port, so a test run and a started ArcMap can run side by side.
log="$(mktemp)"
mono stubs/WebServer/bin/Debug/net48/WebServer.exe stubs/www "${PROXY_PORT:-0}" > "$log" &
server=$!
until grep -q Listening "$log"; do kill -0 $server 2>/dev/null || { cat "$log"; exit 1; }; sleep 0.2; done
export http_proxy="http://$(sed -n 's/^Listening on //p' "$log")"

if [ -z "${DISPLAY:-}" ]; then
  Xvfb :87 -screen 0 1280x1024x24 >/dev/null 2>&1 &
  export DISPLAY=:87
  sleep 1
fi
export MONO_IOMAP=all

if [ "${1:-}" = test ]; then
  mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
    tests/bin/Debug/net48/RadarToolsCorrect.Tests.dll -noshadow
else
  export APPDATA="${APPDATA:-$PWD/appdata}"
  mkdir -p "$APPDATA"
  mono stubs/ArcMap/bin/Debug/net48/ArcMap.exe src/bin/Debug/net48
fi
