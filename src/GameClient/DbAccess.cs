using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace GameClient
{
    /// <summary>
    /// Access to the game's SQLite tables (TestDb.db) through Mono.Data.Sqlite.
    /// </summary>
    public class DbAccess
    {
        SqliteConnection connection;

        public void OpenDB(string path)
        {
            connection = new SqliteConnection("Data Source=" + path);
            connection.Open();
        }

        public void CloseSqlConnection()
        {
            connection.Close();
            connection = null;
        }

        /// <summary>
        /// Runs one statement; values are bound to @p0, @p1, ….
        /// </summary>
        public void ExecuteNonQuery(string sql, params object[] values)
        {
            using (SqliteCommand command = Command(sql, values))
            {
                command.ExecuteNonQuery();
            }
        }

        public SqliteDataReader ExecuteQuery(string sql, params object[] values)
        {
            return Command(sql, values).ExecuteReader();
        }

        /// <summary>
        /// Makes the tables from a schema (one CREATE TABLE a line) and fills them from rows: one row a line, the
        /// table's name and then its values in column order, separated by commas; lines starting with # are comments.
        /// </summary>
        public void CreateTables(string schema, string rows)
        {
            foreach (string statement in schema.Split(';'))
            {
                if (statement.Trim().Length > 0)
                {
                    ExecuteNonQuery(statement);
                }
            }
            using (SqliteTransaction transaction = connection.BeginTransaction())
            {
                foreach (string line in rows.Split('\n'))
                {
                    string row = line.Trim();
                    if (row.Length == 0 || row.StartsWith("#"))
                    {
                        continue;
                    }
                    string[] fields = row.Split(',');
                    List<string> names = new List<string>();
                    for (int i = 1; i < fields.Length; i++)
                    {
                        names.Add("@p" + (i - 1));
                    }
                    object[] values = new object[fields.Length - 1];
                    System.Array.Copy(fields, 1, values, 0, values.Length);
                    ExecuteNonQuery("INSERT INTO " + fields[0] + " VALUES (" + string.Join(",", names) + ")", values);
                }
                transaction.Commit();
            }
        }

        SqliteCommand Command(string sql, object[] values)
        {
            SqliteCommand command = connection.CreateCommand();
            command.CommandText = sql;
            for (int i = 0; i < values.Length; i++)
            {
                command.Parameters.Add(new SqliteParameter("@p" + i, values[i]));
            }
            return command;
        }
    }
}
