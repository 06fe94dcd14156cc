#!/bin/sh
# Builds the page, makes its database and packages when missing, and serves it on 127.0.0.1:PORT (default 8080).
set -e
cd "$(dirname "$0")/src"
P=${1:-8080}
T=/tmp/tsbInspect-$P
dotnet build -nologo -v q
[ -f App_Data/tsbInspect.db ] || sqlite3 App_Data/tsbInspect.db < App_Data/schema.sql
[ -d node_modules ] || npm install --no-package-lock --no-audit --no-fund
mkdir -p $T
[ ! -f $T/nginx.pid ] || kill $(cat $T/nginx.pid) 2>/dev/null || true
pkill -f "socket=unix:$T/" || true
rm -f $T/fcgi.sock
nohup fastcgi-mono-server4 /applications=/:$PWD /socket=unix:$T/fcgi.sock > $T/mono.log 2>&1 &
cat > $T/nginx.conf <<CONF
user root; pid $T/nginx.pid; error_log $T/error.log; events {}
http { access_log off; charset utf-8; server { listen 127.0.0.1:$P; root $PWD;
  location ~ ^/(bin|obj|App_Data)/ { return 404; } location / {
  include /etc/nginx/fastcgi_params; fastcgi_param PATH_INFO ""; fastcgi_pass unix:$T/fcgi.sock;
  fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name; } } }
CONF
while [ ! -S $T/fcgi.sock ]; do sleep 1; done
nginx -c $T/nginx.conf
echo "Serving http://127.0.0.1:$P/"
