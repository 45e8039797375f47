/*
 * Runs stored procedures and maps result rows onto objects by reflection. The two
 * ExecuteStoredProcedure overloads turn key and value pairs into SqlParameters and hand them to
 * ExecuteStoredProcedureByParams, which opens its own connection for each call, reads only the
 * first result set and disposes connection, command and reader on return.
 */
using System.Data;
using System.Data.SqlClient;
using System.Reflection;

namespace IXSAVIO.Util
{
    /// <summary>
    /// Runs a stored procedure over plain ADO.NET and maps every row to a new T by column name.
    /// Parameter names given without "@" get it; a DataTable value goes as a table-valued parameter.
    /// </summary>
    public static class EKOSQLConnection
    {
        public static async Task<List<T>> ExecuteStoredProcedureByParams<T>(string connectionString, string procedureName, List<SqlParameter> parameters)
        {
            using var connection = new SqlConnection(connectionString);
            await connection.OpenAsync();
            using var command = new SqlCommand(procedureName, connection) { CommandType = CommandType.StoredProcedure };
            foreach (var parameter in parameters)
                command.Parameters.Add(parameter);
            using var reader = await command.ExecuteReaderAsync();
            var columns = Enumerable.Range(0, reader.FieldCount).Select(reader.GetName).ToList();
            var properties = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanWrite).ToList();
            var result = new List<T>();
            while (await reader.ReadAsync())
            {
                var item = Activator.CreateInstance<T>();
                for (int i = 0; i < columns.Count; i++)
                {
                    // Properties are searched linearly for every cell; if two columns differ only
                    // by case, both set the same property and the later column wins.
                    var property = properties.FirstOrDefault(p => string.Equals(p.Name, columns[i], StringComparison.OrdinalIgnoreCase));
                    var value = reader.GetValue(i);
                    if (property == null || value == null || value == DBNull.Value)
                        continue;
                    var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                    // The target is the property type with Nullable stripped, so an int column
                    // fills an int? property as is, while a decimal 3 bound for an int property is
                    // converted to 3 by Convert.ChangeType; a value that cannot convert throws and
                    // ends the whole call.
                    property.SetValue(item, type.IsInstanceOfType(value) ? value : Convert.ChangeType(value, type));
                }
                result.Add(item);
            }
            return result;
        }

        public static Task<List<TResult>> ExecuteStoredProcedure<TParam, TResult>(string connectionString, string procedureName, string parameterName, TParam value)
            => ExecuteStoredProcedure<TParam, TResult>(connectionString, procedureName, new List<(string Key, TParam obj)> { (parameterName, value) });

        /// <summary>
        /// Every key gets '@' put in front. A DataTable value becomes a Structured parameter; any
        /// other value, null included, becomes a plain one with null sent as DBNull.Value. All
        /// values share TParam, so mixed kinds need TParam of object.
        /// </summary>
        public static Task<List<TResult>> ExecuteStoredProcedure<TParam, TResult>(string connectionString, string procedureName, List<(string Key, TParam obj)> parameters)
            => ExecuteStoredProcedureByParams<TResult>(connectionString, procedureName, parameters.Select(p => p.obj is DataTable
                ? new SqlParameter { ParameterName = "@" + p.Key, SqlDbType = SqlDbType.Structured, Value = p.obj }
                : new SqlParameter { ParameterName = "@" + p.Key, Value = (object)p.obj ?? DBNull.Value }).ToList());
    }
}
