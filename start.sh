#!/usr/bin/env bash
# Builds the applets, then serves src/ with fastcgi-mono-server4 behind nginx on 127.0.0.1:$PORT (8080 by default)
# until it is stopped (Ctrl+C or SIGTERM). SKIP_BUILD=1 skips the build; WELRIRIX_DATA_DIR puts the database
# elsewhere than src/App_Data; RUN_DIR holds nginx's configuration, temp files and the logs.
set -eu
cd "$(dirname "$0")"
ROOT=$(pwd)
PORT=${PORT:-8080}
FCGI_PORT=${FCGI_PORT:-$((PORT + 1000))}
RUN_DIR=${RUN_DIR:-$ROOT/.run}
if [ "${SKIP_BUILD:-0}" != 1 ]; then
	dotnet build "$ROOT/src/Welririx.Billing.csproj" -nologo -v q
fi
mkdir -p "$RUN_DIR/tmp"
cat > "$RUN_DIR/nginx.conf" <<CONF
worker_processes 1;
daemon off;
pid $RUN_DIR/nginx.pid;
error_log $RUN_DIR/nginx-error.log;
events { worker_connections 64; }
http {
	access_log off;
	client_body_buffer_size 1m;
	client_body_temp_path $RUN_DIR/tmp/body;
	fastcgi_temp_path $RUN_DIR/tmp/fastcgi;
	proxy_temp_path $RUN_DIR/tmp/proxy;
	uwsgi_temp_path $RUN_DIR/tmp/uwsgi;
	scgi_temp_path $RUN_DIR/tmp/scgi;
	server {
		listen 127.0.0.1:$PORT;
		root $ROOT/src;
		location / {
			include /etc/nginx/fastcgi_params;
			fastcgi_param PATH_INFO "";
			fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
			fastcgi_pass 127.0.0.1:$FCGI_PORT;
		}
	}
}
CONF
fastcgi-mono-server4 /applications=/:"$ROOT/src/" /socket=tcp:127.0.0.1:$FCGI_PORT > "$RUN_DIR/fastcgi.log" 2>&1 &
FCGI_PID=$!
nginx -c "$RUN_DIR/nginx.conf" -p "$RUN_DIR" &
NGINX_PID=$!
trap 'kill $FCGI_PID $NGINX_PID 2>/dev/null; wait 2>/dev/null; exit 0' INT TERM
BASE="http://127.0.0.1:$PORT/Applet.ashx"
echo "Serving src/ at http://127.0.0.1:$PORT/ (fastcgi pid $FCGI_PID, nginx pid $NGINX_PID)"
echo "Add Deposit Charge:           $BASE?user=2&applet=Welririx.Billing.AddDepositChargeApplet&key=2"
echo "Deposit Charge Info Viewer:   $BASE?user=2&applet=Welririx.Billing.DepositChargeInfoViewerApplet&key=2&keys=2,3,4"
wait
