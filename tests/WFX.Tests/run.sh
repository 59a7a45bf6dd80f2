#!/usr/bin/env bash
# Runs WFX's tests (net48 WinForms) under Mono in a virtual X display with the xunit console runner, which
# the project's package reference restores. Needs: apt-get install -y mono-complete xvfb xauth
# Prints xunit's summary and a line "WFX.Tests: Passed: N, Failed: N"; exits non-zero when a test fails.
set -uo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
dll="$here/bin/Debug/net48/WFX.Tests.dll"
[ -f "$dll" ] || dotnet build "$here/WFX.Tests.csproj" -nologo -v q || exit 1
packages="$(dotnet nuget locals global-packages --list | sed 's/^global-packages: *//')"
runner="$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
# -noshadow: the tests run from the output folder, where the win32 stand-in (libuser32.so, ...) lies.
out="$(xvfb-run -a -s "-screen 0 800x600x24" mono "$runner" "$dll" -noshadow 2>&1)"
rc=$?
echo "$out"
summary="$(echo "$out" | grep -E 'Total: [0-9]+' | tail -1)"
num() { echo "$summary" | grep -oE "$1: [0-9]+" | grep -oE '[0-9]+' || echo 0; }
total=$(num Total); failed=$(num Failed); errors=$(num Errors); skipped=$(num Skipped)
[ -n "$summary" ] || { failed=1; rc=${rc:-1}; [ "$rc" -ne 0 ] || rc=1; }
echo "WFX.Tests: Passed: $((total - failed - errors - skipped)), Failed: $((failed + errors))"
exit $rc
