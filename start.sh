#!/usr/bin/env bash
# Starts the site on this machine and prints its address: installs what the machine lacks, builds, starts PostgreSQL
# with db/ loaded, the stand-ins of stubs/ (SQL Server, the mail server), fastcgi-mono-server4 and nginx.
#   ./start.sh          start (the database is kept if it exists)
#   ./start.sh stop     stop everything it started
# RESET_DB=1 makes the database anew from db/; SEED=file.sql loads that file into it after db/.
set -e
cd "$(dirname "$0")"
ROOT=$PWD
RUN=$ROOT/.run
mkdir -p "$RUN/mail"

stop() {
    for f in "$RUN"/*.pid; do
        [ -f "$f" ] && { kill "$(cat "$f")" 2>/dev/null || true; rm -f "$f"; }
    done
    [ -f "$RUN/nginx.conf" ] && nginx -c "$RUN/nginx.conf" -s stop 2>/dev/null || true
    sleep 1
}
stop
[ "$1" = stop ] && exit 0

need=""
for p in mono-complete mono-fastcgi-server4 nginx-light postgresql ca-certificates-mono openssl curl; do
    dpkg -s "$p" >/dev/null 2>&1 || need="$need $p"
done
if [ -n "$need" ]; then
    apt-get update -q && DEBIAN_FRONTEND=noninteractive apt-get install -y -q $need
fi

dotnet build BusMapProject.csproj -nologo -v q
dotnet build stubs/SqlServer/SqlServer.csproj -nologo -v q -o "$RUN/sqlserver"
dotnet build stubs/Smtp/Smtp.csproj -nologo -v q -o "$RUN/smtp"

# PostgreSQL, with the database made from db/ (and SEED) when it is missing or RESET_DB is set
pg_ctlcluster 15 main start >/dev/null 2>&1 || true
psql_admin() { su postgres -c "psql -qtA $*"; }
[ -n "$(psql_admin "-c \"select 1 from pg_roles where rolname='busmap'\"")" ] ||
    psql_admin "-c \"create role busmap login password 'busmap'\""
[ -n "$RESET_DB" ] && psql_admin "-c 'drop database if exists busmap'"
if [ -z "$(psql_admin "-c \"select 1 from pg_database where datname='busmap'\"")" ]; then
    psql_admin "-c 'create database busmap owner busmap'"
    for f in db/schema.sql db/procedures.sql $SEED; do
        PGPASSWORD=busmap psql -q -h 127.0.0.1 -U busmap -d busmap -v ON_ERROR_STOP=1 -f "$f" >/dev/null
    done
fi

# stand-ins: SQL Server (TDS on 127.0.0.1:14330, web.config points at it) and the mail server (127.0.0.1:2525)
bash stubs/Smtp/cert.sh "$RUN/certs"
start() { # name, command...
    local name=$1; shift
    nohup "$@" >"$RUN/$name.log" 2>&1 &
    echo $! >"$RUN/$name.pid"
}
start sqlserver dotnet "$RUN/sqlserver/SqlServer.dll" 14330 "Host=127.0.0.1;Username=busmap;Password=busmap;Database=busmap"
start smtp dotnet "$RUN/smtp/Smtp.dll" 2525 "$RUN/mail" "$RUN/certs/cert.pem" "$RUN/certs/key.pem"

# the site: fastcgi-mono-server4 (invariant culture, working folder .run) behind nginx on 127.0.0.1:8080
(cd "$RUN" && LANG=C LC_ALL=C start fastcgi fastcgi-mono-server4 /applications=/:"$ROOT/site" /socket=tcp:127.0.0.1:9000)
cat >"$RUN/nginx.conf" <<EOF
user root;
pid $RUN/nginx.pid;
error_log $RUN/nginx.log;
events {}
http {
    include /etc/nginx/mime.types;
    access_log off;
    client_max_body_size 20m;
    server {
        listen 127.0.0.1:8080;
        root $ROOT/site;
        location /stubs/ { root $ROOT; }
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_pass 127.0.0.1:9000;
            fastcgi_read_timeout 600;
        }
    }
}
EOF
nginx -c "$RUN/nginx.conf"

URL=http://127.0.0.1:8080/BUS.GUI/PCWebPackage/Default.aspx
for i in $(seq 120); do
    curl -sf -o /dev/null "$URL" && break
    sleep 2
done
curl -sf -o /dev/null "$URL" || { echo "the site did not answer; see $RUN/*.log" >&2; exit 1; }
echo "The site is at $URL (admin: http://127.0.0.1:8080/BUS.GUI/AdminPackage/LoginUI.aspx)"
