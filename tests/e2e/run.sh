#!/usr/bin/env bash
# End-to-end run of BookRegistry.Client in headless Chromium against BookRegistry.Server, as the
# README starts it (MariaDB stand-in running, solution built). Installs what it lacks (Debian's
# chromium, the playwright-core package), starts the server on E2E_PORT (default 5080), runs
# e2e.mjs (screenshots in tests/e2e/out/) and stops the server again.
#   bash tests/e2e/run.sh
set -euo pipefail
cd "$(dirname "$0")"
REPO="$(cd ../.. && pwd)"
PORT="${E2E_PORT:-5080}"

if ! command -v chromium >/dev/null 2>&1; then
  export DEBIAN_FRONTEND=noninteractive
  apt-get update -qq && apt-get install -y -qq chromium >/dev/null
fi
[ -d node_modules/playwright-core ] || npm install --no-audit --no-fund --silent

dotnet run --no-build --project "$REPO/003_BookRegistryServer" --urls "http://127.0.0.1:$PORT" >out-server.log 2>&1 &
server=$!
trap 'kill $server 2>/dev/null || true' EXIT
for _ in $(seq 1 120); do
  curl -s -o /dev/null "http://127.0.0.1:$PORT/" && break
  sleep 0.5
done

E2E_BASE_URL="http://127.0.0.1:$PORT/" node e2e.mjs
