#!/usr/bin/env bash
# Installs PostgreSQL from Debian's packages where it is missing, starts it, creates the role and
# the database that src/Portfolio.Entities/App.config names, and loads the schema afresh.
set -euo pipefail
cd "$(dirname "$0")/.."
if ! ls /etc/postgresql/*/main >/dev/null 2>&1; then
  apt-get update
  DEBIAN_FRONTEND=noninteractive apt-get install -y postgresql
fi
version=$(ls /etc/postgresql | sort -n | tail -n 1)
pg_ctlcluster "$version" main status >/dev/null || pg_ctlcluster "$version" main start
as_postgres() { runuser -u postgres -- psql -v ON_ERROR_STOP=1 -qAt "$@"; }
[ -n "$(as_postgres -c "SELECT 1 FROM pg_roles WHERE rolname = 'portfolio'")" ] ||
  as_postgres -c "CREATE ROLE portfolio LOGIN PASSWORD 'portfolio'"
[ -n "$(as_postgres -c "SELECT 1 FROM pg_database WHERE datname = 'portfolio3'")" ] ||
  as_postgres -c "CREATE DATABASE portfolio3 OWNER portfolio"
PGPASSWORD=portfolio psql -h localhost -U portfolio -d portfolio3 -v ON_ERROR_STOP=1 -q \
  -f src/Portfolio.Entities/PortfolioModel.sql
