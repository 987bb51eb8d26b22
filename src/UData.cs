/*
 * Base for data objects with optional SQLite-row and JSON initialisation hooks.
 */
using Mono.Data.Sqlite;
using Newtonsoft.Json.Linq;

public abstract class UData
{
    protected UData() { }
    public virtual void DataInit(SqliteDataReader reader) { }
    public virtual void InfoInit(JObject json) { }
}
