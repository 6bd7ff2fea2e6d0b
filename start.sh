#!/bin/sh
# Builds MELROREN, creates its database if absent and serves it on http://127.0.0.1:8080 with
# nginx in front of mono-fastcgi-server4; stopping this script stops both.
set -e
cd "$(dirname "$0")"
dotnet build src -nologo -v q
src=$(pwd)/src
[ -f src/App_Data/MELROREN.db ] || sqlite3 src/App_Data/MELROREN.db < src/App_Data/schema.sql
run=$(mktemp -d)
cat > "$run/nginx.conf" <<CONF
pid $run/nginx.pid;
error_log stderr;
events {}
http {
    access_log off;
    client_max_body_size 10m;
    server {
        listen 127.0.0.1:8080;
        root $src;
        location ~* ^/(bin|obj|App_Data)(/|\$) { return 404; }
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_pass 127.0.0.1:9000;
        }
    }
}
CONF
nginx -c "$run/nginx.conf"
trap 'nginx -c "$run/nginx.conf" -s stop' EXIT
trap 'exit 0' INT TERM
fastcgi-mono-server4 /applications=/:"$src" /socket=tcp:127.0.0.1:9000
