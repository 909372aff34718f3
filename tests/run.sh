#!/bin/bash
# Builds the modem-line shim of the display stand-in, then runs the tests under Xvfb with it
# loaded, so that the serial tests reach stubs/display_chain.py through Mono's SerialPort.
set -e
cd "$(dirname "$0")/.."
mkdir -p stubs/bin
gcc -shared -fPIC -o stubs/bin/modemshim.so stubs/modemshim.c -ldl
LD_PRELOAD="$PWD/stubs/bin/modemshim.so" xvfb-run -a dotnet test tests/MosaicDesigner.Tests "$@"
