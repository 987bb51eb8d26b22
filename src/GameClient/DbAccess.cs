using Mono.Data.Sqlite;

namespace GameClient
{
    /// <summary>
    /// Access to the game's SQLite tables (TestDb.db) through Mono.Data.Sqlite.
    /// </summary>
    public class DbAccess
    {
        SqliteConnection connection;
    }
}
