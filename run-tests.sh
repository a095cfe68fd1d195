#!/bin/bash
# Builds everything and runs the tests; ends with a line "P passed, F failed".
set -o pipefail
cd "$(dirname "$0")"
dotnet build Cymevio.slnx -c Release -nologo -v q || exit 1
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
export DISPLAY=${DISPLAY:-:99} MONO_IOMAP=all
log=$(mktemp)
mono "$packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe" \
    tests/Cymevio.Tests/bin/Release/net48/Cymevio.Tests.dll -noshadow "$@" 2>&1 | tee "$log"
rc=$?
line=$(grep -o 'Total: [0-9]*, Errors: [0-9]*, Failed: [0-9]*, Skipped: [0-9]*' "$log" | tail -1)
read -r total errors failed skipped <<< "$(echo "$line" | tr -dc '0-9 ')"
if [ -z "$total" ]; then echo "0 passed, 1 failed"; exit 1; fi
echo "$((total - errors - failed - skipped)) passed, $((failed + errors)) failed"
exit $rc
