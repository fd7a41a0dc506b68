#!/bin/bash
# Starts the program under Mono against the programmer stand-in (stubs/xprog_device.py), whose
# options (--temp, --sw, --no-scan, --load file.dmx, a port path) this script passes on.
set -e
cd "$(dirname "$0")"
dotnet build src -c Release -nologo -v q
out=$PWD/src/bin/Release/net48
source stubs/prepare.sh "$out"
python3 stubs/xprog_device.py "$@" > /tmp/xprog_port &
device=$!
trap 'kill $device' EXIT
sleep 1
echo "Choose the port $(cat /tmp/xprog_port) in the start window."
cd "$out" && LD_PRELOAD="$out/serialshim.so" mono AmpliProgrammer.exe
