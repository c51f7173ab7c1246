#!/usr/bin/env bash
# Starts the device stand-in on /tmp/ldsbus (the devices of stubs/devices/) and the program,
# under xvfb-run when there is no display. In the program, Settings > Port: /tmp/ldsbus.
set -euo pipefail
cd "$(dirname "$0")"
gcc -shared -fPIC -O2 -o stubs/libptymodem.so stubs/ptymodem.c -ldl
gcc -shared -fPIC -O2 -o stubs/libBSECLibrary64.so stubs/bsec.c -lm
dotnet build CalmeFen/CalmeFen.csproj -nologo -v q
python3 stubs/ldsbus_devices.py /tmp/ldsbus stubs/devices/*.json &
trap 'kill $!' EXIT
preload="$PWD/stubs/libptymodem.so"
run=(mono CalmeFen.exe)
[ -n "${DISPLAY:-}" ] || run=(xvfb-run -a "${run[@]}")
# From the program's folder: it reads bridgeadapter/ from its working folder.
cd CalmeFen/bin/Debug/net48
LD_PRELOAD="$preload" "${run[@]}"
