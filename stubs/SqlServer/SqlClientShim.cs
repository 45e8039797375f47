// Stand-in for System.Data.SqlClient: thin wrappers over Npgsql.
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Globalization;
using Npgsql;
using NpgsqlTypes;
using SqlServerStandIn;

namespace System.Data.SqlClient
{
    /// <summary>
    /// Unlike SqlClient's SqlConnection, this class derives from no DbConnection and implements no
    /// IDbConnection, so it cannot be passed where those types are expected; it only wraps an
    /// NpgsqlConnection.
    /// </summary>
    public sealed class SqlConnection : IDisposable, IAsyncDisposable
    {
        internal readonly NpgsqlConnection Inner;
        public SqlConnection() : this("") { }
        public SqlConnection(string connectionString) => Inner = new NpgsqlConnection(connectionString);
        public string ConnectionString { get => Inner.ConnectionString; set => Inner.ConnectionString = value; }
        public ConnectionState State => Inner.State;
        public string Database => Inner.Database;
        public void Open() => Inner.Open();
        public Task OpenAsync(CancellationToken ct = default) => Inner.OpenAsync(ct);
        public void Close() => Inner.Close();
        public SqlCommand CreateCommand() => new("", this);
        public void Dispose() => Inner.Dispose();
        public ValueTask DisposeAsync() => Inner.DisposeAsync();
    }

    public class SqlException : DbException
    {
        public SqlException(string message, Exception inner) : base(message, inner) { }
        // SQL Server's error number where the code tests it: 2627 for a unique key violation.
        public int Number => (InnerException as PostgresException)?.SqlState == PostgresErrorCodes.UniqueViolation ? 2627 : 0;
    }

    public sealed class SqlCommand : IDisposable, IAsyncDisposable
    {
        public SqlCommand() { }
        public SqlCommand(string cmdText) => CommandText = cmdText;
        public SqlCommand(string cmdText, SqlConnection connection) { CommandText = cmdText; Connection = connection; }
        public string CommandText { get; set; } = "";
        public SqlConnection Connection { get; set; }
        public CommandType CommandType { get; set; } = CommandType.Text;
        public int CommandTimeout { get; set; } = 30;
        public SqlParameterCollection Parameters { get; } = new();

        /// <summary>
        /// When any parameter is not Input this returns -1, where SqlClient returns the number of
        /// rows the statement affected; output values are read from the single row the call yields.
        /// </summary>
        public int ExecuteNonQuery() => Run(() => { using var c = Build(); return HasOutput ? ReadOutput(c.ExecuteReader()) : c.ExecuteNonQuery(); });
        public Task<int> ExecuteNonQueryAsync(CancellationToken ct = default) => RunAsync(async () =>
        { await using var c = Build(); return HasOutput ? ReadOutput(await c.ExecuteReaderAsync(ct)) : await c.ExecuteNonQueryAsync(ct); });
        /// <summary>
        /// ExecuteScalar and both ExecuteReader forms never fill output or return-value parameters
        /// here, while SqlClient fills them when the command ends or its reader is closed.
        /// </summary>
        public object ExecuteScalar() => Run(() => { using var c = Build(); return c.ExecuteScalar(); });
        public Task<object> ExecuteScalarAsync(CancellationToken ct = default) => RunAsync(async () => { await using var c = Build(); return await c.ExecuteScalarAsync(ct); });
        public SqlDataReader ExecuteReader() => ExecuteReader(CommandBehavior.Default);
        public SqlDataReader ExecuteReader(CommandBehavior behavior) => Run(() => { var c = Build(); return new SqlDataReader(c.ExecuteReader(behavior), c); });
        public Task<SqlDataReader> ExecuteReaderAsync(CancellationToken ct = default) => ExecuteReaderAsync(CommandBehavior.Default, ct);
        public Task<SqlDataReader> ExecuteReaderAsync(CommandBehavior behavior, CancellationToken ct = default) => RunAsync(async () =>
        { var c = Build(); return new SqlDataReader(await c.ExecuteReaderAsync(behavior, ct), c); });
        public void Prepare() { }
        /// <summary>
        /// Dispose does nothing here, unlike SqlClient; each Npgsql command is disposed by the call
        /// that built it or, for readers, by the SqlDataReader.
        /// </summary>
        public void Dispose() { }
        public ValueTask DisposeAsync() => default;

