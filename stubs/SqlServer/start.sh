# Stand-in for SQL Server: sourced by tests/run.sh and examples/run.sh after the build. Starts the stand-in on
# 127.0.0.1:1433 with Database/ and stops it when the calling script exits (removing the files in $cleanup too).
log=$(mktemp)
dotnet run --project stubs/SqlServer --no-build -- --port 1433 Database > >(tee "$log") 2>&1 &
server=$!
trap 'kill $server 2>/dev/null; wait $server; rm -f "$log" ${cleanup:-}' EXIT
until grep -q '^Ready' "$log"; do
    kill -0 $server 2>/dev/null || { echo "SQL Server stand-in did not start"; exit 1; }
    sleep 0.5
done
