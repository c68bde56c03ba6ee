#!/usr/bin/env bash
# Starts the backend stand-in (stubs/Server) on 127.0.0.1, points the program's ServerUrl setting
# at it, and runs Talvivia.exe under Mono from its own folder (under Xvfb when there is no display).
set -euo pipefail
cd "$(dirname "$0")"
port=${PORT:-8080}
dotnet build stubs/Server/StandInServer.csproj -c Release
export MONO_IOMAP=all
mono stubs/Server/bin/Release/net48/StandInServer.exe "$port" &
server=$!
trap 'kill $server' EXIT
cd bin/Release/net48
sed -i "s|key=\"ServerUrl\" value=\"[^\"]*\"|key=\"ServerUrl\" value=\"http://127.0.0.1:$port\"|" Talvivia.exe.config
if [ -n "${DISPLAY:-}" ]; then
    mono Talvivia.exe
else
    # A device-sized screen; the window manager shows each window full screen, as the device did.
    xvfb-run -a -s "-screen 0 240x320x24" sh -c 'matchbox-window-manager -use_titlebar no & exec mono Talvivia.exe'
fi