        bool HasOutput => Parameters.Any(p => p.Direction != ParameterDirection.Input);

        NpgsqlCommand Build()
        {
            var cmd = new NpgsqlCommand { Connection = Connection?.Inner, CommandTimeout = CommandTimeout };
            var inputs = Parameters.Where(p => p.Direction is ParameterDirection.Input or ParameterDirection.InputOutput).ToList();
            cmd.CommandText = CommandType == CommandType.StoredProcedure  // "dbo.KO_X" -> SELECT * FROM ko_x(a => @A, ...)
                ? TSqlCall.Rewrite($"EXEC {CommandText.Trim()} " + string.Join(", ", inputs.Select(p => $"@{p.Name} = @{p.Name}")))
                : TSqlCall.Rewrite(CommandText);
            foreach (var p in inputs) cmd.Parameters.Add(p.ToNpgsql());
            return cmd;
        }

        int ReadOutput(NpgsqlDataReader r)
        {   // OUT parameters of a PostgreSQL function come back as the columns of its single row
            using (r)
                if (r.Read())
                    foreach (var p in Parameters.Where(p => p.Direction != ParameterDirection.Input))
                        for (int i = 0; i < r.FieldCount; i++)
                            if (string.Equals(r.GetName(i), p.Name, StringComparison.OrdinalIgnoreCase) ||
                                (p.Direction == ParameterDirection.ReturnValue && i == 0))
                            { p.Value = r.GetValue(i); break; }
            return -1;
        }

        static T Run<T>(Func<T> f) { try { return f(); } catch (NpgsqlException e) { throw new SqlException(e.Message, e); } }
        static async Task<T> RunAsync<T>(Func<Task<T>> f) { try { return await f(); } catch (NpgsqlException e) { throw new SqlException(e.Message, e); } }
    }

    public sealed class SqlParameter
    {
        SqlDbType? _type;
        public SqlParameter() { }
        public SqlParameter(string parameterName, object value) { ParameterName = parameterName; Value = value; }
        public SqlParameter(string parameterName, SqlDbType dbType) { ParameterName = parameterName; SqlDbType = dbType; }
        public SqlParameter(string parameterName, SqlDbType dbType, int size) : this(parameterName, dbType) => Size = size;
        public string ParameterName { get; set; } = "";
        /// <summary>
        /// Unset, this reads NVarChar whatever the value, whereas SqlClient infers the type from
        /// Value, giving Int for an int; ToNpgsql looks only at an explicitly set type.
        /// </summary>
        public SqlDbType SqlDbType { get => _type ?? SqlDbType.NVarChar; set => _type = value; }
        public object Value { get; set; }
        public ParameterDirection Direction { get; set; } = ParameterDirection.Input;
        /// <summary>
        /// Size, Precision, Scale and IsNullable are kept but never sent to the server; SqlClient
        /// uses Size, for example, to truncate longer string values.
        /// </summary>
        public int Size { get; set; }
        public byte Precision { get; set; }
        public byte Scale { get; set; }
        public bool IsNullable { get; set; }
        public string TypeName { get; set; }   // TVP type name: ignored, the function takes an array (one column) or jsonb (more)
        internal string Name => ParameterName.TrimStart('@');

