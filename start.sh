#!/usr/bin/env bash
# 启动 DEAdjuvant：启动本机 MariaDB，建立配置中的数据库与用户，编译（增量），然后在 Mono 下运行。
#   ./start.sh        启动程序（没有显示器时在 xvfb-run 下）
#   ./start.sh db     只准备数据库
set -e
cd "$(dirname "$0")"
SUDO=""; [ "$(id -u)" = 0 ] || SUDO="sudo"

if ! mariadb-admin ping >/dev/null 2>&1 && ! $SUDO mariadb-admin ping >/dev/null 2>&1; then
  $SUDO service mariadb start >/dev/null
fi
# DEAdjuvant.exe.config 的默认方案所用的数据库与用户
$SUDO mariadb -u root <<'SQL'
CREATE DATABASE IF NOT EXISTS deadjuvant CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS 'deadjuvant'@'localhost' IDENTIFIED BY 'deadjuvant';
CREATE USER IF NOT EXISTS 'deadjuvant'@'127.0.0.1' IDENTIFIED BY 'deadjuvant';
GRANT ALL PRIVILEGES ON deadjuvant.* TO 'deadjuvant'@'localhost';
GRANT ALL PRIVILEGES ON deadjuvant.* TO 'deadjuvant'@'127.0.0.1';
GRANT RELOAD ON *.* TO 'deadjuvant'@'localhost';
GRANT RELOAD ON *.* TO 'deadjuvant'@'127.0.0.1';
SQL
[ "$1" = db ] && exit 0

EXE=src/bin/Debug/net48/DEAdjuvant.exe
dotnet build DEAdjuvant.sln
cd "$(dirname "$EXE")"
if [ -n "$DISPLAY" ]; then exec mono DEAdjuvant.exe; else MONO_WINFORMS_XIM_STYLE=disabled exec xvfb-run -a mono DEAdjuvant.exe; fi
