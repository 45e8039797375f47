// Stand-in for Microsoft.EntityFrameworkCore.SqlServer: UseSqlServer -> UseNpgsql + lower-case names
// + an interceptor that turns bare T-SQL procedure calls into PostgreSQL function calls, and one that puts
// Microsoft.Data.SqlClient.SqlException inside a failed save's DbUpdateException, as SQL Server's provider does.
using System.Data.Common;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Diagnostics;
using Microsoft.EntityFrameworkCore.Storage;

namespace Microsoft.EntityFrameworkCore
{
    public static class SqlServerDbContextOptionsExtensions
    {
        /// <summary>
        /// The sqlServerOptionsAction argument is ignored in this stub, unlike EF Core's
        /// UseSqlServer, which calls it to configure the SQL Server options. Here the connection
        /// string goes to Npgsql instead.
        /// </summary>
        public static DbContextOptionsBuilder UseSqlServer(this DbContextOptionsBuilder b,
            string connectionString, Action<object> sqlServerOptionsAction = null)
        {
            b.UseNpgsql(connectionString, o => o.ExecutionStrategy(d => new SqlServerStandIn.BufferingStrategy(d)));
            b.UseLowerCaseNamingConvention();
            ((Infrastructure.IDbContextOptionsBuilderInfrastructure)b).AddOrUpdateExtension(new SqlServerStandIn.ModelFixupsExtension());
            return b.AddInterceptors(SqlServerStandIn.ProcCallInterceptor.Instance, SqlServerStandIn.SaveFailureInterceptor.Instance);
        }

        public static DbContextOptionsBuilder<TContext> UseSqlServer<TContext>(this DbContextOptionsBuilder<TContext> b,
            string connectionString, Action<object> sqlServerOptionsAction = null) where TContext : DbContext
            => (DbContextOptionsBuilder<TContext>)UseSqlServer((DbContextOptionsBuilder)b, connectionString, sqlServerOptionsAction);
    }
}

namespace SqlServerStandIn
{
    internal static class Init
    {
        // Code written for SQL Server uses DateTime.Now (Kind=Local) everywhere: map DateTime to
        // 'timestamp without time zone' and accept any Kind. Runs before anything else in this assembly.
#pragma warning disable CA2255 // intended: must run before Npgsql is first touched
        [ModuleInitializer]
        internal static void Run()
        {
            if (!AppContext.TryGetSwitch("Npgsql.EnableLegacyTimestampBehavior", out _))
                AppContext.SetSwitch("Npgsql.EnableLegacyTimestampBehavior", true);
        }
    }

    /// <summary>Rewrites "KO_X", "KO_X @p0 , @p1", "EXEC dbo.KO_X @a = @p0" into "SELECT * FROM ko_x(...)".</summary>
    public static class TSqlCall
    {
        static readonly Regex Call = new(
            @"^\s*(?:EXEC(?:UTE)?\s+)?(?:\[?(?<schema>\w+)\]?\.)?\[?(?<name>[A-Za-z_]\w*)\]?(?:\s+(?<args>.*?))?\s*;?\s*$",
            RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.CultureInvariant);
        static readonly Regex Arg = new(
            @"\G\s*(?:@(?<n>\w+)\s*=\s*)?(?<v>@\w+|[-+]?\d+(?:\.\d+)?|N?'(?:[^']|'')*'|NULL)\s*(?:,|$)",
            RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
        static readonly HashSet<string> Keywords = new(StringComparer.OrdinalIgnoreCase)
        {
            "select", "insert", "update", "delete", "merge", "with", "values", "table", "call", "do",
            "begin", "commit", "rollback", "start", "end", "abort", "savepoint", "release", "set", "show",
            "reset", "create", "alter", "drop", "truncate", "grant", "revoke", "comment", "vacuum", "analyze",
            "explain", "lock", "listen", "notify", "unlisten", "declare", "fetch", "move", "close", "prepare",
            "execute", "deallocate", "discard", "checkpoint", "copy", "reindex", "cluster", "refresh", "load",
        };

        public static string Rewrite(string sql)
        {
            if (string.IsNullOrEmpty(sql)) return sql;
            var m = Call.Match(sql);
            if (!m.Success || Keywords.Contains(m.Groups["name"].Value)) return sql;
            var args = new List<string>();
            string rest = m.Groups["args"].Value;
            int end = 0;
            for (var a = Arg.Match(rest); a.Success && a.Length > 0; a = a.NextMatch())
            {
                var v = a.Groups["v"].Value;
                if (v.StartsWith("N'", StringComparison.OrdinalIgnoreCase)) v = v.Substring(1);
                args.Add(a.Groups["n"].Success ? a.Groups["n"].Value.ToLowerInvariant() + " => " + v : v);
                end = a.Index + a.Length;
            }
            if (end != rest.Length) return sql; // not a plain "proc arg, arg" call: leave it alone
            var schema = m.Groups["schema"].Success && !m.Groups["schema"].Value.Equals("dbo", StringComparison.OrdinalIgnoreCase)
                ? m.Groups["schema"].Value.ToLowerInvariant() + "." : "";
            return $"SELECT * FROM {schema}{m.Groups["name"].Value.ToLowerInvariant()}({string.Join(", ", args)})";
        }
    }

