#!/usr/bin/env bash
# Builds the program, the drive stand-in and the pty shim, installing what is missing first.
#   ./run.sh        starts the program against the drive stand-in on /dev/ttyUSB0
#   ./run.sh test   runs the tests
set -euo pipefail
cd "$(dirname "$0")"
missing=""
for p in mono-complete xvfb xauth socat gcc fonts-wqy-microhei; do
    dpkg -s "$p" >/dev/null 2>&1 || missing="$missing $p"
done
if [ -n "$missing" ]; then
    apt-get update && DEBIAN_FRONTEND=noninteractive apt-get install -y $missing
fi
gcc -shared -fPIC -o stubs/device/libioctl_shim.so stubs/device/ioctl_shim.c -ldl
dotnet build stubs/device/device.csproj
export LD_PRELOAD="$PWD/stubs/device/libioctl_shim.so"
display=()
[ -n "${DISPLAY:-}" ] || display=(xvfb-run -a -s "-screen 0 1400x900x24")
if [ "${1:-}" = test ]; then
    exec "${display[@]}" dotnet test tests/Tests.csproj
fi
dotnet build src/IAP_Download_USART.csproj
socat pty,raw,echo=0,link=/dev/ttyUSB0 pty,raw,echo=0,link=/tmp/drive0 & socat=$!
sleep 1
mono stubs/device/bin/Debug/net48/device.exe /tmp/drive0 --image /tmp/drive0-image.bin --table /tmp/drive0-table.bin & device=$!
trap 'kill $device $socat 2>/dev/null' EXIT
"${display[@]}" mono src/bin/Debug/net48/IAP_Download_USART.exe
