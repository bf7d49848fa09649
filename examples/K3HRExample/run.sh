#!/usr/bin/env bash
# Runs the example of the desktop-client libraries under Mono: starts the database
# (scripts/db.sh), loads the example's rows, builds and runs K3HRExample (under Xvfb when
# there is no display and xvfb-run is installed).
#   bash examples/K3HRExample/run.sh [account] [name filter] [caption=value | table:caption=value,… …]
set -euo pipefail
cd "$(dirname "$0")/../.."
eval "$(bash scripts/db.sh start)"
export HR_DB_CONNECTION
runuser -u postgres -- /usr/lib/postgresql/15/bin/psql -X -q -v ON_ERROR_STOP=1 -h 127.0.0.1 \
  -p "${HR_PGPORT:-54329}" -U postgres -d "${HR_PGDATABASE:-hrms}" -f examples/K3HRExample/rows.sql
dotnet build examples/K3HRExample/K3HRExample.csproj -c Release -v q -nologo >/dev/null
# A display for the WinForms control: Xvfb (apt package xvfb) when none is set.
if [ -z "${DISPLAY:-}" ] && command -v xvfb-run >/dev/null; then
  xvfb-run -a mono examples/K3HRExample/bin/Release/K3HRExample.exe "$@"
else
  mono examples/K3HRExample/bin/Release/K3HRExample.exe "$@"
fi
