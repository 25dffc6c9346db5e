#!/bin/bash
# Builds the program and its tests, then runs every test under Mono with a virtual screen.
# HOME points at a new temporary folder, so the certificates that the tests make land in empty stores.
set -e
cd "$(dirname "$0")"
dotnet build RENBERIO.Fatca.Tests.csproj -c Release -nologo -v quiet
RUNNER="$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
RESULTS="$(mktemp)"
status=0
HOME="$(mktemp -d)" MONO_IOMAP=all xvfb-run -a mono "$RUNNER" bin/Release/net48/RENBERIO.Fatca.Tests.dll -parallel none -noshadow -xml "$RESULTS" || status=$?
sed -n 's/.*<assembly [^>]*passed="\([0-9]*\)" failed="\([0-9]*\)".*/\1 passed, \2 failed/p' "$RESULTS"
exit $status