        static readonly Dictionary<SqlDbType, (NpgsqlDbType Pg, Type Clr)> Map = new()
        {
            [SqlDbType.Int] = (NpgsqlDbType.Integer, typeof(int)), [SqlDbType.BigInt] = (NpgsqlDbType.Bigint, typeof(long)),
            [SqlDbType.SmallInt] = (NpgsqlDbType.Smallint, typeof(short)), [SqlDbType.TinyInt] = (NpgsqlDbType.Smallint, typeof(short)),
            [SqlDbType.Bit] = (NpgsqlDbType.Boolean, typeof(bool)), [SqlDbType.Decimal] = (NpgsqlDbType.Numeric, typeof(decimal)),
            [SqlDbType.Money] = (NpgsqlDbType.Numeric, typeof(decimal)), [SqlDbType.Float] = (NpgsqlDbType.Double, typeof(double)),
            [SqlDbType.Real] = (NpgsqlDbType.Real, typeof(float)), [SqlDbType.Date] = (NpgsqlDbType.Date, typeof(DateTime)),
            [SqlDbType.DateTime] = (NpgsqlDbType.Timestamp, typeof(DateTime)), [SqlDbType.DateTime2] = (NpgsqlDbType.Timestamp, typeof(DateTime)),
            [SqlDbType.SmallDateTime] = (NpgsqlDbType.Timestamp, typeof(DateTime)),
            [SqlDbType.VarChar] = (NpgsqlDbType.Text, typeof(string)), [SqlDbType.NVarChar] = (NpgsqlDbType.Text, typeof(string)),
            [SqlDbType.Char] = (NpgsqlDbType.Text, typeof(string)), [SqlDbType.NChar] = (NpgsqlDbType.Text, typeof(string)),
            [SqlDbType.Text] = (NpgsqlDbType.Text, typeof(string)), [SqlDbType.NText] = (NpgsqlDbType.Text, typeof(string)),
            [SqlDbType.UniqueIdentifier] = (NpgsqlDbType.Uuid, typeof(Guid)), [SqlDbType.VarBinary] = (NpgsqlDbType.Bytea, typeof(byte[])),
        };

        internal NpgsqlParameter ToNpgsql()
        {
            var p = new NpgsqlParameter { ParameterName = Name };
            object v = Value ?? DBNull.Value;
            if (v is DataTable { Columns.Count: > 1 } rows)              // many-column table-valued parameter -> jsonb rows
            {
                p.NpgsqlDbType = NpgsqlDbType.Jsonb;
                v = System.Text.Json.JsonSerializer.Serialize(rows.Rows.Cast<DataRow>().Select(r =>
                    rows.Columns.Cast<DataColumn>().ToDictionary(c => c.ColumnName.ToLowerInvariant(), c => r[c] is DBNull ? null : r[c])));
            }
            else if (v is DataTable t) v = ToArray(t);                  // one-column table-valued parameter -> int[] / text[]
            else if (_type is { } st && Map.TryGetValue(st, out var m))
            {
                p.NpgsqlDbType = m.Pg;                                  // explicit SqlDbType wins, like SqlClient
                if (v is IConvertible && v is not DBNull && v.GetType() != m.Clr)
                    v = Convert.ChangeType(v, m.Clr, CultureInfo.InvariantCulture);
            }
            else if (v is string)                                       // untyped text (AddWithValue): the server infers the
                p.NpgsqlDbType = NpgsqlDbType.Unknown;                  // column's type from the text, as SQL Server converts it
            p.Value = v;
            return p;
        }

        static Array ToArray(DataTable t)
        {
            var type = t.Columns[0].DataType;
            var arr = Array.CreateInstance(type.IsValueType ? typeof(Nullable<>).MakeGenericType(type) : type, t.Rows.Count);
            for (int i = 0; i < t.Rows.Count; i++) arr.SetValue(t.Rows[i][0] is DBNull ? null : t.Rows[i][0], i);
            return arr;
        }
    }

    public sealed class SqlParameterCollection : IEnumerable<SqlParameter>
    {
        readonly List<SqlParameter> _items = new();
        public SqlParameter Add(SqlParameter p) { _items.Add(p); return p; }
        public SqlParameter Add(string name, SqlDbType type) => Add(new SqlParameter(name, type));
        public SqlParameter Add(string name, SqlDbType type, int size) => Add(new SqlParameter(name, type, size));
        public SqlParameter AddWithValue(string name, object value) => Add(new SqlParameter(name, value));
        public void AddRange(params SqlParameter[] ps) => _items.AddRange(ps);
        public void Clear() => _items.Clear();
        public int Count => _items.Count;
        public SqlParameter this[int i] => _items[i];
        /// <summary>
        /// A missing name throws InvalidOperationException from First, where SqlClient throws
        /// IndexOutOfRangeException.
        /// </summary>
        public SqlParameter this[string name] => _items.First(p => string.Equals(p.Name, name.TrimStart('@'), StringComparison.OrdinalIgnoreCase));
        public bool Contains(string name) => _items.Any(p => string.Equals(p.Name, name.TrimStart('@'), StringComparison.OrdinalIgnoreCase));
        public IEnumerator<SqlParameter> GetEnumerator() => _items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>DbDataReader over NpgsqlDataReader; returns DateTime/TimeSpan for date/time like SqlClient does.</summary>
    public sealed class SqlDataReader : DbDataReader
    {
        readonly DbDataReader r;
        readonly IDisposable owner;
        internal SqlDataReader(DbDataReader inner, IDisposable command) { r = inner; owner = command; }
        static object Fix(object v) => v switch { DateOnly d => d.ToDateTime(TimeOnly.MinValue), TimeOnly t => t.ToTimeSpan(), _ => v };
        static Type Fix(Type t) => t == typeof(DateOnly) ? typeof(DateTime) : t == typeof(TimeOnly) ? typeof(TimeSpan) : t;

