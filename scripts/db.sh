#!/usr/bin/env bash
# 本机数据库（代替 Oracle 服务器）：PostgreSQL 没在运行时启动它（数据目录不存在时先建），
# 库不存在时建库，再载入 stubs/oracle_builtins.sql 与 db/ 下的 SQL（可重复载入）。
# 端口和库名取自 src/App.config 的连接串；数据目录为 $PAS_STAT_PGDATA，默认 /var/tmp/pas_stat_pg。
set -euo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
conn=$(grep -o 'Host=[^"]*' "$root/src/App.config")
port=$(echo "$conn" | sed -n 's/.*Port=\([0-9]*\).*/\1/p')
db=$(echo "$conn" | sed -n 's/.*Database=\([A-Za-z0-9_]*\).*/\1/p')
pgdata=${PAS_STAT_PGDATA:-/var/tmp/pas_stat_pg}
bin=$(ls -d /usr/lib/postgresql/*/bin | sort -V | tail -n 1)

# initdb 与 postgres 不肯以 root 运行：root 时换成 postgres 用户
as_owner() {
  if [ "$(id -u)" = 0 ]; then runuser -u postgres -- "$@"; else "$@"; fi
}

if ! pg_isready -q -h 127.0.0.1 -p "$port"; then
  if [ ! -s "$pgdata/PG_VERSION" ]; then
    mkdir -p "$pgdata"
    if [ "$(id -u)" = 0 ]; then chown postgres "$pgdata"; fi
    as_owner "$bin/initdb" -D "$pgdata" -U postgres --auth=trust -E UTF8 --locale=C.UTF-8 >/dev/null
  fi
  as_owner "$bin/pg_ctl" -D "$pgdata" -l "$pgdata/server.log" -w \
    -o "-p $port -k /tmp -c listen_addresses=127.0.0.1" start >/dev/null
fi

psql_do() { PGOPTIONS="-c client_min_messages=warning" psql -X -q -v ON_ERROR_STOP=1 -h 127.0.0.1 -p "$port" -U postgres "$@"; }
if [ -z "$(psql_do -d postgres -tAc "select 1 from pg_database where datname = '$db'")" ]; then
  psql_do -d postgres -c "create database $db"
fi
for f in stubs/oracle_builtins.sql db/schema.sql db/procedures.sql; do
  psql_do -d "$db" -f "$root/$f"
done
