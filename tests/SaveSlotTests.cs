/*
 * Tests one save file directly through MyDbpass_User. Slot opens save0.db in a new folder, and the
 * test writes a name, money, a material and a worker row, saves, reopens the file with a second
 * component and compares. DeleteAlltables then leaves the checked reads empty or 0.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class SaveSlotTests
{
    static MyDbpass_User Slot(string dir, int scene)
    {
        MyDbpass_User user = new GameObject("User").AddComponent<MyDbpass_User>();
        user.FilePath = dir;
        user.DBnameUser = "save0.db";
        user.ScenceID = scene;
        user.ConnectDB();
        return user;
    }

    [Fact]
    public void SlotRoundTrip()
    {
        // File.Exists builds the path as dir + "save0.db", so dir needs its trailing slash.
        string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + "/";
        Directory.CreateDirectory(dir);

        // A new file gets its tables and a user_data row without a name.
        MyDbpass_User user = Slot(dir, 2);
        Assert.True(File.Exists(dir + "save0.db"));
        Assert.False(user.Exist("user_data", "PlayerName", 0));

        user.WriteString("user_data", "PlayerName", 0, "Mia");
        user.money = 1234;
        user.Material[3] = 7;
        user.Stuff[2] = new List<string> { "Ann", "5", "0", "6", "0", "7", "0", "8", "0", "9", "0", "4", "0", "999", "999", "999", "999", "999", "2" };
        user.SaveAll();

        MyDbpass_User back = Slot(dir, 2);
        Assert.Equal("Mia", back.ReadString("user_data", "PlayerName", 0));
        Assert.Equal(1234, back.money);
        Assert.Equal(7, back.Material[3]);
        Assert.Equal(user.Stuff[2], back.Stuff[2]);

        // After the tables are deleted, the name is absent, and money and worker 2's STR read 0.
        back.DeleteAlltables();
        Assert.False(back.Exist("user_data", "PlayerName", 0));
        Assert.Equal(0, back.ReadInt("user_data", "money", 0));
        Assert.Equal(0, back.ReadInt("stuff", "STR", 2));
        back.CloseDB();
    }
}
