#!/usr/bin/env bash
# Builds and runs the tests: PostgreSQL with PostGIS up, an empty test database (EARTHWORK_DB,
# default earthwork_test), the GPS51 stand-in up (stopped after, if started here), then dotnet test.
set -euo pipefail
cd "$(dirname "$0")/.."
db=${EARTHWORK_DB:-earthwork_test}
bash scripts/setup.sh --empty "$db"
source scripts/gps51.sh
trap gps51_stop EXIT
export ConnectionStrings__Default="Host=127.0.0.1;Port=5432;Database=$db;Username=earthwork;Password=earthwork"
log=$(mktemp)
status=0
dotnet test tests/RenneVik.Earthwork.Tests 2>&1 | tee "$log" || status=$?
# The closing line in the plain form: 'N passed, N failed'.
sed -n 's/.*Failed: *\([0-9]*\), Passed: *\([0-9]*\).*/\2 passed, \1 failed/p' "$log" | tail -n 1
exit "$status"
