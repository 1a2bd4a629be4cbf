#!/usr/bin/env bash
# ./run.sh install | test | start | stop  (see README.md)
set -euo pipefail
cd "$(dirname "$0")"
ROOT=$PWD
RUN=$ROOT/.run
WEB=$ROOT/SOLVIMEX
URL=https://127.0.0.1:8443/

database() {
	mkdir -p "$RUN"
	local args=(--defaults-file="$ROOT/stubs/mariadb/my.cnf" --datadir="$RUN/mariadb" --socket="$RUN/mariadb.sock"
		--pid-file="$RUN/mariadb.pid" --log-error="$RUN/mariadb.log")
	mariadb-admin --socket="$RUN/mariadb.sock" -uroot ping >/dev/null 2>&1 && return 0
	if [ ! -d "$RUN/mariadb/mysql" ]; then
		mariadb-install-db --user=root --datadir="$RUN/mariadb" --auth-root-authentication-method=normal >"$RUN/mariadb-install.log"
	fi
	mariadbd "${args[@]}" >/dev/null 2>&1 &
	for _ in $(seq 60); do mariadb-admin --socket="$RUN/mariadb.sock" -uroot ping >/dev/null 2>&1 && break; sleep 1; done
	mariadb --socket="$RUN/mariadb.sock" -uroot -e "CREATE USER IF NOT EXISTS 'solvimex'@'%' IDENTIFIED BY 'solvimex'; GRANT ALL ON *.* TO 'solvimex'@'%';"
}

case "${1:-}" in
install)
	apt-get update
	DEBIAN_FRONTEND=noninteractive apt-get install -y mono-complete mono-fastcgi-server4 nginx-light mariadb-server openssl
	;;
test)
	database
	dotnet build BackEnd.sln
	MONO_IOMAP=all dotnet test BackEnd.sln --no-build
	;;
start)
	database
	dotnet build SOLVIMEX/SOLVIMEX.csproj
	mkdir -p "$RUN/tmp"
	[ -f "$RUN/cert.pem" ] || openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj /CN=127.0.0.1 \
		-keyout "$RUN/key.pem" -out "$RUN/cert.pem" 2>/dev/null
	sed -e "s#@RUN@#$RUN#g" -e "s#@WEB@#$WEB#g" host/nginx.conf >"$RUN/nginx.conf"
	MONO_IOMAP=all nohup fastcgi-mono-server4 /applications=/:"$WEB"/ /socket=tcp:127.0.0.1:9000 >"$RUN/fastcgi.log" 2>&1 &
	echo $! >"$RUN/fastcgi.pid"
	nginx -p "$RUN" -c "$RUN/nginx.conf"
	for _ in $(seq 90); do
		case $(curl -ks -o /dev/null -w '%{http_code}' "${URL}api/Seguranca/UsuarioLogado") in 000|502) sleep 1 ;; *) break ;; esac
	done
	echo "$URL"
	;;
stop)
	[ -f "$RUN/nginx.pid" ] && nginx -p "$RUN" -c "$RUN/nginx.conf" -s stop || true
	[ -f "$RUN/fastcgi.pid" ] && kill "$(cat "$RUN/fastcgi.pid")" 2>/dev/null || true
	rm -f "$RUN/fastcgi.pid"
	mariadb-admin --socket="$RUN/mariadb.sock" -uroot shutdown 2>/dev/null || true
	;;
*)
	echo "usage: $0 install|test|start|stop" >&2
	exit 2
	;;
esac
