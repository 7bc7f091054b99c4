#!/usr/bin/env bash
# Starts one of the programs from bin/ with Mono: outlook 2003|2007|2010, dalvemex, registrator.
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
# Mono's X input method off: the programs show boxes from worker threads, which race libX11's filter list.
export MONO_WINFORMS_XIM_STYLE=disabled
export PATH="$PWD/bin:$PATH"
what=${1:-}; shift || true
case "$what" in
  outlook)     exec bin/VELDANIAOutlookServer "$@" ;;
  dalvemex)    exec mono bin/DalveMex.exe "$@" ;;
  registrator) exec mono bin/Registrator.exe "$@" ;;
  example)     exec mono bin/PasswordDialogsExample.exe "$@" ;;
  *) echo "usage: start.sh outlook 2003|2007|2010 [store] | dalvemex [args] | registrator [args] | example [/close]" >&2; exit 2 ;;
esac
