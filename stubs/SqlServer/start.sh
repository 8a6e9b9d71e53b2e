#!/bin/bash
# Starts the development database: a PostgreSQL 15 cluster made for the run (Debian's postgresql),
# the role and database, the schema from database/, and the SQL Server stand-in of this folder on
# 127.0.0.1. stop.sh stops what this started.
#   start.sh [data folder]   (default $DB_DATA or /tmp/fennotia-db)
#   PG_PORT (default 5432, the next free one if taken), SQLSERVER_PORT (default 1433)
# Connection string for the code: Data Source=127.0.0.1,1433;Initial Catalog=fennotia;User ID=fennotia;Password=fennotia
set -e
here=$(cd "$(dirname "$0")" && pwd)
root=$(cd "$here/../.." && pwd)
data=$(mkdir -p "${1:-${DB_DATA:-/tmp/fennotia-db}}" && cd "${1:-${DB_DATA:-/tmp/fennotia-db}}" && pwd)
port=${SQLSERVER_PORT:-1433}
pgbin=/usr/lib/postgresql/15/bin
user=fennotia password=fennotia database=fennotia

[ -x $pgbin/pg_ctl ] && command -v psql >/dev/null || { echo "PostgreSQL 15 is missing: apt-get install -y postgresql" >&2; exit 1; }
command -v dotnet >/dev/null || { echo "dotnet SDK is missing" >&2; exit 1; }
listening() { (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null; }
if [ "$(id -u)" = 0 ]; then chown postgres "$data"; as_pg() { runuser -u postgres -- "$@"; }; else as_pg() { "$@"; }; fi

# PostgreSQL: a cluster under $data/pg, on 127.0.0.1 only; sockets in $data
if ! as_pg $pgbin/pg_ctl -D "$data/pg" status >/dev/null 2>&1; then
  [ -f "$data/pg/PG_VERSION" ] || as_pg $pgbin/initdb -D "$data/pg" -U postgres -E UTF8 --locale=C.UTF-8 \
    --auth-local=trust --auth-host=scram-sha-256 >"$data/initdb.log"
  pgport=${PG_PORT:-5432}
  while listening "$pgport"; do pgport=$((pgport + 1)); done
  as_pg $pgbin/pg_ctl -D "$data/pg" -l "$data/postgresql.log" -w \
    -o "-c listen_addresses=127.0.0.1 -c port=$pgport -c unix_socket_directories=$data" start >/dev/null
  echo "$pgport" >"$data/pg.port"
fi
pgport=$(cat "$data/pg.port")

# role and database (the SQL login of the connection string), then the schema
as_pg psql -X -q -h "$data" -p "$pgport" -U postgres -d postgres -v ON_ERROR_STOP=1 -v user=$user -v password=$password <<'SQL'
select format('create role %I login createdb password %L', :'user', :'password')
where not exists (select from pg_roles where rolname = :'user') \gexec
SQL
PGHOST=127.0.0.1 PGPORT=$pgport PGUSER=$user PGPASSWORD=$password PGDATABASE=$database sh "$root/database/load.sh"

# the stand-in
if listening "$port"; then echo "port $port is already taken" >&2; exit 1; fi
dotnet build "$here/SqlServer.csproj" -c Release -nologo -v q >"$data/build.log" || { cat "$data/build.log" >&2; exit 1; }
nohup dotnet "$here/bin/Release/net10.0/SqlServer.dll" "$port" "127.0.0.1:$pgport" >"$data/sqlserver.log" 2>&1 &
echo $! >"$data/sqlserver.pid"
for _ in $(seq 100); do listening "$port" && break; sleep 0.2; done
listening "$port" || { cat "$data/sqlserver.log" >&2; exit 1; }
echo "PostgreSQL on 127.0.0.1:$pgport, SQL Server stand-in on 127.0.0.1:$port (data in $data)"
