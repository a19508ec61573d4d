#!/bin/bash
# Prepares the database that src/App.config names, on Debian as root: starts PostgreSQL 15 when it is
# stopped, creates the role and database eip when missing and loads the schema src/PrintTemplate.sql.
set -euo pipefail
cd "$(dirname "$0")"
pg_lsclusters -h 15 main | grep -q online || pg_ctlcluster 15 main start
sql() { su postgres -c "psql -qtAc \"$1\""; }
[ "$(sql "SELECT 1 FROM pg_roles WHERE rolname = 'eip'")" = 1 ] || sql "CREATE ROLE eip LOGIN PASSWORD 'eip'"
[ "$(sql "SELECT 1 FROM pg_database WHERE datname = 'eip'")" = 1 ] || sql "CREATE DATABASE eip OWNER eip"
PGPASSWORD=eip PGOPTIONS="-c client_min_messages=warning" psql -q -h 127.0.0.1 -U eip -d eip -f src/PrintTemplate.sql
