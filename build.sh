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
# Management: the Blazor WebAssembly admin panel, the stand-in API that serves it, and the page tests (bunit).
build stubs/DalvevelApi/DalvevelApi.csproj
unittest tests/Management.Tests/Management.Tests.csproj
build 001_SystemInfrastructure/src/SystemLibrary/SystemLibrary.csproj
build 001_SystemInfrastructure/src/SystemInfrastructure/SystemInfrastructure.csproj
build examples/SystemInfrastructure/SystemInfrastructureExample.csproj
unittest tests/SystemInfrastructure.Tests/SystemInfrastructure.Tests.csproj
# SqlHelper: the library on System.Data.SqlClient; the example and tests on the stand-in in stubs/SqlClient (MariaDB).
build 002_SQLHelper/src/SQLHelper.csproj
build examples/SqlHelper/SqlHelperExample.csproj
unittest tests/SqlHelper.Tests/SqlHelper.Tests.csproj
# RallaNia: net48 dialogs, tested under Mono and Xvfb by the xunit console runner (copied beside the tests);
# MONO_IOMAP=all maps the dialog's "\\Log.txt" path. The runner's xunit xml goes to out/trx for the totals.
build 001_SystemInfrastructure/src/RallaNia/RallaNia.csproj
build examples/RallaNia/RallaNiaExample.csproj
build tests/RallaNia.Tests/RallaNia.Tests.csproj
echo "== test tests/RallaNia.Tests (mono, xvfb)"; mkdir -p out/trx
MONO_IOMAP=all xvfb-run -a mono tests/RallaNia.Tests/bin/Release/net48/xunit.console.exe tests/RallaNia.Tests/bin/Release/net48/RallaNia.Tests.dll -nologo -xml out/trx/RallaNia.Tests.xunit.xml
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
for t in glob.glob('out/trx/*.xunit.xml'):  # xunit console runner (the Mono tests)
    for m in re.finditer(r'<assembly [^>]*\bpassed="(\d+)" failed="(\d+)"', open(t, encoding='utf-8').read()):
        p += int(m.group(1)); f += int(m.group(2))
print(f'{p} passed, {f} failed')
PY
