#!/usr/bin/env bash
# Starts the web service: MariaDB, Mono's FastCGI server with src/ as the application, and nginx on
# http://127.0.0.1:8080 in front of it. Pids, logs and nginx's temp files go to run/.
#   ./start.sh        build if needed, start MariaDB (loading the schema into an empty database)
#                     and the service
#   ./start.sh stop   stop the service (MariaDB keeps running)
#   ./start.sh test   build, load the schema and the tests' data into a new database, start the
#                     service, run the tests and stop the service again
set -euo pipefail
cd "$(dirname "$0")"
RUN=$PWD/run

start_database() {
    if ! mysqladmin ping > /dev/null 2>&1; then
        mkdir -p /run/mysqld
        chown mysql:mysql /run/mysqld
        mysqld_safe > /dev/null 2>&1 &
        for _ in $(seq 60); do
            mysqladmin ping > /dev/null 2>&1 && break
            sleep 1
        done
    fi
    mysql -e "CREATE DATABASE IF NOT EXISTS lanneria;
        CREATE USER IF NOT EXISTS 'lanneria'@'%' IDENTIFIED BY 'lanneria';
        GRANT ALL ON lanneria.* TO 'lanneria'@'%';"
    if [ -z "$(mysql -N lanneria -e 'SHOW TABLES')" ]; then
        mysql lanneria < db/schema.sql
    fi
}

stop() {
    for name in nginx fastcgi; do
        if [ -f "$RUN/$name.pid" ]; then
            kill "$(cat "$RUN/$name.pid")" 2> /dev/null || true
            rm -f "$RUN/$name.pid"
        fi
    done
}

start() {
    dotnet build src -v quiet -nologo
    start_database
    stop
    mkdir -p "$RUN/temp"
    fastcgi-mono-server4 /applications=/:"$PWD/src" /socket=tcp:127.0.0.1:9000 > "$RUN/fastcgi.log" 2>&1 &
    echo $! > "$RUN/fastcgi.pid"
    nginx -p "$RUN" -c "$PWD/nginx.conf" -g "pid $RUN/nginx.pid;"
    # The first request starts the application, which loads the reference tables.
    for _ in $(seq 60); do
        curl -sf -o /dev/null "http://127.0.0.1:8080/Service1.asmx?WSDL" && return 0
        sleep 1
    done
    echo "The service did not answer; see $RUN/fastcgi.log and $RUN/service.log" >&2
    return 1
}

run_tests() {
    dotnet build tests -v quiet -nologo
    start_database
    mysql -e "DROP DATABASE lanneria"
    start_database
    mysql lanneria < tests/data.sql
    trap stop EXIT
    start
    dotnet test tests --no-build
}

case "${1:-start}" in
    start) start ;;
    stop) stop ;;
    test) run_tests ;;
    *) echo "usage: $0 [start|stop|test]" >&2; exit 2 ;;
esac
