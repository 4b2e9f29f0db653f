#!/usr/bin/env bash
# Installs what the build and the tests need (Debian packages), builds every part in the
# solution, runs the xunit tests under Mono (with an Xvfb display of its own) and ends with
# "P passed, F failed". Exits non-zero when the build or a test fails.
set -u
cd "$(dirname "$0")"

PACKAGES="mono-complete xvfb xauth libgdiplus libsqlite3-0 libfftw3-double3 libavcodec59 libavformat59 libavutil57 libswresample4 ffmpeg gcc fonts-material-design-icons-iconfont"
missing=""
for p in $PACKAGES; do dpkg -s "$p" >/dev/null 2>&1 || missing="$missing $p"; done
if [ -n "$missing" ]; then
  echo "Installing:$missing"
  apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq --no-install-recommends $missing >/dev/null || { echo "apt-get failed"; exit 1; }
fi

if [ -f stubs/build.sh ]; then bash stubs/build.sh || { echo "stubs build failed"; exit 1; }; fi

dotnet build Backend.slnx -c Debug -nologo -v q -clp:ErrorsOnly || { echo "build failed"; echo "0 passed, 1 failed"; exit 1; }

export MONO_IOMAP=all
started_x=""
export LD_LIBRARY_PATH="$PWD/stubs/native/lib${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}"
if [ -z "${DISPLAY:-}" ]; then
  dfd=$(mktemp)
  Xvfb -displayfd 1 -screen 0 1280x1024x24 >"$dfd" 2>/dev/null &
  started_x=$!
  for i in $(seq 50); do [ -s "$dfd" ] && break; sleep 0.1; done
  export DISPLAY=":$(head -1 "$dfd")"
  rm -f "$dfd"
fi

RUNNER=~/.nuget/packages/xunit.runner.console/2.9.3/tools/net462/xunit.console.exe
out=$(mktemp)
run_tests() {
  timeout 900 mono "$RUNNER" tests/Backend.Tests/bin/Debug/Backend.Tests.dll -noappdomain -parallel none 2>&1 | tee "$out"
  return "${PIPESTATUS[0]}"
}
run_tests
if ! grep -qE "Total: [0-9]+" "$out"; then
  echo "The test runner ended without its summary (it crashed, or hung and was stopped after 15 minutes); running it once more."
  run_tests
fi
[ -n "$started_x" ] && kill "$started_x" 2>/dev/null

line=$(grep -E "Total: [0-9]+" "$out" | tail -1)
rm -f "$out"
if [ -z "$line" ]; then echo "0 passed, 1 failed"; exit 1; fi
total=$(echo "$line" | sed -E 's/.*Total: ([0-9]+).*/\1/')
errors=$(echo "$line" | sed -E 's/.*Errors: ([0-9]+).*/\1/')
failed=$(echo "$line" | sed -E 's/.*Failed: ([0-9]+).*/\1/')
skipped=$(echo "$line" | sed -E 's/.*Skipped: ([0-9]+).*/\1/')
bad=$((failed + errors))
echo "$((total - failed - skipped)) passed, $bad failed"
[ "$bad" -eq 0 ] && [ "$total" -gt 0 ]
