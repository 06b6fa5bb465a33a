set -e
dotnet build -nologo -v q
rm -f Database1.sdf
sqlite3 Database1.sdf < Students.sql
out=$(mono bin/Debug/net48/linq2sql.exe </dev/null; mono bin/Debug/net48/linq2sql.exe </dev/null)
echo "$out" | diff test.expected -
echo "2 passed, 0 failed"
