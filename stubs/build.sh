#!/usr/bin/env bash
# Builds the native stand-ins: each stubs/native/NAME.c becomes stubs/native/lib/libNAME.so,
# which Mono finds for DllImport("NAME.dll") through LD_LIBRARY_PATH (set by test.sh and run.sh).
set -e
cd "$(dirname "$0")/native"
mkdir -p lib
for c in *.c; do
  [ -e "$c" ] || continue
  n="${c%.c}"
  if [ ! -f "lib/lib$n.so" ] || [ "$c" -nt "lib/lib$n.so" ]; then
    gcc -shared -fPIC -O2 -o "lib/lib$n.so" "$c" -lpthread -lm
  fi
done
