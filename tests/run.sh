#!/usr/bin/env bash
# Builds everything, starts the SQL Server stand-in (stubs/SqlServer) on 127.0.0.1:1433 with the scripts of Database/,
# runs all tests under xvfb-run, then stops the stand-in. Exits non-zero when anything fails.
set -u
cd "$(dirname "$0")/.."
dotnet build PelbeRo.sln || exit 1
# The serial-port stand-in (stubs/SerialPty) for the scale and RFID tests, preloaded into the test run
shim=$(mktemp --suffix=.so)
gcc -shared -fPIC -o "$shim" stubs/SerialPty/serialpty.c -ldl || exit 1
cleanup="$shim"
. stubs/SqlServer/start.sh
LD_PRELOAD="$shim" xvfb-run -a dotnet test PelbeRo.sln --no-build
