// Optional part of the stand-in: adapts a model written/scaffolded for SQL Server so that
// EnsureCreated() and queries work on PostgreSQL without touching OnModelCreating.
using System.Text.RegularExpressions;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Metadata.Conventions;
using Microsoft.EntityFrameworkCore.Metadata.Conventions.Infrastructure;
using Microsoft.Extensions.DependencyInjection;

namespace SqlServerStandIn
{
    public sealed class ModelFixupsExtension : IDbContextOptionsExtension
    {
        public DbContextOptionsExtensionInfo Info => new ExtInfo(this);
        public void ApplyServices(IServiceCollection services)
            => new EntityFrameworkServicesBuilder(services).TryAdd<IConventionSetPlugin, ModelFixupsPlugin>();
        public void Validate(IDbContextOptions options) { }

        sealed class ExtInfo(IDbContextOptionsExtension e) : DbContextOptionsExtensionInfo(e)
        {
            public override bool IsDatabaseProvider => false;
            public override string LogFragment => "SqlServerStandIn ";
            public override int GetServiceProviderHashCode() => 0;
            public override bool ShouldUseSameServiceProvider(DbContextOptionsExtensionInfo other) => other is ExtInfo;
            public override void PopulateDebugInfo(IDictionary<string, string> debugInfo) => debugInfo["SqlServerStandIn"] = "1";
        }
    }

    public sealed class ModelFixupsPlugin : IConventionSetPlugin
    {
        public ConventionSet ModifyConventions(ConventionSet set)
        { set.ModelFinalizingConventions.Insert(0, new ModelFixups()); return set; }   // before type mappings are bound
    }

    public sealed class ModelFixups : IModelFinalizingConvention
    {
        /// <summary>
        /// Some replacements differ from SQL Server: timestamp with time zone stores an instant
        /// without the original offset, which datetimeoffset keeps, and smallmoney becomes
        /// numeric(19,4), accepting amounts far beyond smallmoney's range of about ±214,748.
        /// </summary>
        static readonly (Regex From, string To)[] Types =
        {
            (new(@"^n?varchar\s*\(\s*max\s*\)$|^n?text$", RegexOptions.IgnoreCase), "text"),
            (new(@"^nvarchar\s*(\(\s*\d+\s*\))$", RegexOptions.IgnoreCase), "varchar$1"),
            (new(@"^(datetime|smalldatetime|datetime2(\s*\(\s*\d+\s*\))?)$", RegexOptions.IgnoreCase), "timestamp without time zone"),
            (new(@"^datetimeoffset(\s*\(\s*\d+\s*\))?$", RegexOptions.IgnoreCase), "timestamp with time zone"),
            (new(@"^bit$", RegexOptions.IgnoreCase), "boolean"),
            (new(@"^tinyint$", RegexOptions.IgnoreCase), "smallint"),
            (new(@"^uniqueidentifier$", RegexOptions.IgnoreCase), "uuid"),
            (new(@"^(image|varbinary\s*\(\s*(max|\d+)\s*\)|binary\s*\(\s*\d+\s*\))$", RegexOptions.IgnoreCase), "bytea"),
            (new(@"^(small)?money$", RegexOptions.IgnoreCase), "numeric(19,4)"),
        };
        static readonly (Regex From, string To)[] Defaults =
        {
            (new(@"\b(getdate|sysdatetime)\s*\(\s*\)|\bcurrent_timestamp\b", RegexOptions.IgnoreCase), "LOCALTIMESTAMP"),
            (new(@"\b(getutcdate|sysutcdatetime)\s*\(\s*\)", RegexOptions.IgnoreCase), "(now() AT TIME ZONE 'utc')"),
            (new(@"\bnew(sequential)?id\s*\(\s*\)", RegexOptions.IgnoreCase), "gen_random_uuid()"),
        };
        static readonly Regex Brackets = new(@"\[(\w+)\]");
        static string Lower(string s) => s?.ToLowerInvariant();
        static string Sql(string s) => s == null ? null : Brackets.Replace(s, m => m.Groups[1].Value.ToLowerInvariant());

