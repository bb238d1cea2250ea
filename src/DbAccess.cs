/*
 * Wraps one SQLite connection behind SQL built from strings, with values sent as numbered
 * parameters @v0, @v1 and so on. Every call goes through NewCommand, which first closes the
 * previous reader and command, so this object holds one command and at most one open reader at a
 * time. The select-style methods return that live reader, and it stays usable only until the next
 * call on the same object. The non-query methods close their command as soon as it has run.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Mono.Data.Sqlite;

/// <summary>
/// SQLite access for the two database classes. The connection opens in the constructor; opening a
/// missing file creates it. Values are bound as parameters, names of tables and columns come from
/// the code.
/// </summary>
public class DbAccess
{
    /// <summary>
    /// Stays open for the object's whole life; CloseSqlConnection releases it and sets it to null.
    /// </summary>
    private SqliteConnection dbConnection;
    /// <summary>
    /// The command and reader of the latest call are kept here so that the next call can close them
    /// first.
    /// </summary>
    private SqliteCommand dbCommand;
    private SqliteDataReader reader;

    public DbAccess(string connectionString)
    {
        dbConnection = new SqliteConnection(connectionString);
        dbConnection.Open();
    }

    /// <summary>
    /// Safe to call more than once.
    /// </summary>
    public void CloseSqlConnection()
    {
        CloseReader();
        if (dbConnection != null)
        {
            dbConnection.Close();
            dbConnection.Dispose();
            dbConnection = null;
        }
    }

    // 上一个查询的reader先关掉，不然它的读锁会挡住写入
    private void CloseReader()
    {
        if (reader != null)
        {
            reader.Close();
            reader = null;
        }
        if (dbCommand != null)
        {
            dbCommand.Dispose();
            dbCommand = null;
        }
    }

    private SqliteCommand NewCommand(string sql, string[] values)
    {
        CloseReader();
        dbCommand = dbConnection.CreateCommand();
        dbCommand.CommandText = sql;
        // Parameter i is named @vi, which matches the numbering that Conditions and Placeholders
        // write; a null value is bound as SQL NULL.
        for (int i = 0; i < values.Length; i++)
        {
            dbCommand.Parameters.AddWithValue("@v" + i, (object)values[i] ?? DBNull.Value);
        }
        return dbCommand;
    }

    private SqliteDataReader ExecuteQuery(string sql, params string[] values)
    {
        // The reader is kept open for the caller to read; the next call on this object closes it.
        reader = NewCommand(sql, values).ExecuteReader();
        return reader;
    }

    private void ExecuteNonQuery(string sql, params string[] values)
    {
        NewCommand(sql, values).ExecuteNonQuery();
        CloseReader();
    }

    // "c0 op0 @v0 AND c1 op1 @v1 ..."; joined by ", " it is the SET list of an UPDATE
    private string Conditions(string[] cols, string[] operations, string join)
    {
        string[] t = new string[cols.Length];
        for (int i = 0; i < cols.Length; i++)
        {
            // Placeholder numbers follow the column index, so cols, operations and the caller's
            // values must run parallel. For example, cols {Name, Level} and operations {=, >}
            // joined by " AND " give "Name = @v0 AND Level > @v1".
            t[i] = cols[i] + " " + operations[i] + " @v" + i;
        }
        return string.Join(join, t);
    }

    public SqliteDataReader SelectWhere(string tableName, string[] items, string[] cols, string[] operations, string[] values)
    {
        return ExecuteQuery("SELECT " + string.Join(", ", items) + " FROM " + tableName + " WHERE " + Conditions(cols, operations, " AND "), values);
    }

    public SqliteDataReader SelectWhereOR(string tableName, string[] items, string[] cols, string[] operations, string[] values)
    {
        return ExecuteQuery("SELECT " + string.Join(", ", items) + " FROM " + tableName + " WHERE " + Conditions(cols, operations, " OR "), values);
    }

    /// <summary>
    /// Counts the non-NULL values of colName in the rows whose idCol is id: 0 when the row is
    /// missing or the value is NULL.
    /// </summary>
    public SqliteDataReader Exist(string tableName, string colName, string idCol, int id)
    {
        return ExecuteQuery("SELECT COUNT(" + colName + ") FROM " + tableName + " WHERE " + idCol + " = @v0", id.ToString());
    }

    public SqliteDataReader Count(string tableName, string colName)
    {
        return ExecuteQuery("SELECT COUNT(" + colName + ") FROM " + tableName);
    }

    public SqliteDataReader Max(string tableName, string colName)
    {
        return ExecuteQuery("SELECT MAX(" + colName + ") FROM " + tableName);
    }

    public SqliteDataReader ReadTableName()
    {
        return ExecuteQuery("SELECT name FROM sqlite_master WHERE type = 'table'");
    }

    /// <summary>
    /// The whole table, columns in table order.
    /// </summary>
    public DataTable ReadTableIntoDT(string tableName)
    {
        DataTable table = new DataTable();
        // Load reads the reader to its end before CloseReader releases it.
        table.Load(ExecuteQuery("SELECT * FROM " + tableName));
        CloseReader();
        return table;
    }

    public void CreateTable(string name, string[] col, string[] colType)
    {
        string[] t = new string[col.Length];
        for (int i = 0; i < col.Length; i++)
        {
            t[i] = col[i] + " " + colType[i];
        }
        ExecuteNonQuery("CREATE TABLE " + name + " (" + string.Join(", ", t) + ")");
    }

    public void DeleteAllTables(List<string> tableNames)
    {
        foreach (string name in tableNames)
        {
            // There is no IF EXISTS here: a name that is not a table throws, and the names after
            // it are left undropped.
            ExecuteNonQuery("DROP TABLE " + name);
        }
    }

    private string Placeholders(int n)
    {
        string[] t = new string[n];
        for (int i = 0; i < n; i++)
        {
            // For example, n = 3 gives "@v0, @v1, @v2".
            t[i] = "@v" + i;
        }
        return string.Join(", ", t);
    }

    private string[] Same(string s, int n)
    {
        string[] t = new string[n];
        for (int i = 0; i < n; i++)
        {
            t[i] = s;
        }
        return t;
    }

    public void InsertInto(string tableName, string[] values)
    {
        // With no column list, values must supply every column in table order.
        ExecuteNonQuery("INSERT INTO " + tableName + " VALUES (" + Placeholders(values.Length) + ")", values);
    }

    public void InsertIntoSpecific(string tableName, string[] cols, string[] values)
    {
        ExecuteNonQuery("INSERT INTO " + tableName + " (" + string.Join(", ", cols) + ") VALUES (" + Placeholders(values.Length) + ")", values);
    }

    /// <summary>
    /// Replaces the table's rows with these (each a full row, ID first), in one transaction.
    /// </summary>
    public void InsertIntoMany(string tableName, List<string[]> rows)
    {
        using (SqliteTransaction transaction = dbConnection.BeginTransaction())
        {
            // The delete and the inserts share the transaction. If an insert throws before Commit,
            // disposing the transaction rolls it back and the old rows remain.
            ExecuteNonQuery("DELETE FROM " + tableName);
            foreach (string[] values in rows)
            {
                InsertInto(tableName, values);
            }
            transaction.Commit();
        }
    }

    public void InsertColumn(string tableName, string colName, string colType)
    {
        ExecuteNonQuery("ALTER TABLE " + tableName + " ADD COLUMN " + colName + " " + colType);
    }

    public void UpdateInto(string tableName, string[] cols, string[] colsValues, string selectKey, string selectValue)
    {
        // The SET values take @v0 to @v(n-1) and the key takes @vn. For example, cols {Gold, Day},
        // colsValues {"50", "3"} and key ID = "1" run "UPDATE t SET Gold = @v0, Day = @v1 WHERE ID
        // = @v2" with {"50", "3", "1"}.
        string[] values = new string[colsValues.Length + 1];
        colsValues.CopyTo(values, 0);
        values[colsValues.Length] = selectValue;
        ExecuteNonQuery("UPDATE " + tableName + " SET " + Conditions(cols, Same("=", cols.Length), ", ")
            + " WHERE " + selectKey + " = @v" + colsValues.Length, values);
    }

    public void UpdateIntoNull(string tableName, string[] cols, string selectKey, string selectValue)
    {
        // For example, cols {A, B} give "SET A = NULL, B = NULL WHERE key = @v0", so only the key
        // value is bound.
        ExecuteNonQuery("UPDATE " + tableName + " SET " + string.Join(" = NULL, ", cols) + " = NULL WHERE " + selectKey + " = @v0", selectValue);
    }

    public void Delete(string tableName, string[] cols, string[] colsValues)
    {
        // Every condition is an equality, joined by AND; colsValues must run parallel to cols.
        ExecuteNonQuery("DELETE FROM " + tableName + " WHERE " + Conditions(cols, Same("=", cols.Length), " AND "), colsValues);
    }

    public void DeleteContents(string tableName)
    {
        ExecuteNonQuery("DELETE FROM " + tableName);
    }
}
