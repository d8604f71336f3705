#!/usr/bin/env bash
# Installs what is missing, builds everything, runs the tests on Mono under Xvfb and ends with
# "N passed, N failed". Exits non-zero on a failed build or test.
set -u
cd "$(dirname "$0")"

need=()
command -v mono >/dev/null 2>&1 || need+=(mono-complete)
command -v xvfb-run >/dev/null 2>&1 || need+=(xvfb)
command -v xauth >/dev/null 2>&1 || need+=(xauth)
command -v openssl >/dev/null 2>&1 || need+=(openssl)
# Real SMTP and FTP servers for the mail and support-upload tests (the tests start them with
# Debian's /usr/bin/python3 -m aiosmtpd / -m pyftpdlib on a free port).
/usr/bin/python3 -c 'import aiosmtpd' >/dev/null 2>&1 || need+=(python3-aiosmtpd)
/usr/bin/python3 -c 'import pyftpdlib' >/dev/null 2>&1 || need+=(python3-pyftpdlib)
if [ ${#need[@]} -gt 0 ]; then
  apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${need[@]}" >/dev/null || { echo "0 passed, 1 failed"; exit 1; }
fi

dotnet build Carbon.slnx -nologo -v q || { echo "0 passed, 1 failed"; exit 1; }

runner=$(ls "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
work=$(mktemp -d)
trap 'rm -rf "$work"' EXIT
# Each run gets its own settings folder (ApplicationData on Mono follows XDG_CONFIG_HOME).
XDG_CONFIG_HOME="$work/config" MONO_IOMAP=all xvfb-run -a mono "$runner" \
  tests/Carbon.Tests/bin/Debug/net48/Carbon.Tests.dll -noshadow -parallel none -xml "$work/results.xml" "$@" \
  | tee "$work/out.txt"
rc=${PIPESTATUS[0]}

total=$(grep -o 'total="[0-9]*"' "$work/results.xml" 2>/dev/null | head -1 | grep -o '[0-9]*')
failed=$(grep -o 'failed="[0-9]*"' "$work/results.xml" 2>/dev/null | head -1 | grep -o '[0-9]*')
errors=$(grep -o 'errors="[0-9]*"' "$work/results.xml" 2>/dev/null | head -1 | grep -o '[0-9]*')
skipped=$(grep -o 'skipped="[0-9]*"' "$work/results.xml" 2>/dev/null | head -1 | grep -o '[0-9]*')
total=${total:-0}; failed=$(( ${failed:-0} + ${errors:-0} )); skipped=${skipped:-0}
# No results file means the runner itself broke down: count that as a failure.
[ -n "$(grep -o 'total=' "$work/results.xml" 2>/dev/null)" ] || { total=1; failed=1; }
echo "$((total - failed - skipped)) passed, $failed failed"
[ "$rc" -eq 0 ] && [ "$failed" -eq 0 ]
