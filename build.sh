#!/usr/bin/env bash
# Builds every project and runs every test. Run from the repository root: bash build.sh
# (.ci/run installs and starts what this needs: mono, Xvfb and MariaDB.)
set -euo pipefail
cd "$(dirname "$0")"
export DOTNET_CLI_TELEMETRY_OPTOUT=1 DOTNET_NOLOGO=1 MSBUILDDISABLENODEREUSE=1
export LANG=C.UTF-8 LC_ALL=C.UTF-8
rm -rf out/trx
build() { echo "== build $1"; dotnet build "$1" -c Release -nologo -v q -nodeReuse:false; }
# dotnet test writes a .trx file for each test project; the totals are printed at the end.
unittest() { echo "== test $1"; dotnet test "$1" -c Release -nologo -v q -nodeReuse:false --logger "trx;LogFilePrefix=$(basename "$1")" --results-directory out/trx; }

# --- parts ---
build 001_SystemInfrastructure/src/SystemLibrary/SystemLibrary.csproj
build 001_SystemInfrastructure/src/Zalribex/Zalribex.csproj
build examples/Zalribex/Zalribex.Example.csproj
unittest tests/Zalribex.Tests/Zalribex.Tests.csproj

# --- totals ---
python3 - <<'PY'
import glob, re
p = f = 0
for t in glob.glob('out/trx/*.trx'):
    s = open(t, encoding='utf-8').read()
    m = re.search(r'<Counters [^>]*\bpassed="(\d+)" failed="(\d+)"', s)
    if m: p += int(m.group(1)); f += int(m.group(2))
print(f'{p} passed, {f} failed')
PY
