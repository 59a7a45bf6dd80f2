#!/usr/bin/env bash
# The one command that, on a clean checkout, installs what the tests need (Debian packages), starts the
# SQL Server stand-in (MariaDB), builds the solution and runs every test. Run it as root: bash test.sh
set -euo pipefail
cd "$(dirname "$0")"

need=()
command -v gcc >/dev/null 2>&1 || need+=(gcc)
command -v mariadbd >/dev/null 2>&1 || need+=(mariadb-server mariadb-client)
command -v mono >/dev/null 2>&1 || need+=(mono-complete)
command -v xvfb-run >/dev/null 2>&1 || need+=(xvfb xauth)
command -v tmux >/dev/null 2>&1 || need+=(tmux)
command -v chromium >/dev/null 2>&1 || need+=(chromium)
command -v node >/dev/null 2>&1 || need+=(nodejs npm)
command -v curl >/dev/null 2>&1 || need+=(curl)
if [ ${#need[@]} -gt 0 ]; then
  export DEBIAN_FRONTEND=noninteractive
  apt-get update -qq
  apt-get install -y -qq "${need[@]}" >/dev/null
fi

if [ -f stubs/SqlClient/start-mariadb.sh ]; then bash stubs/SqlClient/start-mariadb.sh; fi

dotnet build Solution.sln -nologo -v q
set +e
dotnet test Solution.sln --no-build -nologo 2>&1 | tee .test-output.log
rc=${PIPESTATUS[0]}
# WFX (net48 WinForms) runs its tests under Mono in a virtual X display.
bash tests/WFX.Tests/run.sh 2>&1 | tee -a .test-output.log
[ "${PIPESTATUS[0]}" -eq 0 ] || rc=1
# BookRegistry.Client end to end in headless Chromium against BookRegistry.Server.
bash tests/e2e/run.sh 2>&1 | tee -a .test-output.log
[ "${PIPESTATUS[0]}" -eq 0 ] || rc=1
passed=$( (grep -oE 'Passed: +[0-9]+' .test-output.log; grep -oE '^[0-9]+ passed' .test-output.log) | grep -oE '[0-9]+' | awk '{s+=$1} END {print s+0}')
failed=$( (grep -oE 'Failed: +[0-9]+' .test-output.log; grep -oE '^[0-9]+ passed, [0-9]+ failed' .test-output.log | grep -oE '[0-9]+ failed') | grep -oE '[0-9]+' | awk '{s+=$1} END {print s+0}')
rm -f .test-output.log
echo "${passed:-0} passed, ${failed:-0} failed"
exit $rc