        public override object this[int i] => GetValue(i);
        public override object this[string name] => GetValue(r.GetOrdinal(name));
        public override int Depth => r.Depth;
        public override int FieldCount => r.FieldCount;
        public override bool HasRows => r.HasRows;
        public override bool IsClosed => r.IsClosed;
        public override int RecordsAffected => r.RecordsAffected;
        public override bool GetBoolean(int i) => r.GetBoolean(i);
        public override byte GetByte(int i) => r.GetByte(i);
        public override long GetBytes(int i, long o, byte[] b, int bo, int n) => r.GetBytes(i, o, b, bo, n);
        public override char GetChar(int i) => r.GetChar(i);
        public override long GetChars(int i, long o, char[] b, int bo, int n) => r.GetChars(i, o, b, bo, n);
        public override string GetDataTypeName(int i) => r.GetDataTypeName(i);
        public override DateTime GetDateTime(int i) => r.GetDateTime(i);
        public override decimal GetDecimal(int i) => r.GetDecimal(i);
        public override double GetDouble(int i) => r.GetDouble(i);
        public override IEnumerator GetEnumerator() => new DbEnumerator(this, closeReader: false);
        public override Type GetFieldType(int i) => Fix(r.GetFieldType(i));
        public override float GetFloat(int i) => r.GetFloat(i);
        public override Guid GetGuid(int i) => r.GetGuid(i);
        public override short GetInt16(int i) => r.GetInt16(i);
        public override int GetInt32(int i) => r.GetInt32(i);
        public override long GetInt64(int i) => r.GetInt64(i);
        public override string GetName(int i) => r.GetName(i);
        public override int GetOrdinal(string name) => r.GetOrdinal(name);
        public override string GetString(int i) => r.GetString(i);
        public override object GetValue(int i) => Fix(r.GetValue(i));
        public override int GetValues(object[] values)
        { int n = Math.Min(values.Length, FieldCount); for (int i = 0; i < n; i++) values[i] = GetValue(i); return n; }
        public override bool IsDBNull(int i) => r.IsDBNull(i);
        public override bool NextResult() => r.NextResult();
        public override bool Read() => r.Read();
        public override Task<bool> ReadAsync(CancellationToken ct) => r.ReadAsync(ct);
        public override Task<bool> NextResultAsync(CancellationToken ct) => r.NextResultAsync(ct);
        public override Task<bool> IsDBNullAsync(int i, CancellationToken ct) => r.IsDBNullAsync(i, ct);
        public override T GetFieldValue<T>(int i) => r.GetFieldValue<T>(i);
        public override Task<T> GetFieldValueAsync<T>(int i, CancellationToken ct) => r.GetFieldValueAsync<T>(i, ct);
        public override DataTable GetSchemaTable()
        {
            var t = r.GetSchemaTable();
            if (t != null) foreach (DataRow row in t.Rows) if (row["DataType"] is Type ty) row["DataType"] = Fix(ty);
            return t;
        }
        public override void Close() { r.Close(); owner.Dispose(); }
        protected override void Dispose(bool disposing) { if (disposing) { r.Dispose(); owner.Dispose(); } base.Dispose(disposing); }
        public override async ValueTask DisposeAsync() { await r.DisposeAsync(); owner.Dispose(); }
    }
}
