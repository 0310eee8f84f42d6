#!/usr/bin/env bash
# Serves UID02212K on this machine: installs what a new machine lacks, builds, makes the database in
# src/App_Data when it is missing, and runs fastcgi-mono-server4 for src/ behind nginx, both on 127.0.0.1.
# PORT (8080 unless set) is nginx's port, FASTCGI_PORT (9000 unless set) the Mono server's. Ctrl-C stops both.
set -euo pipefail
cd "$(dirname "$0")"
root=$(pwd)
port=${PORT:-8080}
fastcgi_port=${FASTCGI_PORT:-9000}
bash install.sh mono-devel libmono-sqlite4.0-cil sqlite3 mono-fastcgi-server4 nginx-light
dotnet build src/Ixlelin.UserPanel.csproj -nologo -v q
if [ ! -f src/App_Data/UID02212K.db ]; then
  cat stubs/framework.sql src/App_Data/UID02212K.sql | sqlite3 src/App_Data/UID02212K.db
fi
mkdir -p run
sed -e "s|@PORT@|$port|g; s|@FASTCGI_PORT@|$fastcgi_port|g; s|@ROOT@|$root|g; s|@RUN@|$root/run|g" nginx.conf > run/nginx.conf
fastcgi-mono-server4 /applications=/:"$root/src" /socket=tcp:127.0.0.1:"$fastcgi_port" > run/fastcgi.log 2>&1 &
fastcgi=$!
nginx -e "$root/run/error.log" -c "$root/run/nginx.conf" -g 'daemon off;' &
web=$!
trap 'kill $fastcgi $web 2>/dev/null || true; wait' INT TERM EXIT
echo "UID02212K: http://127.0.0.1:$port/UID02212K.aspx?ZZLiveBlock=DEMO"
wait
