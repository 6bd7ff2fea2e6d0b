#!/bin/sh
# Stand-in for the native SQLite.Interop library (see SQLite.Interop.c): builds it into the
# output folder and writes the Mono dllmap that sends System.Data.SQLite's imports, listed by
# monodis, to Debian's libsqlite3 or to it. Usage: SQLite.Interop.sh <output folder>
set -e
out=$(cd "$1" && pwd)
gcc -shared -fPIC -O2 -o "$out/libSQLite.Interop.so" "$(dirname "$0")/SQLite.Interop.c" -lsqlite3
monodis --implmap "$out/System.Data.SQLite.dll" | awk -v so="$out/libSQLite.Interop.so" '
BEGIN { print "<configuration><dllmap dll=\"SQLite.Interop.dll\">" }
/SQLite.Interop.dll/ {
  n = $0; sub(/\(.*/, "", n); sub(/.*::/, "", n); h = $(NF - 1); sub(/\(/, "", h)
  if (seen[h]++) next
  d = "libsqlite3.so.0"
  if (n ~ /^sqlite3_(close|finalize|reset|changes)_interop$/) { sub(/_interop/, "", n); sub(/close$/, "close_v2", n) }
  else if (n ~ /interop/) d = so
  sub(/config_.*/, "config", n)
  printf "<dllentry dll=\"%s\" name=\"%s\" target=\"%s\"/>\n", d, h, n
}
END { print "</dllmap></configuration>" }' > "$out/System.Data.SQLite.dll.config"
