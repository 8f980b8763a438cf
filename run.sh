#!/usr/bin/env bash
# Starts and tests the program (README). Run from anywhere, as root on a Debian machine with the
# packages that .ci/run installs.
#   ./run.sh start   PostgreSQL up, database dberp loaded if missing, build, web host on 127.0.0.1:8080
#   ./run.sh stop    stop the web host
#   ./run.sh test    fresh database, build, web host, all tests, host stopped again
set -euo pipefail
cd "$(dirname "$0")"
ROOT=$(pwd)
export MONO_IOMAP=all
# GT_DB, GT_PORT and GT_FCGI let several checkouts run side by side (defaults: dberp, 8080, 9000).
export GT_DB=${GT_DB:-dberp} GT_PORT=${GT_PORT:-8080} GT_FCGI=${GT_FCGI:-9000}

pg_up() {
  if ! pg_lsclusters -h | awk '{print $4}' | grep -q online; then
    pg_ctlcluster 15 main start
  fi
  for _ in $(seq 1 30); do runuser -u postgres -- psql -qAtc 'select 1' >/dev/null 2>&1 && return 0; sleep 1; done
  echo "PostgreSQL did not start" >&2; return 1
}

psql_su() { runuser -u postgres -- psql -v ON_ERROR_STOP=1 -q "$@"; }

db_load() {
  psql_su -c "drop database if exists $GT_DB with (force)"
  psql_su -tAc "select 1 from pg_roles where rolname='erp'" | grep -q 1 || psql_su -c "create role erp login password 'erp'"
  psql_su -c "create database $GT_DB owner erp encoding 'UTF8' template template0"
  PGPASSWORD=erp psql -h 127.0.0.1 -U erp -d "$GT_DB" -v ON_ERROR_STOP=1 -q -f stubs/tsql.sql -f db/schema.sql
}

db_ensure() {
  pg_up
  psql_su -tAc "select 1 from pg_database where datname='$GT_DB'" | grep -q 1 || db_load
}

build() {
  dotnet build Program.csproj -nologo -v q
}

# The web host: fastcgi-mono-server4 with the repository root as the application, behind nginx on
# 127.0.0.1:8080. Its files (nginx.conf, logs, pids) live in .run/.
host_start() {
  host_stop
  mkdir -p .run/tmp work/temp
  cat > .run/nginx.conf <<CONF
pid $ROOT/.run/nginx.pid;
error_log $ROOT/.run/nginx-error.log;
events { worker_connections 64; }
http {
  access_log $ROOT/.run/nginx-access.log;
  client_body_temp_path $ROOT/.run/tmp/body;
  fastcgi_temp_path $ROOT/.run/tmp/fastcgi;
  proxy_temp_path $ROOT/.run/tmp/proxy;
  uwsgi_temp_path $ROOT/.run/tmp/uwsgi;
  scgi_temp_path $ROOT/.run/tmp/scgi;
  client_max_body_size 100m;
  server {
    listen 127.0.0.1:$GT_PORT;
    root $ROOT;
    # the framework's own handlers (stand-ins in stubs/)
    rewrite ^/N_MODEL/(.*)\$ /stubs/N_MODEL/\$1 last;
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_read_timeout 300;
      fastcgi_pass 127.0.0.1:$GT_FCGI;
    }
  }
}
CONF
  setsid fastcgi-mono-server4 /applications=/:"$ROOT" /socket=tcp:127.0.0.1:$GT_FCGI /printlog=false \
    > .run/fastcgi.log 2>&1 < /dev/null &
  echo $! > .run/fastcgi.pid
  nginx -c "$ROOT/.run/nginx.conf"
  for _ in $(seq 1 60); do
    curl -sf -o /dev/null http://127.0.0.1:$GT_PORT/stubs/gt.js && return 0
    sleep 1
  done
  echo "web host did not start (see .run/fastcgi.log)" >&2; return 1
}

host_stop() {
  [ -f .run/nginx.pid ] && nginx -c "$ROOT/.run/nginx.conf" -s stop 2>/dev/null || true
  [ -f .run/fastcgi.pid ] && kill "$(cat .run/fastcgi.pid)" 2>/dev/null || true
  pkill -f "fastcgi-mono-server4 /applications=/:$ROOT " 2>/dev/null || true
  rm -f .run/nginx.pid .run/fastcgi.pid
}

case "${1:-}" in
  start) db_ensure; build; host_start; echo "http://127.0.0.1:$GT_PORT/src/BJYFJZQJList.aspx?YFJSFS=1" ;;
  stop) host_stop ;;
  test)
    pg_up; db_load; build
    host_start
    trap host_stop EXIT
    dotnet test tests/Program.Tests/Program.Tests.csproj -nologo
    ;;
  *) echo "usage: $0 start|stop|test" >&2; exit 2 ;;
esac
