#!/usr/bin/env bash
# Starts the example: builds it, starts the SQL Server stand-in (stubs/SqlServer) on 127.0.0.1:1433 with Database/,
# opens the example's report window (under xvfb-run when there is no display) and stops the stand-in when it closes.
set -u
cd "$(dirname "$0")/.."
dotnet build examples/PelbeRoExample || exit 1
dotnet build stubs/SqlServer || exit 1
log=$(mktemp)
dotnet run --project stubs/SqlServer --no-build -- --port 1433 Database > "$log" 2>&1 &
server=$!
trap 'kill $server 2>/dev/null; wait $server; rm -f "$log"' EXIT
until grep -q '^Ready' "$log"; do
    kill -0 $server 2>/dev/null || { cat "$log"; echo "SQL Server stand-in did not start"; exit 1; }
    sleep 0.5
done
exe=$(dotnet msbuild examples/PelbeRoExample -getProperty:TargetPath)
if [ -n "${DISPLAY:-}" ]; then mono "$exe"; else xvfb-run -a mono "$exe"; fi
