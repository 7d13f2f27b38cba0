#!/usr/bin/env bash
# Starts the instrument stand-in on a free 127.0.0.1 port, then DPM under mono against it
# (MODBUS_RTU_TCP). DISPLAY must name an X server.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build -v q src/DPM/DPM.csproj >/dev/null
dotnet build -v q stubs/Instrument/Instrument.csproj >/dev/null
log=$(mktemp)
mono stubs/Instrument/bin/Debug/net48/Instrument.exe 0 "${STATION:-1}" >"$log" &
trap 'kill $! 2>/dev/null' EXIT
until grep -q listening "$log"; do sleep 0.2; done
port=$(sed -n 's/.*127\.0\.0\.1:\([0-9]*\).*/\1/p' "$log" | head -n 1)
echo "instrument stand-in on 127.0.0.1:$port"
cd src/DPM/bin/Debug/net48
MODBUS_RTU_TCP=127.0.0.1:$port MONO_IOMAP=all mono DPM.exe
