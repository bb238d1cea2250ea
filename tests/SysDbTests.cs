/*
 * Builds a throwaway system.db with DbAccess, holding a Language table and a gear table, then
 * reads it back through MyDbpass_Sys. The component finds the file under
 * Application.persistentDataPath, so that path is pointed at a fresh temporary folder first. Awake
 * and then ConnectDB must run before any read.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class SysDbTests
{
    [Fact]
    public void SystemDatabaseReads()
    {
        string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(dir);
        // Every run gets its own empty folder, so no earlier database interferes.
        Application.persistentDataPath = dir;

        DbAccess db = new DbAccess("URI=file:" + dir + "/system.db");
        db.CreateTable("Language", new[] { "ID", "english" }, new[] { "int", "text" });
        db.InsertInto("Language", new[] { "200", "It's mine" });
        db.CreateTable("gear", new[] { "ID", "code", "name" }, new[] { "int", "int", "text" });
        db.InsertInto("gear", new[] { "7", "2", "Sword" });
        db.InsertInto("gear", new[] { "8", "2", "Axe" });
        // Gear 9 has a NULL name for the Exist check.
        db.InsertInto("gear", new[] { "9", "3", null });
        db.CloseSqlConnection();

        // Inactive, so Awake waits until the database name is set.
        GameObject go = new GameObject("Sys");
        go.SetActive(false);
        MyDbpass_Sys sys = go.AddComponent<MyDbpass_Sys>();
        sys.DBnameSys = "system.db";
        sys.Awake();
        sys.ConnectDB();

        Assert.Equal("It's mine", sys.ReadString("Language", "english", 200));
        Assert.Null(sys.ReadString("Language", "english", 201));
        Assert.Equal(3, sys.ReadInt("gear", "code", 9));
        // IDs come back in row order for code 2.
        Assert.Equal(new List<int> { 7, 8 }, sys.ReadID("gear", "code", 2));
        // The third argument limits the line to its first three columns.
        Assert.Equal(new List<string> { "8", "2", "Axe" }, sys.ReadLine("gear", 8, 3));
        // A NULL value counts as absent.
        Assert.True(sys.Exist("gear", "name", 8));
        Assert.False(sys.Exist("gear", "name", 9));
        Assert.Equal(3, sys.Count("gear", "ID"));
        // Gear is indexed by ID and holds the columns after ID. An ID without a row, such as 6,
        // gives null.
        Assert.Equal(new List<string> { "2", "Sword" }, sys.Gear[7]);
        Assert.Null(sys.Gear[6]);
        sys.CloseDB();
        // Closing twice must not throw.
        sys.CloseDB();
    }
}
