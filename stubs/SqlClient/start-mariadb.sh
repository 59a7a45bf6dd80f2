#!/usr/bin/env bash
# Stand-in host for SQL Server: starts MariaDB (Debian's mariadb-server, installed beforehand by
# `apt-get install -y mariadb-server`; this script installs nothing) without systemd, then loads
# each program's schema. The System.Data.SqlClient stand-in beside this file talks to it.
#
#   bash stubs/SqlClient/start-mariadb.sh [DATADIR]
#
# - data folder: DATADIR, else $MARIADB_DATADIR, else <repo>/.tmp/mariadb (gitignored); the log is
#   DATADIR.log beside it; the server runs as the OS user mysql (as root where mysql can't reach it);
# - socket: /run/mysqld/mysqld.sock (the stand-in's and Debian's client default); TCP: 127.0.0.1:3306;
#   character set utf8mb4, collation utf8mb4_unicode_ci;
# - Integrated Security: root@localhost is identified via unix_socket, so the OS user root logs in
#   over the socket without a password (run this script, the programs and the tests as root);
# - schemas: every */db/*.sql of the repo (003_BookRegistryServer/db, 029_MyFlat/db, ...), folder by
#   folder, files in name order, run as root over the socket. Each file makes its own database and
#   logins (CREATE DATABASE/USER IF NOT EXISTS, CREATE OR REPLACE PROCEDURE ...), so it can run again;
# - idempotent: when the server already answers, it only reloads the schemas.
set -euo pipefail
REPO="$(cd "$(dirname "$0")/../.." && pwd)"
DATADIR="${1:-${MARIADB_DATADIR:-$REPO/.tmp/mariadb}}"
SOCK=/run/mysqld/mysqld.sock

ping_db() { mariadb-admin --socket="$SOCK" --connect-timeout=2 ping >/dev/null 2>&1; }

if ! ping_db; then
	mkdir -p "$DATADIR" /run/mysqld
	chown mysql "$DATADIR" /run/mysqld
	# the server runs as mysql, or as root where mysql can't reach the data folder (e.g. under /root)
	RUNAS=mysql
	runuser -u mysql -- test -w "$DATADIR" || RUNAS=root
	if [ ! -d "$DATADIR/mysql" ]; then
		mariadb-install-db --user="$RUNAS" --datadir="$DATADIR" --auth-root-authentication-method=socket \
			>"$DATADIR.log" 2>&1 || { cat "$DATADIR.log"; exit 1; }
	fi
	mariadbd --no-defaults --user="$RUNAS" --datadir="$DATADIR" --socket="$SOCK" \
		--pid-file="$DATADIR/mariadbd.pid" --port=3306 --bind-address=127.0.0.1 \
		--character-set-server=utf8mb4 --collation-server=utf8mb4_unicode_ci >>"$DATADIR.log" 2>&1 &
	for _ in $(seq 1 60); do ping_db && break; sleep 0.5; done
	ping_db || { echo "MariaDB did not start; log: $DATADIR.log" >&2; tail -20 "$DATADIR.log" >&2; exit 1; }
fi

SQL=(mariadb --socket="$SOCK" -u root --default-character-set=utf8mb4)
"${SQL[@]}" -e "ALTER USER root@localhost IDENTIFIED VIA unix_socket;"
# anonymous accounts would shadow the programs' password logins from localhost
"${SQL[@]}" -N -e "SELECT CONCAT('DROP USER \'\'@\'', Host, '\';') FROM mysql.user WHERE User='' AND is_role='N'" | "${SQL[@]}"

for dir in "$REPO"/*/db; do
	for f in "$dir"/*.sql; do
		[ -f "$f" ] || continue
		echo "schema: ${f#"$REPO"/}"
		"${SQL[@]}" <"$f"
	done
done
echo "MariaDB ready on $SOCK and 127.0.0.1:3306"
