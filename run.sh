#!/bin/bash
# JalsaVan's one command. Installs what is missing (Debian packages), starts the database
# stand-in (this machine's PostgreSQL, with stubs/sql loaded anew), builds, then
#   bash run.sh test           runs the tests and prints "N passed, N failed";
#   bash run.sh start [args]   starts the program with its own arguments, under Xvfb when
#                              there is no display.
set -eo pipefail
cd "$(dirname "$0")"
need=()
for p in mono-complete xvfb xauth libgdiplus postgresql; do
  dpkg -s "$p" >/dev/null 2>&1 || need+=("$p")
done
if ((${#need[@]})); then
  apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${need[@]}" >/dev/null
fi
export MONO_IOMAP=all
# The stockist's locale: dates are read day first.
export LANG=en_IN.UTF-8
# The desktop, where custom reports are written for mail, as Windows always has one.
mkdir -p "$HOME/Desktop"

# The database stand-in: the cluster started, role and database jalsavan, the SQL loaded.
if ! pg_lsclusters -h | grep -q online; then
  pg_lsclusters -h | grep -q . || pg_createcluster "$(ls /usr/lib/postgresql | sort -n | tail -1)" main >/dev/null
  read -r version cluster _ <<<"$(pg_lsclusters -h | head -1)"
  pg_ctlcluster "$version" "$cluster" start
fi
port=$(pg_lsclusters -h | awk '$4 == "online" { print $3; exit }')
export JALSAVAN_DB=${JALSAVAN_DB:-"Host=localhost;Port=$port;Username=jalsavan;Password=jalsavan;Database=jalsavan"}
su postgres -c "psql -p $port -tAc \"SELECT 1 FROM pg_roles WHERE rolname = 'jalsavan'\"" | grep -q 1 ||
  su postgres -c "psql -p $port -q -c \"CREATE ROLE jalsavan LOGIN PASSWORD 'jalsavan'\" -c 'CREATE DATABASE jalsavan OWNER jalsavan'"
for f in vfp master zgm2223; do
  PGPASSWORD=jalsavan PGOPTIONS='--client-min-messages=warning' \
    psql -h localhost -p "$port" -U jalsavan -d jalsavan -q -v ON_ERROR_STOP=1 -f "stubs/sql/$f.sql"
done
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
    # The program's folder is its working folder (hsn.txt is read from there).
    cd src/bin/Release/net48
    if [[ -n $DISPLAY ]]; then exec mono JalsaVan.exe "$@"; fi
    exec xvfb-run -a mono JalsaVan.exe "$@"
    ;;
  *) echo "usage: bash run.sh test | start [args]"; exit 2 ;;
esac
