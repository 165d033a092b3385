#!/usr/bin/env bash
# Builds every project and runs all tests under Mono (windows under Xvfb).
# Ends with the line "N passed, N failed", read from the run's TRX file; exits with dotnet test's code.
set -u
cd "$(dirname "$0")"
export MONO_IOMAP=all
rm -rf tests/TestResults
xvfb-run -a dotnet test tests/Tests.csproj --logger "trx;LogFileName=results.trx" "$@"
rc=$?
counters=$(grep -o '<Counters [^>]*>' tests/TestResults/results.trx 2>/dev/null)
passed=$(echo "$counters" | sed -n 's/.* passed="\([0-9]*\)".*/\1/p')
failed=$(echo "$counters" | sed -n 's/.* failed="\([0-9]*\)".*/\1/p')
echo "${passed:-0} passed, ${failed:-0} failed"
exit $rc
