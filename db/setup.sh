#!/usr/bin/env bash
# Starts the machine's PostgreSQL cluster if it is down, creates the role and database of src/App.config
# if missing, and loads db/schema.sql. Safe to run again.
set -e
cd "$(dirname "$0")"
pg_lsclusters -h | while read -r version cluster port status rest; do
    [ "$status" = online ] || pg_ctlcluster "$version" "$cluster" start
done
as_postgres() { runuser -u postgres -- psql -v ON_ERROR_STOP=1 -qtA -c "$1"; }
[ "$(as_postgres "SELECT 1 FROM pg_roles WHERE rolname = 'claimhistory'")" = 1 ] ||
    as_postgres "CREATE ROLE claimhistory LOGIN PASSWORD 'claimhistory'"
[ "$(as_postgres "SELECT 1 FROM pg_database WHERE datname = 'claimhistory'")" = 1 ] ||
    as_postgres "CREATE DATABASE claimhistory OWNER claimhistory"
PGPASSWORD=claimhistory PGOPTIONS="-c client_min_messages=warning" psql -v ON_ERROR_STOP=1 -q -h localhost -U claimhistory -d claimhistory -f schema.sql
