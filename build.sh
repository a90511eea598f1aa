#!/usr/bin/env bash
# Builds the program, the stand-ins and the tests, then runs the tests under Mono and Xvfb.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build IotMonitor.slnx -c Debug -nologo -v q
runner=$(ls "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe)
export MONO_IOMAP=all MONO_THREADS_PER_CPU=50
log=$(mktemp)
# a fresh home for the run: Mono's file dialogs keep their last folder in ~/.mono and stop on one that is gone
home=$(mktemp -d)
rc=0
HOME="$home" xvfb-run -a mono "$runner" tests/bin/Debug/net48/IotMonitor.Tests.dll -parallel none "$@" | tee "$log" || rc=$?
# the closing line in the plain form: "N passed, N failed"
awk '/Total:/ { gsub(",", ""); for (i = 1; i <= NF; i++) v[$i] = $(i + 1); print v["Total:"] - v["Failed:"] - v["Errors:"] - v["Skipped:"] " passed, " v["Failed:"] + v["Errors:"] " failed" }' "$log"
rm -rf "$log" "$home"
exit $rc
