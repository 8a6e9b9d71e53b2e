#!/usr/bin/env bash
# Builds the solution, starts the database (PostgreSQL and the SQL Server stand-in) and runs the
# tests under Mono; stops what it started.
set -euo pipefail
cd "$(dirname "$0")/.."

dotnet build FennoTia.slnx -nologo -v q -clp:ErrorsOnly

export DB_DATA="$PWD/build/test-db"
rm -rf "$DB_DATA"
trap 'bash stubs/SqlServer/stop.sh >/dev/null' EXIT
bash stubs/SqlServer/start.sh

PACKAGES=$(dotnet nuget locals global-packages --list | sed 's/^[^:]*: *//')
RUNNER="$PACKAGES/xunit.runner.console/2.9.3/tools/net462/xunit.console.exe"
status=0
mono "$RUNNER" build/FennoTia.Tests/FennoTia.Tests.dll -xml build/test-results.xml || status=$?
python3 - <<'PY'
import xml.etree.ElementTree as ET
a = ET.parse("build/test-results.xml").getroot().find("assembly")
print("%s passed, %s failed, %s skipped" % (a.get("passed"), int(a.get("failed")) + int(a.get("errors")), a.get("skipped")))
PY
exit $status
