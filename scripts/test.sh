#!/usr/bin/env bash
# Builds the solution, starts the site with a fresh database (scripts/start.sh: PostgreSQL, the SQL
# Server stand-in, the billing stand-in, fastcgi-mono-server4 and nginx) and runs the tests under
# Mono; stops what it started. The tests find the site at $FENNOTIA_SITE.
set -euo pipefail
cd "$(dirname "$0")/.."

dotnet build FennoTia.slnx -nologo -v q -clp:ErrorsOnly

export RUN_DIR="$PWD/build/test-run"
export DB_DATA="$PWD/build/test-db"
rm -rf "$DB_DATA"
trap 'bash scripts/stop.sh >/dev/null' EXIT
SKIP_BUILD=1 bash scripts/start.sh
export FENNOTIA_SITE=http://127.0.0.1:${SITE_PORT:-8080}/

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
