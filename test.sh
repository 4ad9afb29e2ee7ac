#!/usr/bin/env bash
# Builds, starts the site on a loopback test port, runs the tests against it, stops the site and
# exits with the tests' status.
set -u
cd "$(dirname "$0")"
export PORT=${TEST_PORT:-8190}
log=$(mktemp)
./start.sh > "$log" 2>&1 &
site=$!
trap 'kill $site 2>/dev/null; wait $site 2>/dev/null; rm -f "$log"' EXIT
# The first request compiles the markup and takes seconds.
for i in $(seq 1 180); do
    curl -sf -o /dev/null "http://127.0.0.1:$PORT/Default.aspx" && break
    if ! kill -0 $site 2>/dev/null || [ "$i" = 180 ]; then
        cat "$log"
        echo "The site did not start." >&2
        exit 1
    fi
    sleep 1
done
SITE_URL="http://127.0.0.1:$PORT/" dotnet test tests
