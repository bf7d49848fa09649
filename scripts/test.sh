#!/usr/bin/env bash
# Runs every test project of the solution under Mono, with the program's PostgreSQL database
# (scripts/db.sh) started for them and stopped afterwards; the tests read HR_DB_CONNECTION.
set -euo pipefail
cd "$(dirname "$0")/.."
eval "$(bash scripts/db.sh start)"
trap 'bash scripts/db.sh stop' EXIT
export HR_DB_CONNECTION
# One test project at a time: Mono 6.8 now and then crashes a test host when several run at once.
dotnet test HR.slnx -c Release -m:1
