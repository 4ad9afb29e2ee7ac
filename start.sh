#!/usr/bin/env bash
# Builds the site, then serves it on http://127.0.0.1:${PORT:-8080}/ until stopped:
# fastcgi-mono-server4 runs the ASP.NET pages, nginx in front of it.
set -euo pipefail
cd "$(dirname "$0")"
PORT=${PORT:-8080}
dotnet build Parameters.csproj
conf=$(mktemp -d)
cat > "$conf/nginx.conf" <<CONF
pid $conf/nginx.pid;
error_log $conf/error.log;
daemon off;
events {}
http {
    access_log off;
    server {
        listen 127.0.0.1:$PORT;
        root $PWD;
        location / {
            index Default.aspx;
            fastcgi_pass 127.0.0.1:$((PORT + 1));
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
        }
    }
}
CONF
fastcgi-mono-server4 /applications=/:"$PWD" /socket=tcp:127.0.0.1:$((PORT + 1)) &
mono_pid=$!
nginx -c "$conf/nginx.conf" -p "$conf" -e "$conf/error.log" &
nginx_pid=$!
trap 'kill $mono_pid $nginx_pid 2>/dev/null; rm -rf "$conf"' EXIT
trap 'exit 0' INT TERM
echo "Serving http://127.0.0.1:$PORT/"
wait $nginx_pid
