#!/usr/bin/env bash
# Builds the solution, starts the site with a fresh database (scripts/start.sh: PostgreSQL, the SQL
# Server stand-in, the billing stand-in, fastcgi-mono-server4 and nginx), a second site with sign-in
# on, and runs the tests under Mono; stops what it started. The tests find the sites at $FENNOTIA_SITE
# and $FENNOTIA_SIGNIN_SITE.
set -euo pipefail
cd "$(dirname "$0")/.."

dotnet build FennoTia.slnx -nologo -v q -clp:ErrorsOnly

export RUN_DIR="$PWD/build/test-run"
export DB_DATA="$PWD/build/test-db"
rm -rf "$DB_DATA"
signin=$PWD/build/test-signin
trap 'RUN_DIR=$signin bash scripts/stop.sh >/dev/null; bash scripts/stop.sh >/dev/null' EXIT
SKIP_BUILD=1 bash scripts/start.sh
export FENNOTIA_SITE=http://127.0.0.1:${SITE_PORT:-8080}/

# The sign-in tests' site (FENNOTIA_SIGNIN_SITE): a copy of the site root whose web.config has
# Application:Authenticate on and names the database fennotia_signin, where the settings require
# authentication (the privilege checks).
rm -rf "$signin" && mkdir -p "$signin" && cp -r 008_FennoTia/src "$signin/site"
sed -i -e '/"Application:Authenticate"/s/"false"/"true"/' -e 's/Catalog=fennotia;/Catalog=fennotia_signin;/' "$signin/site/web.config"
PGHOST=127.0.0.1 PGPORT=$(cat "$DB_DATA/pg.port") PGUSER=fennotia PGPASSWORD=fennotia PGDATABASE=fennotia_signin \
  sh -c 'sh database/load.sh && psql -X -q -c "update settings set interface_requires_authentication = true"'
RUN_DIR=$signin SITE_ROOT=$signin/site SITE_PORT=8081 FASTCGI_PORT=9001 SITE_ONLY=1 SKIP_BUILD=1 bash scripts/start.sh
export FENNOTIA_SIGNIN_SITE=http://127.0.0.1:8081/

PACKAGES=$(dotnet nuget locals global-packages --list | sed 's/^[^:]*: *//')
RUNNER="$PACKAGES/xunit.runner.console/2.9.3/tools/net462/xunit.console.exe"
status=0
mono "$RUNNER" build/FennoTia.Tests/FennoTia.Tests.dll -noclass FennoTia.Tests.SupportTests -xml build/test-results.xml || status=$?
# The support programs' tests run on their own, on the service's settings (Support.config: the site's
# tests turn a process's configuration over to System.Web's) and a display (Xvfb: WinForms).
xvfb-run -a mono "$RUNNER" build/FennoTia.Tests/FennoTia.Tests.dll build/FennoTia.Tests/Support.config -class FennoTia.Tests.SupportTests -xml build/test-results-support.xml || status=$?
python3 - <<'PY'
import xml.etree.ElementTree as ET
a = [ET.parse(f).getroot().find("assembly") for f in ("build/test-results.xml", "build/test-results-support.xml")]
n = lambda k: sum(int(x.get(k)) for x in a)
print("%s passed, %s failed, %s skipped" % (n("passed"), n("failed") + n("errors"), n("skipped")))
PY
exit $status
