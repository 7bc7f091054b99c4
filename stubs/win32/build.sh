#!/usr/bin/env bash
# Builds the win32 stand-in (win32.c: kernel32 Find*File, ole32 StgIsStorageFile) into bin/.
set -euo pipefail
cd "$(dirname "$0")"
mkdir -p ../../bin
gcc -shared -fPIC -O2 -Wall -o ../../bin/libkernel32.so win32.c
gcc -shared -fPIC -O2 -Wall -o ../../bin/libole32.so win32.c
