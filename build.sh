#!/usr/bin/env bash
# Builds every program and library of ixvoTra into bin/ (and the tests into tests/ixvoTra.Tests/bin/).
set -euo pipefail
cd "$(dirname "$0")"
bash stubs/win32/build.sh
mkdir -p bin
[ bin/VELDANIAOutlookServer -nt stubs/VELDANIAOutlookServer/launcher.c ] || gcc -O2 -Wall -o bin/VELDANIAOutlookServer stubs/VELDANIAOutlookServer/launcher.c
dotnet build ixvoTra.sln -nologo -v q -clp:ErrorsOnly
