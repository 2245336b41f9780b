#!/usr/bin/env bash
# 啟動 SQL Server 的替身：PostgreSQL、README 的登入與資料庫 erp（密碼 erp）、ERP 資料表與目錄視圖，
# 再於背景啟動 TDS 替身（stubs/SqlServer），等它在 127.0.0.1:1433 接聽。
set -e
cd "$(dirname "$0")/.."
service postgresql start
su postgres -c "psql -qc \"CREATE ROLE erp LOGIN PASSWORD 'erp'\"" 2>/dev/null || true
export PGPASSWORD=erp PGOPTIONS='-c client_min_messages=warning'
if su postgres -c "createdb -O erp erp" 2>/dev/null; then
    psql -q -h localhost -U erp -d erp -f src/Managements/H001_System_Management/ProgTool/CreateSQLScript/schema.sql
fi
psql -q -h localhost -U erp -d erp -f stubs/SqlServer/catalog.sql
dotnet build -v q stubs/SqlServer
nohup dotnet stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll > /tmp/SqlServer.log 2>&1 &
for i in $(seq 100); do
    (echo > /dev/tcp/127.0.0.1/1433) 2>/dev/null && exit 0
    sleep 0.2
done
exit 1