    /// <summary>PostgreSQL has no MARS. A strategy that "retries" makes EF buffer every query result, so
    /// lazy loading inside a foreach over a query works as with MultipleActiveResultSets=true.
    /// It never actually retries, so user transactions (BeginTransaction) stay allowed.</summary>
    public sealed class BufferingStrategy(ExecutionStrategyDependencies d)
        : IExecutionStrategy
    {
        public bool RetriesOnFailure => true;
        public TResult Execute<TState, TResult>(TState state, Func<DbContext, TState, TResult> operation,
            Func<DbContext, TState, ExecutionResult<TResult>> verifySucceeded)
            => operation(d.CurrentContext.Context, state);
        public Task<TResult> ExecuteAsync<TState, TResult>(TState state, Func<DbContext, TState, CancellationToken, Task<TResult>> operation,
            Func<DbContext, TState, CancellationToken, Task<ExecutionResult<TResult>>> verifySucceeded,
            CancellationToken cancellationToken = default)
            => operation(d.CurrentContext.Context, state, cancellationToken);
    }

    public sealed class ProcCallInterceptor : DbCommandInterceptor
    {
        public static readonly ProcCallInterceptor Instance = new();

        static void Fix(DbCommand c) => c.CommandText = TSqlCall.Rewrite(c.CommandText);

        public override InterceptionResult<DbDataReader> ReaderExecuting(DbCommand c, CommandEventData e, InterceptionResult<DbDataReader> r)
        { Fix(c); return r; }
        public override ValueTask<InterceptionResult<DbDataReader>> ReaderExecutingAsync(DbCommand c, CommandEventData e, InterceptionResult<DbDataReader> r, CancellationToken t = default)
        { Fix(c); return new(r); }
        public override InterceptionResult<int> NonQueryExecuting(DbCommand c, CommandEventData e, InterceptionResult<int> r)
        { Fix(c); return r; }
        public override ValueTask<InterceptionResult<int>> NonQueryExecutingAsync(DbCommand c, CommandEventData e, InterceptionResult<int> r, CancellationToken t = default)
        { Fix(c); return new(r); }
        public override InterceptionResult<object> ScalarExecuting(DbCommand c, CommandEventData e, InterceptionResult<object> r)
        { Fix(c); return r; }
        public override ValueTask<InterceptionResult<object>> ScalarExecutingAsync(DbCommand c, CommandEventData e, InterceptionResult<object> r, CancellationToken t = default)
        { Fix(c); return new(r); }
    }

    /// <summary>SQL Server's provider fails a save with a DbUpdateException that holds its client's SqlException
    /// directly: give that in place of PostgreSQL's exception.</summary>
    public sealed class SaveFailureInterceptor : SaveChangesInterceptor
    {
        public static readonly SaveFailureInterceptor Instance = new();

        static void Fail(DbContextErrorEventData e)
        {
            if (e.Exception is DbUpdateException { InnerException: Npgsql.PostgresException p } u)
                throw new DbUpdateException(u.Message, new Microsoft.Data.SqlClient.SqlException(p.Message, p), u.Entries);
        }
        public override void SaveChangesFailed(DbContextErrorEventData e) => Fail(e);
        public override Task SaveChangesFailedAsync(DbContextErrorEventData e, CancellationToken t = default)
        { Fail(e); return Task.CompletedTask; }
    }
}

namespace Microsoft.Data.SqlClient
{
    // The SQL Server client that Microsoft.EntityFrameworkCore.SqlServer brings; Number as in SqlClientShim.cs.
    public class SqlException : DbException
    {
        public SqlException(string message, Exception inner) : base(message, inner) { }
        /// <summary>
        /// Number is 2627 when the inner PostgreSQL error is a unique violation and 0 for any other
        /// error. In SqlClient, by contrast, it carries the server's own error number.
        /// </summary>
        public int Number => (InnerException as Npgsql.PostgresException)?.SqlState == Npgsql.PostgresErrorCodes.UniqueViolation ? 2627 : 0;
    }
}
