#!/usr/bin/env bash
# Runs a command with what the libraries need: a private MariaDB in a folder of its own (a socket
# there, and 127.0.0.1:3307), loaded with db/schema.sql, the SQL Server stand-in in front of it on
# 127.0.0.1:1433, and, when DISPLAY is not set, a virtual display (Xvfb picks a free number).
# All are stopped by their PID when the command ends.
# Usage: bash stubs/with-services.sh COMMAND [ARGS...]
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
# wait_for LOG COMMAND...: waits up to 30 s for COMMAND to succeed; if it never does, shows LOG and fails.
wait_for() {
    local log=$1
    shift
    for _ in $(seq 60); do
        "$@" > /dev/null 2>&1 && return
        sleep 0.5
    done
    cat "$log"
    exit 1
}
port_open() { (exec 3<> "/dev/tcp/127.0.0.1/$1"); }

dotnet build -v q -nologo "$root/stubs/SqlServer" > "$run/build.log" || { cat "$run/build.log"; exit 1; }
mariadb-install-db --datadir="$run/data" --user=root > "$run/install.log" 2>&1
mariadbd --no-defaults --datadir="$run/data" --socket="$run/mariadb.sock" --port=3307 \
    --bind-address=127.0.0.1 --user=root --pid-file="$run/mariadb.pid" > "$run/mariadb.log" 2>&1 &
pids+=($!)
wait_for "$run/mariadb.log" mariadb --socket="$run/mariadb.sock" -uroot -e "SELECT 1"
mariadb --socket="$run/mariadb.sock" -uroot --default-character-set=utf8mb4 < "$root/db/schema.sql"

dotnet "$root/stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll" 1433 \
    "Server=$run/mariadb.sock;Protocol=Unix;User ID=root" > "$run/sqlserver.log" 2>&1 &
pids+=($!)
wait_for "$run/sqlserver.log" port_open 1433

if [ -z "${DISPLAY:-}" ]; then
    Xvfb -displayfd 4 -nolisten tcp -screen 0 1280x1024x24 4> "$run/display" > "$run/xvfb.log" 2>&1 &
    pids+=($!)
    wait_for "$run/xvfb.log" test -s "$run/display"
    export DISPLAY=":$(cat "$run/display")"
fi

"$@"