        public void ProcessModelFinalizing(IConventionModelBuilder mb, IConventionContext<IConventionModelBuilder> context)
        {
            foreach (var e in mb.Metadata.GetEntityTypes().ToList())
            {
                // Names configured explicitly ([Table], ToTable, HasColumnName, HasName ...) are not touched by
                // UseLowerCaseNamingConvention; unquoted SQL only finds lower-case names.
                if (e.FindAnnotation(RelationalAnnotationNames.TableName)?.Value is string t) e.SetTableName(Lower(t));
                if (e.FindAnnotation(RelationalAnnotationNames.ViewName)?.Value is string v) e.SetViewName(Lower(v));
                if (string.Equals(e.GetSchema(), "dbo", StringComparison.OrdinalIgnoreCase)) e.SetSchema(null);
                foreach (var tr in e.GetDeclaredTriggers())                       // HasTrigger keeps the table name it saw
                {
                    if (tr.GetTableName() is string tt) tr.SetTableName(Lower(tt));
                    if (string.Equals(tr.GetTableSchema(), "dbo", StringComparison.OrdinalIgnoreCase)) tr.SetTableSchema(null);
                }
                // A keyless result class that is not mapped on purpose gets no table (SQL Server has none either).
                if (e.FindPrimaryKey() == null && e.GetTableNameConfigurationSource() == ConfigurationSource.Convention
                    && e.GetViewName() == null && e.GetSqlQuery() == null && e.GetFunctionName() == null)
                    e.SetTableName(null);

                foreach (var p in e.GetDeclaredProperties())
                {
                    if (p.FindAnnotation(RelationalAnnotationNames.ColumnName)?.Value is string c) p.SetColumnName(Lower(c));
                    if (p.GetColumnType() is string ct)
                        foreach (var (from, to) in Types)
                            if (from.IsMatch(ct.Trim())) { p.SetColumnType(from.Replace(ct.Trim(), to)); break; }
                    if (p.GetDefaultValueSql() is string d)
                    {
                        d = Sql(d);
                        foreach (var (from, to) in Defaults) d = from.Replace(d, to);
                        if ((Nullable.GetUnderlyingType(p.ClrType) ?? p.ClrType) == typeof(bool))
                            d = Regex.Replace(d, @"^\(*\s*([01])\s*\)*$", m => m.Groups[1].Value == "1" ? "true" : "false");
                        p.SetDefaultValueSql(d);
                    }
                    if (p.GetComputedColumnSql() is string cc) p.SetComputedColumnSql(Sql(cc));
                }
                foreach (var k in e.GetDeclaredKeys())
                    if (k.FindAnnotation(RelationalAnnotationNames.Name)?.Value is string n) k.SetName(Lower(n));
                foreach (var fk in e.GetDeclaredForeignKeys())
                    if (fk.FindAnnotation(RelationalAnnotationNames.Name)?.Value is string n) fk.SetConstraintName(Lower(n));
                foreach (var ix in e.GetDeclaredIndexes())
                {
                    if (ix.FindAnnotation(RelationalAnnotationNames.Name)?.Value is string n) ix.SetDatabaseName(Lower(n));
                    if (ix.GetFilter() is string f) ix.SetFilter(Sql(f));
                }

                // A decimal(18,0) key configured ValueGeneratedOnAdd() is an IDENTITY column on SQL Server;
                // PostgreSQL identity columns must be integers, so such a key gets a sequence default instead.
                if (e.FindPrimaryKey() is { Properties: [var key] } && e.BaseType == null && e.GetTableName() != null
                    && (Nullable.GetUnderlyingType(key.ClrType) ?? key.ClrType) == typeof(decimal)
                    && key.ValueGenerated == ValueGenerated.OnAdd && key.GetDefaultValueSql() == null)
                {
                    var seq = Lower($"{e.GetTableName()}_{key.GetColumnName()}_seq");
                    mb.HasSequence(seq, e.GetSchema());
                    key.SetDefaultValueSql($"nextval('{seq}')");
                }
            }
        }
    }
}
