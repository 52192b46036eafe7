#!/bin/bash
# Builds the solution and runs the xunit tests under Mono; the last line reads "N passed, N failed".
set -o pipefail
cd "$(dirname "$0")"
dotnet build NORDENIX.slnx -nologo -v q -clp:ErrorsOnly || exit 1
export MONO_IOMAP=all
out=$(mktemp)
xvfb-run -a mono ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe \
  tests/NORDENIX.Tests/bin/Debug/net48/NORDENIX.Tests.dll -noshadow -parallel none 2>&1 | tee "$out"
status=${PIPESTATUS[0]}
total=$(grep -oE 'Total: [0-9]+' "$out" | tail -1 | grep -oE '[0-9]+')
failed=$(grep -oE 'Failed: [0-9]+' "$out" | tail -1 | grep -oE '[0-9]+')
errors=$(grep -oE 'Errors: [0-9]+' "$out" | tail -1 | grep -oE '[0-9]+')
skipped=$(grep -oE 'Skipped: [0-9]+' "$out" | tail -1 | grep -oE '[0-9]+')
failed=$(( ${failed:-0} + ${errors:-0} ))
passed=$(( ${total:-0} - failed - ${skipped:-0} ))
[ -z "$total" ] && failed=$((failed + 1))
echo "$passed passed, $failed failed"
[ "$status" -eq 0 ] && [ "$failed" -eq 0 ] && [ "$passed" -gt 0 ]
