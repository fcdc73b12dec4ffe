#!/usr/bin/env bash
# Stand-in for SQL Server: starts MariaDB on 127.0.0.1:3407 with its data in .db/ of this
# checkout (git-ignored), and loads the module's objects (sql/*.sql) into database erp and the
# K3 stand-in (stubs/k3.sql) into erp_k3, reached by user erp (see src/App.config).
#   db.sh start   start the server; load the objects if the databases don't exist yet
#   db.sh reset   start the server; drop both databases and load the objects again
#   db.sh stop    stop the server
set -euo pipefail
ROOT="$(cd "$(dirname "$0")/.." && pwd)"
DB="$ROOT/.db"
SOCK="$DB/mysql.sock"
CLIENT=(mariadb --no-defaults --default-character-set=utf8mb4 --socket="$SOCK" -uroot)

running() { mariadb-admin --no-defaults --socket="$SOCK" -uroot ping >/dev/null 2>&1; }

start() {
  mkdir -p "$DB"
  if [ ! -d "$DB/data/mysql" ]; then
    mariadb-install-db --no-defaults --datadir="$DB/data" --user="$(id -un)" \
      --auth-root-authentication-method=normal --skip-test-db >"$DB/install.log" 2>&1
  fi
  if ! running; then
    mariadbd --no-defaults --datadir="$DB/data" --socket="$SOCK" --port=3407 --bind-address=127.0.0.1 \
      --skip-name-resolve --lower-case-table-names=1 --character-set-server=utf8mb4 \
      --collation-server=utf8mb4_general_ci --pid-file="$DB/mariadb.pid" --log-error="$DB/error.log" \
      --user="$(id -un)" >/dev/null 2>&1 &
    for _ in $(seq 1 60); do running && break; sleep 0.5; done
    running || { cat "$DB/error.log" >&2; exit 1; }
  fi
  "${CLIENT[@]}" -e "create user if not exists 'erp'@'127.0.0.1' identified by 'erp';
    grant all on erp.* to 'erp'@'127.0.0.1'; grant all on erp_k3.* to 'erp'@'127.0.0.1';"
}

load() {
  local name="$1"; shift
  if [ -z "$("${CLIENT[@]}" -N -e "show databases like '$name'")" ]; then
    "${CLIENT[@]}" -e "create database $name character set utf8mb4 collate utf8mb4_general_ci"
    cat "$@" | "${CLIENT[@]}" "$name"
  fi
}

case "${1:-start}" in
  start) start ;;
  reset) start; "${CLIENT[@]}" -e "drop database if exists erp; drop database if exists erp_k3" ;;
  stop) running && mariadb-admin --no-defaults --socket="$SOCK" -uroot shutdown; exit 0 ;;
  *) echo "usage: $0 start|reset|stop" >&2; exit 2 ;;
esac
load erp "$ROOT"/sql/*.sql
load erp_k3 "$ROOT/stubs/k3.sql"
