#!/usr/bin/env bash
# Builds everything and runs all tests (the README's test command).
set -euo pipefail
cd "$(dirname "$0")"
dotnet build tests/CalmeFen.Tests/CalmeFen.Tests.csproj -nologo -v q
xvfb-run -a timeout -k 10 600 mono --debug ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe tests/CalmeFen.Tests/bin/Debug/net48/CalmeFen.Tests.dll
