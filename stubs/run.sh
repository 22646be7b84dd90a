#!/bin/bash
# Builds DrateDor and the stand-in diagnostics server, starts the server on 127.0.0.1 (port PORT, 8765 if unset),
# and starts DrateDor with the simulated device in stubs/devices, from a copy of its build whose config points
# at the server. The build output keeps the maker's address.
set -e
cd "$(dirname "$0")/.."
port=${PORT:-8765}
dotnet build -v q -nologo src/DrateDor
dotnet build -v q -nologo stubs/DiagnosticsServer
run=$(mktemp -d)
cp -r src/DrateDor/bin/Debug/net48/. "$run"
sed -i "s#http://diagnostics.example/#http://127.0.0.1:$port/#" "$run/DrateDor.exe.config"
mono stubs/DiagnosticsServer/bin/Debug/net48/DiagnosticsServer.exe "$port" &
trap "kill $!; rm -r '$run'" EXIT
HID_DEVICES="$PWD/stubs/devices" mono "$run/DrateDor.exe"
