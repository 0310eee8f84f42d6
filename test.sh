#!/usr/bin/env bash
# Installs what a new machine lacks (Mono with its System.Web, Mono.Data.Sqlite), builds the screen,
# its stand-ins and tests, and runs the tests under Mono.
set -euo pipefail
cd "$(dirname "$0")"
bash install.sh mono-devel libmono-sqlite4.0-cil
dotnet build tests/Tests.csproj -nologo -v q
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: *//')
log=$(mktemp)
status=0
mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" tests/bin/Debug/net48/Tests.dll -noshadow 2>/dev/null | tee "$log" || status=$?
summary=$(grep -Eo 'Total: [0-9]+, Errors: [0-9]+, Failed: [0-9]+, Skipped: [0-9]+' "$log" | tail -n 1 || true)
rm -f "$log"
if [ -n "$summary" ]; then
  read -r total errors failed skipped <<<"$(echo "$summary" | grep -Eo '[0-9]+' | tr '\n' ' ')"
  echo "$((total - errors - failed - skipped)) passed, $((errors + failed)) failed, $skipped skipped"
fi
exit $status
