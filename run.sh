#!/usr/bin/env bash
# Builds the add-in and the stand-in ArcMap, then either runs the tests (bash run.sh test)
# or starts the stand-in ArcMap with the add-in (bash run.sh start). Needs dotnet, mono and Xvfb.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build -nologo -v q tests/RadarToolsCorrect.Tests.csproj

if [ -z "${DISPLAY:-}" ]; then
  Xvfb :87 -screen 0 1280x1024x24 >/dev/null 2>&1 &
  xvfb=$!
  trap 'kill $xvfb' EXIT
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
