using Mono.Data.Sqlite;

namespace GameClient
{
    /// <summary>
    /// A row's value by column name, as Mono.Data.Sqlite gives it (INT as int, BOOL as bool, REAL as float, TEXT as string).
    /// </summary>
    public static class SqliteExtension
    {
        public static object GetValue(this SqliteDataReader reader, string column)
        {
            return reader.GetValue(reader.GetOrdinal(column));
        }
    }
}
