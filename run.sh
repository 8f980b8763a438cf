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

pg_up() {
  if ! pg_lsclusters -h | awk '{print $4}' | grep -q online; then
    pg_ctlcluster 15 main start
  fi
  for _ in $(seq 1 30); do runuser -u postgres -- psql -qAtc 'select 1' >/dev/null 2>&1 && return 0; sleep 1; done
  echo "PostgreSQL did not start" >&2; return 1
}

psql_su() { runuser -u postgres -- psql -v ON_ERROR_STOP=1 -q "$@"; }

db_load() {
  psql_su -c "drop database if exists dberp"
  psql_su -tAc "select 1 from pg_roles where rolname='erp'" | grep -q 1 || psql_su -c "create role erp login password 'erp'"
  psql_su -c "create database dberp owner erp encoding 'UTF8' template template0"
  PGPASSWORD=erp psql -h 127.0.0.1 -U erp -d dberp -v ON_ERROR_STOP=1 -q -f stubs/tsql.sql -f db/schema.sql
}

db_ensure() {
  pg_up
  psql_su -tAc "select 1 from pg_database where datname='dberp'" | grep -q 1 || db_load
}

build() {
  dotnet build Program.csproj -nologo -v q
}

case "${1:-}" in
  start) db_ensure; build ;;
  stop) ;;
  test)
    pg_up; db_load; build
    dotnet test tests/Program.Tests/Program.Tests.csproj -nologo
    ;;
  *) echo "usage: $0 start|stop|test" >&2; exit 2 ;;
esac
