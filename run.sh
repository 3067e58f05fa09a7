#!/bin/bash
# JalsaVan's one command. Installs what is missing (Debian packages), builds, then
#   bash run.sh test           runs the tests and prints "N passed, N failed";
#   bash run.sh start [args]   starts the program with its own arguments, under Xvfb when
#                              there is no display.
set -eo pipefail
cd "$(dirname "$0")"
need=()
for p in mono-complete xvfb xauth libgdiplus; do
  dpkg -s "$p" >/dev/null 2>&1 || need+=("$p")
done
if ((${#need[@]})); then
  apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${need[@]}" >/dev/null
fi
export MONO_IOMAP=all
mode=${1:-test}; shift || true
case "$mode" in
  test)
    dotnet build tests/JalsaVan.Tests -c Release -nologo -v q
    runner=${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe
    out=$(mktemp)
    xvfb-run -a mono "$runner" tests/JalsaVan.Tests/bin/Release/net48/JalsaVan.Tests.dll -noappdomain 2>&1 | tee "$out" || true
    line=$(grep -o 'Total: [0-9]*, Errors: [0-9]*, Failed: [0-9]*, Skipped: [0-9]*' "$out" | tail -1)
    rm -f "$out"
    [[ -n $line ]] || { echo "0 passed, 1 failed"; exit 1; }
    read -r total errors failed skipped <<<"$(echo "$line" | tr -dc '0-9 ' | tr -s ' ')"
    echo "$((total - failed - skipped)) passed, $((failed + errors)) failed, $skipped skipped"
    ((failed + errors == 0))
    ;;
  start)
    dotnet build src -c Release -nologo -v q
    if [[ -n $DISPLAY ]]; then exec mono src/bin/Release/net48/JalsaVan.exe "$@"; fi
    exec xvfb-run -a mono src/bin/Release/net48/JalsaVan.exe "$@"
    ;;
  *) echo "usage: bash run.sh test | start [args]"; exit 2 ;;
esac
