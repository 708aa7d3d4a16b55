#!/usr/bin/env bash
# Builds the solution and runs every test assembly under Mono (inside Xvfb where there is no display).
set -euo pipefail
cd "$(dirname "$0")"
dotnet build EvreVex.sln -nologo -v q
runner=$(ls -d ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe)
export MONO_IOMAP=all
x=""; [ -n "${DISPLAY:-}" ] || x="xvfb-run -a"
log=$(mktemp)
status=0
for t in bin/*.Tests.dll; do
  $x mono "$runner" "$t" -parallel none -noshadow 2>&1 | tee -a "$log" || status=1
done
awk '/Total: [0-9]+, Errors: [0-9]+, Failed: [0-9]+/ { gsub(",", ""); t += $3; e += $5; f += $7; s += $9 }
     END { printf "tests: %d passed, %d failed, %d skipped\n", t - e - f - s, e + f, s }' "$log"
grep -qE "Errors: [1-9]|Failed: [1-9]" "$log" && status=1
rm -f "$log"
exit $status
