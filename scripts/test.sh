#!/usr/bin/env bash
# 编译并运行测试：先备好本机数据库和图形显示。参数原样交给 dotnet test。
set -euo pipefail
cd "$(dirname "$0")/.."
bash scripts/db.sh
source scripts/display.sh
dotnet test tests/Pas_Stat.Tests/Pas_Stat.Tests.csproj -nologo "$@"
