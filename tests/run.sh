#!/bin/bash
# The README's test command: builds, makes the test database from db/, runs the xunit tests under Mono and Xvfb.
# DAL_DB names another database (default dal_test); arguments go to the xunit runner (e.g. -class DAL.Tests.SalesTests).
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build tests/DAL.Tests/DAL.Tests.csproj -c Release -nologo -v q -clp:ErrorsOnly
db=${DAL_DB:-dal_test}
bash db/load.sh "$db"
out=tests/DAL.Tests/bin/Release/net48
sed -i -E "/\"ClsCN\"/s/Database=\w+/Database=$db/; /\"ClsCNK3\"/s/Database=\w+/Database=${db}_k3/" "$out/DAL.Tests.dll.config"
export MONO_IOMAP=all
xvfb-run -a mono ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe "$out/DAL.Tests.dll" -noshadow -parallel none -xml "$out/results.xml" "$@" || rc=$?
python3 - "$out/results.xml" <<'PY'
import sys, xml.etree.ElementTree as ET
a = ET.parse(sys.argv[1]).getroot().find('assembly')
print(f"{a.get('passed')} passed, {a.get('failed')} failed, {a.get('skipped')} skipped")
PY
exit ${rc:-0}
