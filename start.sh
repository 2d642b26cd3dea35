#!/bin/bash
# Builds the site, makes the database when absent and serves the site on 127.0.0.1:$PORT (8080 by default)
# through nginx and Mono's FastCGI server (stand-in for IIS). "./start.sh test" runs the tests against it, then stops it.
set -e
cd "$(dirname "$0")"
PORT=${PORT:-8080}
FCGI_PORT=${FCGI_PORT:-9000}
dotnet build src -nologo -v q
[ -f src/App_Data/stackdb.db ] || sqlite3 src/App_Data/stackdb.db < src/App_Data/schema.sql
run=$(mktemp -d)
trap 'kill $(jobs -p) 2>/dev/null; rm -rf "$run"' EXIT
cat > "$run/nginx.conf" <<CONF
daemon off;
pid nginx.pid;
error_log stderr;
events {}
http {
    access_log off;
    client_body_temp_path tmp;
    fastcgi_temp_path tmp;
    client_max_body_size 10m;
    server {
        listen 127.0.0.1:$PORT;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME $PWD/src\$fastcgi_script_name;
            fastcgi_pass 127.0.0.1:$FCGI_PORT;
        }
    }
}
CONF
fastcgi-mono-server4 /applications=/:"$PWD/src" /socket=tcp:127.0.0.1:$FCGI_PORT &
nginx -p "$run" -c nginx.conf &
if [ "$1" = test ]; then
    for i in $(seq 120); do curl -s -o /dev/null -m 60 http://127.0.0.1:$PORT/ && break; sleep 1; done
    SITE=http://127.0.0.1:$PORT dotnet test tests
else
    wait
fi
