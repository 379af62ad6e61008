#!/usr/bin/env bash
# Brings up what the program needs on this machine: PostgreSQL 15 with PostGIS (installed from
# Debian's packages when missing), the role earthwork and the database named by $1 (default
# earthwork). With --empty the database is made anew, empty.
set -euo pipefail
db=earthwork
empty=
for arg in "$@"; do
  case "$arg" in
    --empty) empty=1 ;;
    *) db=$arg ;;
  esac
done

if ! dpkg -s postgresql-15-postgis-3 >/dev/null 2>&1; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq postgresql-15 postgresql-15-postgis-3 >/dev/null
fi
pg_ctlcluster 15 main status >/dev/null 2>&1 || pg_ctlcluster 15 main start
until pg_isready -q -h 127.0.0.1 -p 5432; do sleep 1; done

psql_admin() { su postgres -c "psql -v ON_ERROR_STOP=1 -q $*"; }
psql_admin -c "\"DO \\\$\\\$ BEGIN IF NOT EXISTS (SELECT FROM pg_roles WHERE rolname = 'earthwork') THEN CREATE ROLE earthwork LOGIN PASSWORD 'earthwork'; END IF; END \\\$\\\$\""
if [ -n "$empty" ]; then
  psql_admin -c "\"DROP DATABASE IF EXISTS $db WITH (FORCE)\""
fi
if [ -z "$(su postgres -c "psql -tAc \"SELECT 1 FROM pg_database WHERE datname = '$db'\"")" ]; then
  psql_admin -c "\"CREATE DATABASE $db OWNER earthwork\""
fi
psql_admin -d "$db" -c "\"CREATE EXTENSION IF NOT EXISTS postgis\""
