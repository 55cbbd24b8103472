#!/usr/bin/env bash
# Builds and runs the tests (tests/) against the site started afresh: a new database from db/ and tests/seed.sql.
# Stops the site afterwards; prints "N passed, N failed".
set -e
cd "$(dirname "$0")"
RESET_DB=1 SEED=tests/seed.sql ./start.sh
trap './start.sh stop' EXIT
set +e
dotnet test tests/SiteTests.csproj --logger "console;verbosity=normal" 2>&1 | tee .run/test.log
status=${PIPESTATUS[0]}
passed=$(grep -c '^ *Passed ' .run/test.log)
failed=$(grep -c '^ *Failed ' .run/test.log)
echo "$passed passed, $failed failed"
exit $status
