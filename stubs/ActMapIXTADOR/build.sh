#!/usr/bin/env bash
# Builds the ActMapIXTADOR.dll stand-in (x64) into the folder given (default: this script's folder).
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
out="${1:-$here}"
if ! command -v x86_64-w64-mingw32-gcc >/dev/null 2>&1; then
    apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mingw-w64 >/dev/null
fi
mkdir -p "$out"
x86_64-w64-mingw32-gcc -shared -O2 -s -Wall -Wno-unused-parameter -o "$out/ActMapIXTADOR.dll" "$here/ActMapIXTADOR.c" -lgdi32 -luser32
