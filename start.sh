#!/usr/bin/env bash
# Starts foodOrder: fastcgi-mono-server4 (the ASP.NET host) behind nginx on 127.0.0.1, until stopped.
# Usage: ./start.sh [port, default 8080] [site folder, default src]
set -e
port=${1:-8080}
site=$(cd "${2:-$(dirname "$0")/src}" && pwd)
run=$(mktemp -d)
[ -f "$site/App_Data/foodOrder.db" ] || sqlite3 "$site/App_Data/foodOrder.db" < "$site/App_Data/schema.sql"
cat > "$run/nginx.conf" <<EOF
user root;
daemon off;
pid $run/nginx.pid;
error_log $run/error.log;
events {}
http {
  include /etc/nginx/mime.types;
  access_log off;
  client_max_body_size 20m;
  client_body_temp_path $run/body;
  fastcgi_temp_path $run/fastcgi;
  proxy_temp_path $run/proxy;
  scgi_temp_path $run/scgi;
  uwsgi_temp_path $run/uwsgi;
  server {
    listen 127.0.0.1:$port;
    root $site;
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_pass 127.0.0.1:$((port + 1));
    }
  }
}
EOF
trap 'kill $(jobs -p) 2>/dev/null; rm -rf "$run"' EXIT
trap 'exit 0' INT TERM
fastcgi-mono-server4 /applications=/:"$site" /socket=tcp:127.0.0.1:$((port + 1)) &
nginx -c "$run/nginx.conf" -p "$run" &
echo "foodOrder: http://127.0.0.1:$port/"
wait -n
