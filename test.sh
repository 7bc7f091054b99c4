#!/usr/bin/env bash
# Builds everything, then runs the xunit tests under Mono (and Xvfb when no display is set).
# The tests run with HOME in a temporary folder of their own, so settings, logs and indexes stay there.
# Ends with a line "N passed, N failed".
set -uo pipefail
cd "$(dirname "$0")"
bash build.sh || { echo "0 passed, 1 failed"; exit 1; }
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
dll=tests/ixvoTra.Tests/bin/Debug/ixvoTra.Tests.dll
home=$(mktemp -d)
# Mono plays a sound with each message box; with no sound card its player never ends and keeps a
# core busy. A null ALSA device lets the sounds end.
printf 'pcm.!default { type null }\n' > "$home/.asoundrc"
xml="$home/results.xml"
export MONO_IOMAP=all
# Mono's X input method: with it, boxes shown from worker threads race libX11's filter list (segfaults in XFilterEvent).
export MONO_WINFORMS_XIM_STYLE=disabled
export LD_LIBRARY_PATH="$PWD/bin${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}"
cmd=(timeout 1800 env HOME="$home" XDG_CONFIG_HOME="$home/.config" XDG_DATA_HOME="$home/.local/share" TMPDIR="$home" mono "$runner" "$dll" -noappdomain -parallel none -xml "$xml" "$@")
if [ -z "${DISPLAY:-}" ]; then cmd=(xvfb-run -a "${cmd[@]}"); fi
"${cmd[@]}"
rc=$?
total=$(grep -o 'total="[0-9]*"' "$xml" 2>/dev/null | head -1 | tr -dc 0-9)
failed=$(grep -o 'failed="[0-9]*"' "$xml" 2>/dev/null | head -1 | tr -dc 0-9)
skipped=$(grep -o 'skipped="[0-9]*"' "$xml" 2>/dev/null | head -1 | tr -dc 0-9)
if [ -z "$total" ]; then echo "0 passed, 1 failed"; exit 1; fi
passed=$((total - failed - skipped))
rm -rf "$home"
echo "$passed passed, $failed failed, $skipped skipped"
[ "$rc" -eq 0 ] && [ "$failed" -eq 0 ]
