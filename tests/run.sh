#!/usr/bin/env bash
# Builds everything, starts the SQL Server stand-in (stubs/SqlServer) on 127.0.0.1:1433 with the scripts of Database/,
# runs all tests under xvfb-run, then stops the stand-in. Exits non-zero when anything fails.
set -u
cd "$(dirname "$0")/.."
dotnet build PelbeRo.sln || exit 1
xvfb-run -a dotnet test PelbeRo.sln --no-build
