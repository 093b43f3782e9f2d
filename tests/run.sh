#!/usr/bin/env bash
# Builds everything and runs the xunit tests under Mono inside Xvfb; fails when a test fails.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build ResourceTools.slnx -nologo -v q
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
export XDG_DATA_HOME="$(mktemp -d)"
set +e
xvfb-run -a mono "$runner" tests/bin/Tests.dll -parallel none -noshadow > /tmp/xunit.out 2>&1
rc=$?
cat /tmp/xunit.out
set -e
total=$(grep -oE 'Total: [0-9]+' /tmp/xunit.out | tail -1 | grep -oE '[0-9]+')
failed=$(grep -oE 'Failed: [0-9]+' /tmp/xunit.out | tail -1 | grep -oE '[0-9]+')
echo "$(( ${total:-0} - ${failed:-0} )) passed, ${failed:-0} failed"
exit $rc
