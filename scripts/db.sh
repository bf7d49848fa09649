#!/usr/bin/env bash
# Starts (or stops) the program's PostgreSQL database on this machine: Debian's PostgreSQL 15,
# run as user postgres, data in a temporary folder, listening on 127.0.0.1 only. It creates the
# database, applies every db/schema/*.sql in name order, and prints the connection setting:
#   eval "$(bash scripts/db.sh start)"   # exports HR_DB_CONNECTION (an OLE DB-style string)
#   bash scripts/db.sh stop
# Settings (environment): HR_PGPORT (default 54329), HR_PGDATA (default /tmp/hr-pgdata),
# HR_PGDATABASE (default hrms).
set -euo pipefail
cd "$(dirname "$0")/.."
PGBIN=/usr/lib/postgresql/15/bin
PORT="${HR_PGPORT:-54329}"
DATA="${HR_PGDATA:-/tmp/hr-pgdata}"
DB="${HR_PGDATABASE:-hrms}"
as_pg() { if [ "$(id -un)" = postgres ]; then "$@"; else runuser -u postgres -- "$@"; fi; }
psql_db() { as_pg "$PGBIN/psql" -X -q -v ON_ERROR_STOP=1 -h 127.0.0.1 -p "$PORT" -U postgres "$@"; }

case "${1:-start}" in
start)
  if [ ! -s "$DATA/PG_VERSION" ]; then
    mkdir -p "$DATA" && chown postgres:postgres "$DATA" && chmod 700 "$DATA"
    as_pg "$PGBIN/initdb" -D "$DATA" -U postgres --auth=trust -E UTF8 --locale=C.UTF-8 >/dev/null
  fi
  if ! as_pg "$PGBIN/pg_ctl" -D "$DATA" status >/dev/null 2>&1; then
    as_pg "$PGBIN/pg_ctl" -D "$DATA" -w -l "$DATA/server.log" \
      -o "-c listen_addresses=127.0.0.1 -p $PORT -k $DATA" start >/dev/null
  fi
  # A fresh database each start, so the schema files are the whole truth.
  psql_db -d postgres -c "drop database if exists $DB" -c "create database $DB" >/dev/null
  for f in db/schema/*.sql; do psql_db -d "$DB" -f "$f" >/dev/null; done
  # PostgreSQL folds unquoted names to lower case; the replacement for OLE DB gives result columns
  # back in the case the schema files write them (e.g. "UnitID"), from this list.
  grep -ohE '\b[A-Za-z_][A-Za-z0-9_]*\b' db/schema/*.sql | grep '[A-Z]' | sort -u |
    awk '{ printf "insert into sys_identifier_case values (lower(%c%s%c), %c%s%c) on conflict do nothing;\n", 39, $0, 39, 39, $0, 39 }' |
    psql_db -d "$DB" >/dev/null
  echo "export HR_DB_CONNECTION='Provider=SQLOLEDB;Data Source=127.0.0.1,$PORT;Initial Catalog=$DB;User ID=postgres;Password='"
  ;;
stop)
  if [ -s "$DATA/PG_VERSION" ]; then as_pg "$PGBIN/pg_ctl" -D "$DATA" -w -m fast stop >/dev/null || true; fi
  ;;
*) echo "usage: $0 start|stop" >&2; exit 2 ;;
esac
