#!/usr/bin/env bash
# Builds every program and library of ixvoTra into bin/ (and the tests into tests/ixvoTra.Tests/bin/).
set -euo pipefail
cd "$(dirname "$0")"
if [ -f stubs/win32/build.sh ]; then bash stubs/win32/build.sh; fi
dotnet build ixvoTra.sln -nologo -v q -clp:ErrorsOnly
