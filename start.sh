#!/usr/bin/env bash
# Builds if needed and starts the program; the stand-ins read their input from standard input.
set -e
cd "$(dirname "$0")"
. ./build.sh >&2 < /dev/null
if [ ! -f out/libstandin.so ] || [ -n "$(find src stubs -newer out/libstandin.so)" ]; then
  build >&2 < /dev/null
fi
exec $mono32 out/Crossing.exe
