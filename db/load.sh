#!/bin/bash
# Makes a fresh PostgreSQL database NAME from db/*.sql, and NAME_k3 from stubs/K3/*.sql (the K3 stand-in),
# which NAME reads through postgres_fdw as the schema k3 (db/05_k3_link.sql).
# Usage: bash db/load.sh NAME   (as root; starts the local PostgreSQL 15 cluster when it is down)
set -euo pipefail
db=${1:-dal}
here=$(cd "$(dirname "$0")" && pwd)
pg_lsclusters -h | grep -q online || pg_ctlcluster 15 main start
asPg() { su postgres -c "$1"; }
asPg "psql -qtAc \"select 1 from pg_roles where rolname='dal'\"" | grep -q 1 || asPg "psql -qc \"create role dal login password 'dal'\""
load() {
    asPg "dropdb --if-exists $1 && createdb -O dal $1"
    asPg "psql -qd $1 -c 'create extension postgres_fdw; grant usage on foreign data wrapper postgres_fdw to dal'"
    shift
    for f in "$@"; do
        if [ -f "$f" ]; then PGPASSWORD=dal psql -h localhost -U dal -d "$target" -v ON_ERROR_STOP=1 -q -f "$f" >/dev/null; fi
    done
}
target=${db}_k3; load "${db}_k3" "$here"/00_functions.sql "$here"/../stubs/K3/*.sql
target=$db; load "$db" "$here"/*.sql
