#!/bin/bash
# Stops what start.sh started: the SQL Server stand-in and the PostgreSQL cluster of the run.
#   stop.sh [data folder]   (default $DB_DATA or /tmp/fennotia-db)
data=${1:-${DB_DATA:-/tmp/fennotia-db}}
if [ -f "$data/sqlserver.pid" ]; then
  pid=$(cat "$data/sqlserver.pid")
  kill "$pid" 2>/dev/null && while kill -0 "$pid" 2>/dev/null; do sleep 0.1; done
  rm -f "$data/sqlserver.pid"
fi
if [ -f "$data/pg/PG_VERSION" ]; then
  if [ "$(id -u)" = 0 ]; then as_pg() { runuser -u postgres -- "$@"; }; else as_pg() { "$@"; }; fi
  as_pg /usr/lib/postgresql/15/bin/pg_ctl -D "$data/pg" -m fast -w stop >/dev/null 2>&1 || true
fi
echo "stopped (data kept in $data)"
