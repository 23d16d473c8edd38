#!/bin/bash
# The start: builds the example, makes its database from db/ on the first run, and signs a user in.
# Usage: bash example/run.sh [user password]
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build example/Example.csproj -c Release -nologo -v q -clp:ErrorsOnly >/dev/null
pg_lsclusters -h | grep -q online || pg_ctlcluster 15 main start
su postgres -c "psql -lqt" | cut -d'|' -f1 | grep -qw dal_example || bash db/load.sh dal_example
MONO_IOMAP=all mono example/bin/Release/net48/Example.exe "$@"
