#!/usr/bin/env bash
# Builds the program, its stand-ins and its tests, and runs the tests in the 32-bit Mono.
set -e
cd "$(dirname "$0")"
. ./build.sh
build
$mono32 ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe out/Tests.dll -noshadow
