#!/usr/bin/env bash
# Starts the program on http://127.0.0.1:5080 after PostgreSQL with PostGIS, the database
# earthwork and the stand-in servers are up (the GPS51 stand-in stops with it, if started here).
set -euo pipefail
cd "$(dirname "$0")/.."
bash scripts/setup.sh earthwork
source scripts/gps51.sh
trap gps51_stop EXIT
dotnet run --project src -- --urls http://127.0.0.1:5080
