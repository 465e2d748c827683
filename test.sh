#!/usr/bin/env bash
# Builds the portal, the stand-ins and the tests, then runs every test under Mono.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build tests/Tests.csproj -nologo -v q
out=$(mktemp)
status=0
mono ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe tests/bin/Debug/net48/Tests.dll -parallel none 2>&1 | tee "$out" || status=$?
awk '/Tests  Total:/ { gsub(",", ""); print ($3 - $7 - $5 - $9) " passed, " ($7 + $5) " failed" }' "$out"
exit $status
