#!/bin/sh
# Loads database/ into PostgreSQL with psql: creates the database if missing, then runs schema.sql
# and after it every other .sql file under database/, in path order (byte order). The files can run
# again on a loaded database. The connection comes from psql's PGHOST, PGPORT, PGUSER, PGPASSWORD;
# PGDATABASE (default fennotia) names the database; the role needs CREATEDB if it is missing.
set -e
dir=$(cd "$(dirname "$0")" && pwd)
db=${PGDATABASE:-fennotia}
export PGOPTIONS="${PGOPTIONS:--c client_min_messages=warning}"
exists=$(echo "select 1 from pg_database where datname = :'db'" | psql -X -q -t -A -v db="$db" -d postgres)
[ "$exists" = 1 ] || createdb "$db"
{ echo "$dir/schema.sql"; find "$dir" -name '*.sql' ! -path "$dir/schema.sql" | LC_ALL=C sort; } |
while read -r file; do
  psql -X -q -v ON_ERROR_STOP=1 -1 -d "$db" -f "$file"
done
