#!/usr/bin/env bash
# 启动：备好本机数据库（PostgreSQL 代替 Oracle）和图形显示，编译并运行程序。
set -euo pipefail
cd "$(dirname "$0")"
bash scripts/db.sh
source scripts/display.sh
dotnet build src/Pas_Stat.csproj -c Release -nologo -v quiet
exec mono src/bin/Release/net48/Pas_Stat.exe
