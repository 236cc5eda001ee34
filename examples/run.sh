#!/usr/bin/env bash
# Starts the example: builds it, starts the SQL Server stand-in (stubs/SqlServer) on 127.0.0.1:1433 with Database/,
# opens the example's report window (under xvfb-run when there is no display) and stops the stand-in when it closes.
set -u
cd "$(dirname "$0")/.."
dotnet build examples/PelbeRoExample || exit 1
dotnet build stubs/SqlServer || exit 1
. stubs/SqlServer/start.sh
exe=$(dotnet msbuild examples/PelbeRoExample -getProperty:TargetPath)
if [ -n "${DISPLAY:-}" ]; then mono "$exe"; else xvfb-run -a mono "$exe"; fi
