// Stand-in for SQL Server Compact 3.5 (System.Data.SqlServerCe), which is Windows-only:
// LINQ to SQL's SQL Server Compact mode runs through it, and it hands the work to SQLite.
using System.Collections;
using System.Data.Common;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// SQL Server Compact's ADO.NET classes are imitated over SQLite: the factory's connections
    /// create commands that rewrite their text into SQLite syntax, and each query result is wrapped
    /// in a reader that passes every call to SQLite's reader.
    /// </summary>
    public class SqlCeProviderFactory : DbProviderFactory
    {
        public static readonly SqlCeProviderFactory Instance = new SqlCeProviderFactory();
        /// <summary>
        /// Only connections are made here; other factory methods fall back to DbProviderFactory,
        /// which returns null, unlike the real factory, which also creates commands and parameters.
        /// </summary>
        public override DbConnection CreateConnection() => new SqlCeConnection();
    }

    public class SqlCeConnection : SqliteConnection
    {
        protected override DbCommand CreateDbCommand() => new SqlCeCommand { Connection = this };
    }

    public class SqlCeCommand : SqliteCommand
    {
        // SQLite writes SQL Server Compact's TOP (n) as LIMIT n, and @@IDENTITY as last_insert_rowid().
        public override string CommandText
        {
            get => base.CommandText;
            set => base.CommandText = Regex.Replace(value, @"^SELECT TOP \((\d+)\) (.*)$", "SELECT $2 LIMIT $1", RegexOptions.Singleline).Replace("CONVERT(Int,@@IDENTITY)", "last_insert_rowid()");
        }
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => new SqlCeDataReader(ExecuteReader(behavior));
    }

    public class SqlCeDataReader : DbDataReader
    {
        readonly SqliteDataReader r;
        public SqlCeDataReader(SqliteDataReader r) { this.r = r; }
        public override object this[int i] => r[i];
        public override object this[string name] => r[name];
        public override int Depth => r.Depth;
        public override int FieldCount => r.FieldCount;
        public override bool HasRows => r.HasRows;
        public override bool IsClosed => r.IsClosed;
        public override int RecordsAffected => r.RecordsAffected;
        public override void Close() => r.Close();
        public override bool GetBoolean(int i) => r.GetBoolean(i);
        public override byte GetByte(int i) => r.GetByte(i);
        public override long GetBytes(int i, long o, byte[] buffer, int bo, int n) => r.GetBytes(i, o, buffer, bo, n);
        public override char GetChar(int i) => r.GetChar(i);
        public override long GetChars(int i, long o, char[] buffer, int bo, int n) => r.GetChars(i, o, buffer, bo, n);
        public override string GetDataTypeName(int i) => r.GetDataTypeName(i);
        public override DateTime GetDateTime(int i) => r.GetDateTime(i);
        public override decimal GetDecimal(int i) => r.GetDecimal(i);
        public override double GetDouble(int i) => r.GetDouble(i);
        public override IEnumerator GetEnumerator() => r.GetEnumerator();
        public override Type GetFieldType(int i) => r.GetFieldType(i);
        public override float GetFloat(int i) => r.GetFloat(i);
        public override Guid GetGuid(int i) => r.GetGuid(i);
        public override short GetInt16(int i) => r.GetInt16(i);
        public override int GetInt32(int i) => r.GetInt32(i);
        public override long GetInt64(int i) => r.GetInt64(i);
        public override string GetName(int i) => r.GetName(i);
        public override int GetOrdinal(string name) => r.GetOrdinal(name);
        public override string GetString(int i) => r.GetString(i);
        public override object GetValue(int i) => r.GetValue(i);
        public override int GetValues(object[] values) => r.GetValues(values);
        public override bool IsDBNull(int i) => r.IsDBNull(i);
        public override bool NextResult() => r.NextResult();
        public override bool Read() => r.Read();
    }
}
