#!/usr/bin/env bash
# Stops what scripts/start.sh started: nginx, fastcgi-mono-server4, the billing stand-in and the
# database. Takes the same RUN_DIR and DB_DATA.
cd "$(dirname "$0")/.."
run=${RUN_DIR:-build/run}
export DB_DATA=${DB_DATA:-$run/db}
if [ -f "$run/nginx.pid" ]; then
  pid=$(cat "$run/nginx.pid")
  nginx -c "$(cd "$run" && pwd)/nginx.conf" -s quit 2>/dev/null
  while kill -0 "$pid" 2>/dev/null; do sleep 0.1; done
fi
for name in fastcgi billing; do
  if [ -f "$run/$name.pid" ]; then
    pid=$(cat "$run/$name.pid")
    kill "$pid" 2>/dev/null && while kill -0 "$pid" 2>/dev/null; do sleep 0.1; done
    rm -f "$run/$name.pid"
  fi
done
bash stubs/SqlServer/stop.sh
