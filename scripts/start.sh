#!/usr/bin/env bash
# Starts the site on 127.0.0.1: builds the solution, starts the database (stubs/SqlServer/start.sh:
# PostgreSQL with database/ loaded, and the SQL Server stand-in on 1433), the billing stand-in
# (stubs/Billing on 8090, the site's Purchase:ServiceUrl), fastcgi-mono-server4 on 127.0.0.1:9000 with
# the site root 008_FennoTia/src, and nginx in front of it; waits until Main.aspx answers and prints
# the address. scripts/stop.sh stops what this started.
#   RUN_DIR   run files, logs and pids (default build/run)
#   DB_DATA   the database's data folder (default $RUN_DIR/db; kept between runs)
#   SITE_PORT nginx's port (default 8080); SKIP_BUILD=1 leaves out the build
#   SITE_ROOT, FASTCGI_PORT another site root (default 008_FennoTia/src) and fastcgi port (default 9000);
#   SITE_ONLY=1 starts just fastcgi-mono-server4 and nginx, a second site on the running database
set -euo pipefail
cd "$(dirname "$0")/.."
root=$PWD
site=${SITE_ROOT:-$root/008_FennoTia/src}
run=$(mkdir -p "${RUN_DIR:-build/run}" && cd "${RUN_DIR:-build/run}" && pwd)
export DB_DATA=${DB_DATA:-$run/db}
port=${SITE_PORT:-8080}
fastcgi=${FASTCGI_PORT:-9000} billing=8090   # billing: the port of Purchase:ServiceUrl in web.config

for tool in mono fastcgi-mono-server4 nginx curl; do
  command -v $tool >/dev/null || { echo "$tool is missing: apt-get install -y mono-complete mono-fastcgi-server4 nginx-light curl" >&2; exit 1; }
done
listening() { (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null; }
for p in $port $fastcgi $([ "${SITE_ONLY:-}" = 1 ] || echo $billing); do
  if listening $p; then echo "port $p is already taken" >&2; exit 1; fi
done

[ "${SKIP_BUILD:-}" = 1 ] || dotnet build FennoTia.slnx -nologo -v q -clp:ErrorsOnly

if [ "${SITE_ONLY:-}" != 1 ]; then
  bash stubs/SqlServer/start.sh
  nohup mono build/Billing/Billing.exe $billing >"$run/billing.log" 2>&1 &
  echo $! >"$run/billing.pid"
fi

nohup fastcgi-mono-server4 "/applications=/:$site/" "/socket=tcp:127.0.0.1:$fastcgi" /printlog=False \
  >"$run/fastcgi.log" 2>&1 &
echo $! >"$run/fastcgi.pid"

mkdir -p "$run/nginx"
cat >"$run/nginx.conf" <<CONF
# Made by scripts/start.sh: nginx on 127.0.0.1:$port hands every request to fastcgi-mono-server4.
user root;
worker_processes 1;
pid $run/nginx.pid;
error_log $run/nginx-error.log;
events { worker_connections 64; }
http {
  access_log $run/nginx-access.log;
  client_body_temp_path $run/nginx/body;
  fastcgi_temp_path $run/nginx/fastcgi;
  proxy_temp_path $run/nginx/proxy;
  uwsgi_temp_path $run/nginx/uwsgi;
  scgi_temp_path $run/nginx/scgi;
  client_max_body_size 50m;
  server {
    listen 127.0.0.1:$port;
    root $site;
    location = / { rewrite ^ /Main.aspx last; }
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_param PATH_INFO "";
      fastcgi_pass 127.0.0.1:$fastcgi;
      fastcgi_read_timeout 600s;
    }
  }
}
CONF
nginx -c "$run/nginx.conf"

# The first request compiles the markup, which takes a while.
url=http://127.0.0.1:$port/
for _ in $(seq 180); do
  [ "$(curl -s -o /dev/null -w '%{http_code}' "${url}Main.aspx")" = 200 ] && break
  sleep 1
done
[ "$(curl -s -o /dev/null -w '%{http_code}' "${url}Main.aspx")" = 200 ] || {
  echo "the site does not answer; see $run/fastcgi.log" >&2; exit 1; }
echo "FennoTia on $url (Main.aspx; logs in $run)"
