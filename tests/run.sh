#!/bin/bash
# The test command: builds the program and the tests, then runs them under Mono and Xvfb with the
# serial shim preloaded; each test starts its own programmer stand-in (stubs/xprog_device.py).
set -e
cd "$(dirname "$0")/.."
dotnet build tests -c Release -nologo -v q
out=$PWD/tests/bin/Release/net48
source stubs/prepare.sh "$out"
export XPROG_DEVICE=$PWD/stubs/xprog_device.py
packages=$(dotnet nuget locals global-packages -l | sed 's/^[^:]*: //')
cd "$out"
LD_PRELOAD="$out/serialshim.so" mono "$packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe" Tests.dll -parallel none "$@"
