#!/usr/bin/env bash
# Builds everything (the program, its tests and the stand-ins' pty library) and runs all tests.
set -euo pipefail
cd "$(dirname "$0")"
gcc -shared -fPIC -O2 -o stubs/libptymodem.so stubs/ptymodem.c -ldl
gcc -shared -fPIC -O2 -o stubs/libBSECLibrary64.so stubs/bsec.c -lm
dotnet build tests/CalmeFen.Tests/CalmeFen.Tests.csproj -nologo -v q
LD_PRELOAD="$PWD/stubs/libptymodem.so" xvfb-run -a timeout -k 10 600 mono --debug \
  ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe tests/CalmeFen.Tests/bin/Debug/net48/CalmeFen.Tests.dll -noshadow
