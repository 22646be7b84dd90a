#!/bin/bash
# Builds DrateDor and starts it with the simulated device in stubs/devices.
set -e
cd "$(dirname "$0")/.."
dotnet build -v q -nologo src/Quarilia/Quarilia
HID_DEVICES="$PWD/stubs/devices" mono src/Quarilia/Quarilia/bin/Debug/net48/DrateDor.exe
