using System.Configuration;
using System.Data;
using Npgsql;

namespace Torvoza.Fgs.Agent
{
    /// <summary>
    /// 通用数据访问: the PostgreSQL database that the connection string "Eip" of App.config names.
    /// </summary>
    public static class Generic
    {
        /// <summary>
        /// The rows of SELECT fields FROM tableName WHERE 1=1 condition, as the first table of the
        /// data set. The condition is the caller's own SQL and starts with AND.
        /// </summary>
        public static DataSet GetTableData(string tableName, string fields, string condition)
        {
            return Fill("SELECT " + fields + " FROM " + tableName + " WHERE 1=1 " + condition);
        }

        private static NpgsqlConnection Open()
        {
            NpgsqlConnection connection = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["Eip"].ConnectionString);
            connection.Open();
            return connection;
        }

        /// <summary>Runs the query with values as @p0, @p1...</summary>
        internal static DataSet Fill(string sql, params object[] values)
        {
            DataSet ds = new DataSet();
            using (NpgsqlConnection connection = Open())
            using (NpgsqlCommand command = Command(sql, connection, values))
                new NpgsqlDataAdapter(command).Fill(ds);
            return ds;
        }

        /// <summary>Runs the statements with values as @p0, @p1... in one transaction.</summary>
        internal static void Execute(string sql, params object[] values)
        {
            using (NpgsqlConnection connection = Open())
            using (NpgsqlTransaction transaction = connection.BeginTransaction())
            using (NpgsqlCommand command = Command(sql, connection, values))
            {
                command.Transaction = transaction;
                command.ExecuteNonQuery();
                transaction.Commit();
            }
        }

        private static NpgsqlCommand Command(string sql, NpgsqlConnection connection, object[] values)
        {
            NpgsqlCommand command = new NpgsqlCommand(sql, connection);
            for (int i = 0; i < values.Length; i++)
                command.Parameters.AddWithValue("p" + i, values[i]);
            return command;
        }
    }
}
