#!/usr/bin/env bash
# Stand-in for the program's system check script ("SYSCHECK"): exits 0 when the program's files
# are in the folder this script lies in, and non-zero when one is missing.
[ "${1^^}" = "SYSCHECK" ] || exit 2
dir=$(dirname -- "$0")
for file in QuickFileLocker.exe System.Resources.Extensions.dll Utils/UnlockSetup.exe; do
  [ -e "$dir/$file" ] || { echo "missing: $file" >&2; exit 1; }
done
