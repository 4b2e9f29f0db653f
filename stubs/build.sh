#!/usr/bin/env bash
# Builds the native stand-ins: the files stubs/native/NAME.c and NAME.*.c together become
# stubs/native/lib/libNAME.so, which Mono finds for DllImport("NAME.dll") through LD_LIBRARY_PATH
# (set by test.sh and run.sh).
set -e
mkdir -p "$(dirname "$0")/native"
cd "$(dirname "$0")/native"
mkdir -p lib
for n in $(ls *.c 2>/dev/null | sed 's/\..*//' | sort -u); do
  out="lib/lib$n.so"
  srcs=$(ls "$n".c "$n".*.c 2>/dev/null || true)
  stale=""; for s in $srcs; do [ "$s" -nt "$out" ] && stale=1; done
  if [ ! -f "$out" ] || [ -n "$stale" ]; then
    gcc -shared -fPIC -O2 -o "$out" $srcs -lpthread -lm
  fi
done
