#!/usr/bin/env bash
# Runs a command with the database the libraries need: a private MariaDB in a folder of its own
# (a socket there, and 127.0.0.1:3307), loaded with db/schema.sql, and the SQL Server stand-in in
# front of it on 127.0.0.1:1433. Both are stopped by their PID when the command ends.
# Usage: bash stubs/with-db.sh COMMAND [ARGS...]
set -euo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
run=$(mktemp -d)
pids=()
stop() {
    kill "${pids[@]}" 2> /dev/null || true
    wait "${pids[@]}" 2> /dev/null || true
    rm -rf "$run"
}
trap stop EXIT

dotnet build -v q -nologo "$root/stubs/SqlServer" > "$run/build.log" || { cat "$run/build.log"; exit 1; }
mariadb-install-db --datadir="$run/data" --user=root > "$run/install.log" 2>&1
mariadbd --no-defaults --datadir="$run/data" --socket="$run/mariadb.sock" --port=3307 \
    --bind-address=127.0.0.1 --user=root --pid-file="$run/mariadb.pid" > "$run/mariadb.log" 2>&1 &
pids+=($!)
for _ in $(seq 60); do
    mariadb --socket="$run/mariadb.sock" -uroot -e "SELECT 1" > /dev/null 2>&1 && break
    sleep 0.5
done
mariadb --socket="$run/mariadb.sock" -uroot < "$root/db/schema.sql"

dotnet "$root/stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll" 1433 \
    "Server=$run/mariadb.sock;Protocol=Unix;User ID=root" > "$run/sqlserver.log" 2>&1 &
pids+=($!)
for _ in $(seq 60); do
    (exec 3<> /dev/tcp/127.0.0.1/1433) 2> /dev/null && break
    sleep 0.5
done

"$@"
