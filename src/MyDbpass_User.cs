/*
 * Keeps a player's save data in a per-user SQLite file under the app's persistent data folder and
 * mirrors it in the public arrays and lists of this Unity component. ConnectDB either builds a
 * fresh schema with seed rows or opens the existing file and, outside scenes 0 and 1, loads every
 * table into memory through ReadAll. Most Read methods put each row at the array index equal to
 * its ID and drop the ID column. The Write methods turn those fields back into rows, using the
 * index as the ID. SaveAll reopens the connection, writes each group in turn with saving set, then
 * closes it. Every query goes through the shared db field, so OpenDB or CreateNewUserDB must run
 * first.
 */
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using Mono.Data.Sqlite;
using UnityEngine;

public class MyDbpass_User : MonoBehaviour
{
    /// <summary>
    /// Material count per ID. ReadMaterial fills it by row ID, so a stored ID of 1002 or more would
    /// overflow the array.
    /// </summary>
    public int[] Material = new int[1002];
    /// <summary>
    /// ReadMission replaces this with a 1002-entry array, so after a load the size is 1002, not
    /// 350.
    /// </summary>
    public int[] Mission = new int[350];
    /// <summary>
    /// An entry is true when the CraftAvailable table has a row with that ID. The table's
    /// "available" column is not read.
    /// </summary>
    public bool[] CraftAvailable = new bool[1001];
    /// <summary>
    /// Each slot holds one Advanture row without its ID: AdvPlayed, m0 to m13, e0 to e4, b0 and b1,
    /// so 22 strings.
    /// </summary>
    public List<string>[] Advanture = new List<string>[40];
    /// <summary>
    /// Unlike the fixed arrays, stored gear is kept in list order. WriteStorage uses each list
    /// position as the row ID.
    /// </summary>
    public List<List<string>> Storage = new List<List<string>>();
    public List<string>[] CraftGearCodeAvailable = new List<string>[15];
    public List<string>[] Decorations = new List<string>[20];
    public List<string>[] EnemyAvailable = new List<string>[300];
    public List<string>[] Temp = new List<string>[50];
    /// <summary>
    /// Slots are indexed by the gear_onuse row ID. Null slots are skipped when saving.
    /// </summary>
    public List<string>[] Onuse = new List<string>[290];
    public List<string>[] CraftList = new List<string>[11];
    public List<string>[] Stuff = new List<string>[60];
    public List<string>[] StuffEnemy = new List<string>[300];
    public List<string>[] StuffSkill = new List<string>[600];
    public List<string>[] ShopItem = new List<string>[4];
    /// <summary>
    /// ConnectDB loads all tables only when this is neither 0 nor 1.
    /// </summary>
    public int ScenceID = 0;
    /// <summary>
    /// File name joined to FilePath. It must be set before ConnectDB, OpenDB or DeleteFile run.
    /// </summary>
    public string DBnameUser;
    public int money, tutorial, craftnumber, decorationlock, storage;
    /// <summary>
    /// These three arrays mirror the AdvChoice0-7, BossSkills0-5 and decoration_0-7 columns of
    /// user_data row 0.
    /// </summary>
    public int[] advchoice = new int[8];
    public int[] bossskills = new int[6];
    public GameObject Save;
    public int[] decoration = new int[8];
    DbAccess db;
    /// <summary>
    /// Stays true only while SaveAll is writing, so other code can see a save in progress.
    /// </summary>
    public bool saving = false;
    /// <summary>
    /// Loaded from the Pet and BOSS columns. WriteUserData does not include them in its update.
    /// </summary>
    public int PetID, BossID;
    public string FilePath;

    void Awake(){
        // Ends with a slash so the database file name can be appended directly.
        FilePath=Application.persistentDataPath+"/";
    }

    /// <summary>
    /// A missing file means a first run: only the schema and seed rows are created, and the
    /// in-memory fields keep their declared defaults.
    /// </summary>
    public void ConnectDB()
    {
        // connect
        if (!File.Exists(FilePath + DBnameUser))
        {
            CreateNewUserDB();
        }
        else
        {
            OpenDB();
            if (ScenceID != 0 && ScenceID != 1)
            {
                ReadAll();
            }
        }
    }

    /// <summary>
    /// If opening throws, the connection is closed and opened again once. A second failure
    /// propagates to the caller.
    /// </summary>
    public void OpenDB()
    {
        try
        {
            db = new DbAccess("URI=file:" + FilePath + DBnameUser);
        }
        catch
        {
            CloseDB();
            db = new DbAccess("URI=file:" + FilePath + DBnameUser);
        }
    }

    // TABLE READ

    public int ReadInt(string TableName, string ColumeName, int IDnumber)
    {
        // Returns the value from the first matching row, or 0 when no row has that ID. This means
        // 0 cannot tell a stored zero from a missing row.
        int t = 0;
        SqliteDataReader sqliteDataReader = db.SelectWhere(TableName, new[] { ColumeName }, new[] { "ID" }, new[] { "=" }, new[] { IDnumber.ToString() });
        while (sqliteDataReader.Read())
        {
            t = sqliteDataReader.GetInt32(0);
            return t;
        }
        return t;
    }

    /// <summary>
    /// Collects the IDs of every row whose column equals the value. Returns an empty list when none
    /// match.
    /// </summary>
    List<int> ReadID(string TableName, string ColumeName, int value)
    {
        List<int> t = new List<int>();
        SqliteDataReader sqliteDataReader = db.SelectWhere(TableName, new[] { "ID" }, new[] { ColumeName }, new[] { "=" }, new[] { value.ToString() });
        while (sqliteDataReader.Read())
        {
            t.Add(sqliteDataReader.GetInt32(0));
        }
        return (t);
    }
    /// <summary>
    /// Like ReadID, but returns the integer in ReadColumeName for each row that matches.
    /// </summary>
    List<int> ReadOtherColume(string TableName, string ReadColumeName, string ColumeName, int value)
    {
        List<int> t = new List<int>();
        SqliteDataReader sqliteDataReader = db.SelectWhere(TableName, new[] { ReadColumeName }, new[] { ColumeName }, new[] { "=" }, new[] { value.ToString() });
        while (sqliteDataReader.Read())
        {
            t.Add(sqliteDataReader.GetInt32(0));
        }
        return (t);
    }

    List<int> ReadIDBiggerThan(string TableName, string ColumeName, int value)
    {
        List<int> t = new List<int>();
        SqliteDataReader sqliteDataReader = db.SelectWhere(TableName, new[] { "ID" }, new[] { ColumeName }, new[] { ">" }, new[] { value.ToString() });
        while (sqliteDataReader.Read())
        {
            t.Add(sqliteDataReader.GetInt32(0));
        }
        return (t);
    }

    /// <summary>
    /// Both bounds are strict. With value1 = 2 and value2 = 5, only rows whose column holds 3 or 4
    /// match.
    /// </summary>
    List<int> ReadIDBetween(string TableName, string ColumeName, int value1, int value2)
    {
        List<int> t = new List<int>();
        SqliteDataReader sqliteDataReader = db.SelectWhere(TableName, new[] { "ID" }, new[] { ColumeName, ColumeName }, new[] { ">", "<" }, new[] { value1.ToString(), value2.ToString() });
        while (sqliteDataReader.Read())
        {
            t.Add(sqliteDataReader.GetInt32(0));
        }
        return (t);
    }

    public void WriteInt(string TableName, string ColumeName, int IDnumber, int Input)
    {
        db.UpdateInto(TableName, new[] { ColumeName }, new[] { Input.ToString() }, "ID", IDnumber.ToString());
    }

    void WriteNull(string TableName, string ColumeName, int IDnumber)
    {
        db.UpdateIntoNull(TableName, new[] { ColumeName }, "ID", IDnumber.ToString());
    }

    void WriteNulls(string TableName, string[] ColumNames, int IDnumber)
    {
        db.UpdateIntoNull(TableName, ColumNames, "ID", IDnumber.ToString());
    }

    /// <summary>
    /// Text columns are read as strings. When GetString throws, the value is read as a float and
    /// formatted. With several matching rows the last one wins, and null means no row matched.
    /// </summary>
    public string ReadString(string TableName, string ColumeName, int IDnumber)
    {
        string t = null;

        SqliteDataReader sqliteDataReader = db.SelectWhere(TableName, new[] { ColumeName }, new[] { "ID" }, new[] { "=" }, new[] { IDnumber.ToString() });
        while (sqliteDataReader.Read())
        {
            try
            {
                t = sqliteDataReader.GetString(0);
            }
            catch
            {
                t = sqliteDataReader.GetFloat(0).ToString();
            }
        }
        return t;
    }

    public void WriteString(string TableName, string ColumeName, int IDnumber, string Input)
    {
        db.UpdateInto(TableName, new[] { ColumeName }, new[] { Input }, "ID", IDnumber.ToString());
    }

    /// <summary>
    /// Counts rows through db.Count on the ID column and returns the first result, or 0 if the
    /// reader yields nothing.
    /// </summary>
    int CountID(string TableName)
    {
        int t = 0;
        SqliteDataReader sqliteDataReader = db.Count(TableName, "ID");
        while (sqliteDataReader.Read())
        {
            t = sqliteDataReader.GetInt32(0);
            return t;
        }
        return t;
    }

    int Count(string TableName, string ColumeName)
    {
        int t = 0;
        SqliteDataReader sqliteDataReader = db.Count(TableName, ColumeName);
        while (sqliteDataReader.Read())
        {
            t = sqliteDataReader.GetInt32(0);
            return t;
        }
        return t;
    }


    int Max(string TableName, string ColumeName)
    {
        int t = 0;
        SqliteDataReader sqliteDataReader = db.Max(TableName, ColumeName);
        while (sqliteDataReader.Read())
        {
            t = sqliteDataReader.GetInt32(0);
            return t;
        }
        return t;
    }

    /// <summary>
    /// Reads the first columes fields of the row as strings. A NULL field becomes an empty string
    /// through DBNull.ToString. If the ID is missing the list is empty.
    /// </summary>
    List<string> ReadLine(string TableName, int IDnumber, int columes)
    {
        List<string> t = new List<string>();
        SqliteDataReader sqliteDataReader = db.SelectWhere(TableName, new[] { "*" }, new[] { "ID" }, new[] { "=" }, new[] { IDnumber.ToString() });
        while (sqliteDataReader.Read())
        {
            for (int c = 0; c < columes; c++)
            {
                t.Add(sqliteDataReader.GetValue(c).ToString());
            }
        }
        return t;
    }

    /// <summary>
    /// True when the first column of the last reader row is nonzero. False when it is zero or when
    /// there are no rows.
    /// </summary>
    bool IDExist(string TableName, int ID)
    {
        bool t = false;
        SqliteDataReader sqliteDataReader = db.Exist(TableName, "ID", "ID", ID);
        while (sqliteDataReader.Read())
        {
            if (sqliteDataReader.GetInt32(0) == 0)
            {
                t = false;
            }
            else
            {
                t = true;
            }
        }
        return t;
    }
    
    public bool Exist(string TableName, string ColumName, int ID)
    {
        bool t = false;
        SqliteDataReader sqliteDataReader = db.Exist(TableName, ColumName, "ID", ID);
        while (sqliteDataReader.Read())
        {
            if (sqliteDataReader.GetInt32(0) == 0)
            {
                t = false;
            }
            else
            {
                t = true;
            }
        }
        return t;
    }


    void DeleteLine(string TableName, int ID)
    {
        db.Delete(TableName, new[] { "ID" }, new[] { ID.ToString() });
    }

    void InsertInto(string TableName, string[] strings)
    {
        db.InsertInto(TableName, strings);
    }
    void InsertID(string TableName, int ID)
    {
        db.InsertIntoSpecific(TableName, new[] { "ID" }, new[] { ID.ToString() });
    }

    void DeleteAll(string TableName)
    {
        db.DeleteContents(TableName);
    }

    DataTable ReadTable(string TableName)
    {
        return db.ReadTableIntoDT(TableName);
    }
    void WriteList(string TableName, string[] ColumeNames, string[] Values, int IDnumber)
    {
        db.UpdateInto(TableName, ColumeNames, Values, "ID", IDnumber.ToString());
    }

    /// <summary>
    /// Builds one "ID = x" condition per requested ID, all joined through SelectWhereOR. Results
    /// come back in reader order, with the same string-or-float fallback as ReadString.
    /// </summary>
    List<string> ReadListOfIDs(string TableName, string ColumeName, int[] IDs)
    {
        List<string> t = new List<string>();
        SqliteDataReader sqliteDataReader = db.SelectWhereOR(TableName
        , Enumerable.Repeat(ColumeName, IDs.Length).ToArray()
        , Enumerable.Repeat("ID", IDs.Length).ToArray()
        , Enumerable.Repeat("=", IDs.Length).ToArray()
        , IDs.Select(x => x.ToString()).ToArray());
        while (sqliteDataReader.Read())
        {
            try
            {
                t.Add(sqliteDataReader.GetString(0));
            }
            catch
            {
                t.Add(sqliteDataReader.GetFloat(0).ToString());
            }
        }
        return t;
    }

    void AddNewIntColumn(string TableName, string ColName)
    {
        db.InsertColumn(TableName, ColName, "int");
    }
    List<string> ReadTableNames(string TableName)
    {
        List<string> t = new List<string>();
        SqliteDataReader sqliteDataReader = db.ReadTableName();
        while (sqliteDataReader.Read())
        {
            try
            {
                t.Add(sqliteDataReader.GetString(0));
            }
            catch
            {
                t.Add(sqliteDataReader.GetFloat(0).ToString());
            }
        }
        return t;
    }

    /// <summary>
    /// Gathers every table name before dropping them, then rebuilds the full schema. The seed rows
    /// for CraftingList and user_data come back as well.
    /// </summary>
    public void DeleteAlltables()
    {
        List<string> t = new List<string>();
        SqliteDataReader sqliteDataReader = db.ReadTableName();
        while (sqliteDataReader.Read())
        {
            t.Add(sqliteDataReader.GetString(0));
        }
        db.DeleteAllTables(t);
        CreateAlltables();
    }
    public void DeleteFile()
    {
        // The connection is closed first so the file is not held open while it is deleted.
        CloseDB();
        File.Delete(FilePath + DBnameUser);
    }

    public void CloseDB()
    {
        // Exceptions are swallowed, so this also works when db is null or already closed.
        try
        {
            db.CloseSqlConnection();
        }
        catch { }
    }

    // CREATE DB

    void CreateNewUserDB()
    {
        db = new DbAccess("URI=file:" + FilePath + DBnameUser);
        CreateAlltables();
    }

    /// <summary>
    /// All columns are typed int except Name in stuff and PlayerName in user_data. The column
    /// counts here fix the row widths that the Read methods expect.
    /// </summary>
    void CreateAlltables()
    {
        string[] coloumnNames = new string[23];
        string[] coloumnKeys = new string[23];
        coloumnNames[0] = "ID";
        coloumnNames[1] = "AdvPlayed";
        // Advanture columns 2 to 15 are m0 to m13, and 16 to 20 are e0 to e4.
        for (int n = 0; n < 14; n++)
        {
            coloumnNames[2 + n] = "m" + n.ToString();
        }
        for (int n = 0; n < 5; n++)
        {
            coloumnNames[16 + n] = "e" + n.ToString();
        }
        coloumnNames[21] = "b0";
        coloumnNames[22] = "b1";
        for (int m = 0; m < 23; m++)
        {
            coloumnKeys[m] = "int";
        }
        db.CreateTable("Advanture", coloumnNames, coloumnKeys);

        db.CreateTable("CraftAvailable", new[] { "ID", "available" }, new[] { "int", "int" });

        db.CreateTable("CraftGearCodeAvailable", new[] { "ID", "furnace", "forge", "handwork", "magic" }, new[] { "int", "int", "int", "int", "int" });

        coloumnNames = new string[17];
        coloumnKeys = new string[17];
        coloumnNames[0] = "ID";
        int k = 1;
        // Produces 16 columns: each of the first four AF.ItemName entries with suffixes 0 to 3.
        // For example, with entry 0 the names are that entry followed by 0, 1, 2 and 3.
        for (int aa = 0; aa < 4; aa++)
        {
            for (int bb = 0; bb < 4; bb++)
            {
                coloumnNames[k] = AF.ItemName[aa] + bb.ToString();
                k++;
            }
        }
        for (int m = 0; m < 17; m++)
        {
            coloumnKeys[m] = "int";
        }
        db.CreateTable("CraftingList", coloumnNames, coloumnKeys);
        // Seeds rows 0 to 10 with zeros, matching the 11 slots of CraftList.
        for (int i = 0; i <= 10; i++)
        {
            InsertInto("CraftingList", new[] { i.ToString(), 0.ToString(), 0.ToString(), 0.ToString(), 0.ToString(), 0.ToString(), 0.ToString(), 0.ToString(), 0.ToString(), 0.ToString(), 0.ToString(), 0.ToString(), 0.ToString(), 0.ToString(), 0.ToString(), 0.ToString(), 0.ToString() });
        }


        coloumnNames = new string[9];
        coloumnKeys = new string[9];
        coloumnNames[0] = "ID";
        for (int m = 0; m < 9; m++)
        {
            coloumnKeys[m] = "int";
        }
        for (int m = 0; m < 8; m++)
        {
            coloumnNames[m + 1] = "Decoration" + m.ToString();
        }
        db.CreateTable("DecorationUsed", coloumnNames, coloumnKeys);


        coloumnKeys = new string[5];
        for (int m = 0; m < 5; m++)
        {
            coloumnKeys[m] = "int";
        }
        db.CreateTable("EnemyAvailable", new[] { "ID", "available", "item0", "item1", "item2" }, coloumnKeys);


        coloumnNames = new[] { "ID", "gearID", "ATKname", "MATKname", "ATKmin", "ATKmax", "magic", "magic_ATK_min", "magic_ATK_max", "crafter", "price" };
        coloumnKeys = new string[11];
        for (int m = 0; m < 11; m++)
        {
            coloumnKeys[m] = "int";
        }
        db.CreateTable("gear_onuse", coloumnNames, coloumnKeys);
        db.CreateTable("gear_storage", coloumnNames, coloumnKeys);
        // gear_temp has the same columns as the other gear tables plus OnUse, so its rows are one
        // field longer.
        coloumnNames = new[] { "ID", "gearID", "ATKname", "MATKname", "ATKmin", "ATKmax", "magic", "magic_ATK_min", "magic_ATK_max", "crafter", "price", "OnUse" };
        coloumnKeys = new string[12];
        for (int m = 0; m < 12; m++)
        {
            coloumnKeys[m] = "int";
        }
        db.CreateTable("gear_temp", coloumnNames, coloumnKeys);

        db.CreateTable("material", new[] { "ID", "number" }, new[] { "int", "int" });


        db.CreateTable("Mission", new[] { "ID", "mission" }, new[] { "int", "int" });


        coloumnNames = new string[14];
        coloumnNames[0] = "ID";
        // shop_item columns 1 to 6 are the first six AF.ItemName entries, and 7 to 11 are the
        // first five with "_user" appended.
        for (int ii = 0; ii < 6; ii++)
        {
            coloumnNames[ii + 1] = AF.ItemName[ii];
        }
        for (int ii = 0; ii < 5; ii++)
        {
            coloumnNames[ii + 7] = AF.ItemName[ii] + "_user";
        }
        coloumnNames[12] = "horse_item";
        coloumnKeys = new string[14];
        coloumnNames[13] = "horse_auto";
        for (int ii = 0; ii < 14; ii++)
        {
            coloumnKeys[ii] = "int";
        }
        db.CreateTable("shop_item", coloumnNames, coloumnKeys);


        coloumnKeys = new string[20];
        for (int ii = 0; ii < 20; ii++)
        {
            coloumnKeys[ii] = "int";
        }
        coloumnKeys[1] = "character(20)";
        db.CreateTable("stuff", new[] { "ID", "Name", "HP", "HP_EXP", "STR", "STR_EXP", "DEX", "DEX_EXP", "INT", "INT_EXP", "VIT", "VIT_EXP", "LUK", "LUK_EXP", "skill0", "skill1", "skill2", "skill3", "skill4", "skillLock" }, coloumnKeys);

        coloumnKeys = new string[59];
        for (int ii = 0; ii < 59; ii++)
        {
            coloumnKeys[ii] = "int";
        }
        coloumnNames = new string[59];
        coloumnNames[0] = "ID";
        // Columns are ID followed by stuff0 to stuff57. stuff_enemy and stuff_skill share this
        // layout.
        for (int ii = 0; ii < 58; ii++)
        {
            coloumnNames[ii + 1] = "stuff" + ii.ToString();
        }
        db.CreateTable("stuff_enemy", coloumnNames, coloumnKeys);
        db.CreateTable("stuff_skill", coloumnNames, coloumnKeys);

        coloumnKeys = new string[31];
        for (int ii = 0; ii < 31; ii++)
        {
            coloumnKeys[ii] = "int";
        }
        coloumnKeys[1] = "character(20)";
        db.CreateTable("user_data", new[] { "ID", "PlayerName", "tutorial", "money", "CraftingNumber", "DecorationLock", "storage", "BOSS", "Pet", "AdvChoice0", "AdvChoice1", "AdvChoice2", "AdvChoice3", "AdvChoice4", "AdvChoice5", "AdvChoice6", "AdvChoice7", "BossSkills0", "BossSkills1", "BossSkills2", "BossSkills3", "BossSkills4", "BossSkills5", "decoration_0", "decoration_1", "decoration_2", "decoration_3", "decoration_4", "decoration_5", "decoration_6", "decoration_7" }, coloumnKeys);

        // The only user_data row, ID 0. The six BossSkills columns start at -1 and everything else
        // starts at 0.
        InsertInto("user_data", new[] { 0.ToString(), 0.ToString(), 0.ToString(), 0.ToString(), 0.ToString(), 0.ToString(), 0.ToString(), 0.ToString(), 0.ToString(), 0.ToString(), 0.ToString(), 0.ToString(), 0.ToString(), 0.ToString(), 0.ToString(), 0.ToString(), 0.ToString(), (-1).ToString(), (-1).ToString(), (-1).ToString(), (-1).ToString(), (-1).ToString(), (-1).ToString(), 0.ToString(), 0.ToString(), 0.ToString(), 0.ToString(), 0.ToString(), 0.ToString(), 0.ToString(), 0.ToString() });

        // Replaces the seeded 0 in PlayerName with NULL.
        WriteNull("user_data", "PlayerName", 0);

    }

    // READ ALL

    void ReadMaterial()
    {
        DataTable dt = new DataTable();
        // A fresh array clears counts from any earlier load before the table is read.
        Material = new int[1002];
        dt = ReadTable("material");
        foreach (DataRow dr_tmpj in dt.Rows)
        {
            // For example, the row (5, 12) sets Material[5] = 12.
            Material[int.Parse(dr_tmpj[0].ToString())] = int.Parse(dr_tmpj[1].ToString());
        }
        for (int i = 0; i < Material.Length; i++)
        {
            // Negative stored counts are clamped to 0. The row (7, -3) leaves Material[7] at 0.
            if (Material[i] <= 0)
            {
                Material[i] = 0;
            }
        }
        dt.Clear();
    }

    void ReadUserData()
    {
        advchoice = new int[8];
        bossskills = new int[6];
        decoration = new int[8];
        List<string> tmp = new List<string>();
        // The row's index order is: 0 ID, 1 PlayerName, 2 tutorial, 3 money, 4 CraftingNumber, 5
        // DecorationLock, 6 storage, 7 BOSS, 8 Pet, 9-16 AdvChoice, 17-22 BossSkills, 23-30
        // decoration. Row 0 must exist, or indexing tmp throws.
        tmp = ReadLine("user_data", 0, 31);
        money = int.Parse(tmp[3]);
        tutorial = int.Parse(tmp[2]);
        craftnumber = int.Parse(tmp[4]);
        decorationlock = int.Parse(tmp[5]);
        storage = int.Parse(tmp[6]);
        PetID = int.Parse(tmp[8]);
        BossID = int.Parse(tmp[7]);
        for (int j = 0; j <= 7; j++)
        {
            advchoice[j] = int.Parse(tmp[9 + j]);
        }
        for (int j = 0; j <= 5; j++)
        {
            bossskills[j] = int.Parse(tmp[17 + j]);
        }
        for (int j = 0; j <= 7; j++)
        {
            decoration[j] = int.Parse(tmp[23 + j]);
        }
    }

    void ReadStorage()
    {
        DataTable dt = ReadTable("gear_storage");
        foreach (DataRow dr_tmp in dt.Rows)
        {
            List<string> tmp = new List<string>();
            // Starting at column 1 drops the stored ID. Each list's position in Storage comes from
            // the table's row order.
            for (int j = 1; j < dt.Columns.Count; j++)
            {
                tmp.Add(dr_tmp[j].ToString());
            }
            Storage.Add(tmp);
        }
        dt = ReadTable("gear_onuse");
        foreach (DataRow dr_tmp in dt.Rows)
        {
            List<string> tmp = new List<string>();
            for (int j = 1; j < dt.Columns.Count; j++)
            {
                tmp.Add(dr_tmp[j].ToString());
            }
            // The ID picks the slot in Onuse, so an ID of 290 or more would overflow the array.
            Onuse[int.Parse(dr_tmp[0].ToString())] = tmp;
        }
        dt = ReadTable("gear_temp");
        foreach (DataRow dr_tmp in dt.Rows)
        {
            List<string> tmp = new List<string>();
            for (int j = 1; j < dt.Columns.Count; j++)
            {
                tmp.Add(dr_tmp[j].ToString());
            }
            Temp[int.Parse(dr_tmp[0].ToString())] = tmp;
        }
    }


    void ReadCraftingList()
    {
        DataTable dt = ReadTable("CraftingList");
        foreach (DataRow dr_tmp in dt.Rows)
        {
            List<string> tmp = new List<string>();
            for (int j = 1; j < dt.Columns.Count; j++)
            {
                tmp.Add(dr_tmp[j].ToString());
            }
            CraftList[int.Parse(dr_tmp[0].ToString())] = tmp;
        }
        // Fills any slot 0 to 10 that had no row with 16 zeros, one for each non-ID column of
        // CraftingList.
        for (int j = 0; j <= 10; j++)
        {
            if (CraftList[j] == null)
            {
                CraftList[j] = new List<string>() { 0.ToString(), 0.ToString(), 0.ToString(), 0.ToString(), 0.ToString(), 0.ToString(), 0.ToString(), 0.ToString(), 0.ToString(), 0.ToString(), 0.ToString(), 0.ToString(), 0.ToString(), 0.ToString(), 0.ToString(), 0.ToString() };
            }
        }
    }

    void ReadStuff()
    {
        DataTable dt = ReadTable("stuff");
        foreach (DataRow dr_tmp in dt.Rows)
        {
            List<string> tmp = new List<string>();
            for (int j = 1; j < dt.Columns.Count; j++)
            {
                tmp.Add(dr_tmp[j].ToString());
            }
            Stuff[int.Parse(dr_tmp[0].ToString())] = tmp;
        }
        dt = ReadTable("stuff_enemy");
        foreach (DataRow dr_tmp in dt.Rows)
        {
            List<string> tmp = new List<string>();
            for (int j = 1; j < dt.Columns.Count; j++)
            {
                tmp.Add(dr_tmp[j].ToString());
            }
            StuffEnemy[int.Parse(dr_tmp[0].ToString())] = tmp;
        }
        dt = ReadTable("stuff_skill");
        foreach (DataRow dr_tmp in dt.Rows)
        {
            List<string> tmp = new List<string>();
            for (int j = 1; j < dt.Columns.Count; j++)
            {
                tmp.Add(dr_tmp[j].ToString());
            }
            StuffSkill[int.Parse(dr_tmp[0].ToString())] = tmp;
        }
    }

    void ReadAdvanture()
    {
        DataTable dt = ReadTable("Advanture");
        foreach (DataRow dr_tmp in dt.Rows)
        {
            List<string> tmp = new List<string>();
            for (int j = 1; j < dt.Columns.Count; j++)
            {
                tmp.Add(dr_tmp[j].ToString());
            }
            Advanture[int.Parse(dr_tmp[0].ToString())] = tmp;
        }
    }

    void ReadCraftAvailable()
    {
        DataTable dt = new DataTable();
        CraftAvailable = new bool[1001];
        dt = ReadTable("CraftAvailable");
        foreach (DataRow dr_tmpj in dt.Rows)
        {
            // Only a row's presence matters here. Its second column is ignored.
            CraftAvailable[int.Parse(dr_tmpj[0].ToString())] = true;
        }
        dt.Clear();
    }

    void ReadCraftGearCode()
    {
        DataTable dt = ReadTable("CraftGearCodeAvailable");
        foreach (DataRow dr_tmp in dt.Rows)
        {
            List<string> tmp = new List<string>();
            for (int j = 1; j < dt.Columns.Count; j++)
            {
                tmp.Add(dr_tmp[j].ToString());
            }
            CraftGearCodeAvailable[int.Parse(dr_tmp[0].ToString())] = tmp;
        }
    }

    void ReadDecoration()
    {
        DataTable dt = ReadTable("DecorationUsed");
        foreach (DataRow dr_tmp in dt.Rows)
        {
            List<string> tmp = new List<string>();
            for (int j = 1; j < dt.Columns.Count; j++)
            {
                tmp.Add(dr_tmp[j].ToString());
            }
            Decorations[int.Parse(dr_tmp[0].ToString())] = tmp;
        }
    }

    void ReadEnemyAvailable()
    {
        DataTable dt = ReadTable("EnemyAvailable");
        foreach (DataRow dr_tmp in dt.Rows)
        {
            List<string> tmp = new List<string>();
            for (int j = 1; j < dt.Columns.Count; j++)
            {
                tmp.Add(dr_tmp[j].ToString());
            }
            EnemyAvailable[int.Parse(dr_tmp[0].ToString())] = tmp;
        }
    }

    void ReadMission()
    {
        DataTable dt = new DataTable();
        // The table is indexed by ID into 1002 slots, and negatives are clamped to 0 as in
        // ReadMaterial.
        Mission = new int[1002];
        dt = ReadTable("Mission");
        foreach (DataRow dr_tmpj in dt.Rows)
        {
            Mission[int.Parse(dr_tmpj[0].ToString())] = int.Parse(dr_tmpj[1].ToString());
        }
        for (int i = 0; i < Mission.Length; i++)
        {
            if (Mission[i] <= 0)
            {
                Mission[i] = 0;
            }
        }
        dt.Clear();
    }

    void ReadShopItem()
    {
        DataTable dt = ReadTable("shop_item");
        foreach (DataRow dr_tmp in dt.Rows)
        {
            List<string> tmp = new List<string>();
            for (int j = 1; j < dt.Columns.Count; j++)
            {
                tmp.Add(dr_tmp[j].ToString());
            }
            ShopItem[int.Parse(dr_tmp[0].ToString())] = tmp;
        }
    }

    // WRITE ALL

    void WriteDB(string tablename, List<string>[] rows)
    {
        // Each non-null slot becomes a row whose first field is its index. For example, rows[3] =
        // ["a","b"] becomes ["3","a","b"]. Null slots produce no row.
        List<string[]> values = new List<string[]>();
        for (int m = 0; m < rows.Length; m++)
        {
            if (rows[m] != null)
            {
                string[] tmps = new string[rows[m].Count + 1];
                tmps[0] = m.ToString();
                for (int i = 0; i < rows[m].Count; i++)
                {
                    tmps[i + 1] = rows[m][i];
                }
                values.Add(tmps);
            }
        }
        db.InsertIntoMany(tablename, values);
    }

    void WriteShopItem()
    {
        WriteDB("shop_item", ShopItem);
    }

    void WriteEnemyAvailable()
    {
        WriteDB("EnemyAvailable", EnemyAvailable);
    }

    void WriteDecoration()
    {
        WriteDB("DecorationUsed", Decorations);
    }

    void WriteCraftGearCode()
    {
        WriteDB("CraftGearCodeAvailable", CraftGearCodeAvailable);
    }

    void WriteMaterial()
    {
        List<string[]> values = new List<string[]>();
        for (int m = 0; m < Material.Length; m++)
        {
            // Only positive counts are written, so an ID at 0 produces no row. On reload that ID
            // reads back as 0 anyway.
            if (Material[m] > 0)
            {
                string[] tmps = new string[2];
                tmps[0] = m.ToString();
                tmps[1] = Material[m].ToString();
                values.Add(tmps);
            }
        }
        db.InsertIntoMany("material", values);
    }

    void WriteMission()
    {
        List<string[]> values = new List<string[]>();
        for (int m = 0; m < Mission.Length; m++)
        {
            if (Mission[m] > 0)
            {
                string[] tmps = new string[2];
                tmps[0] = m.ToString();
                tmps[1] = Mission[m].ToString();
                values.Add(tmps);
            }
        }
        db.InsertIntoMany("Mission", values);
    }

    void WriteUserData()
    {
        // The labels line up with mvalues position for position. PlayerName, BOSS and Pet are not
        // listed, so this update leaves those columns as stored.
        string[] mlabels = new[] { "tutorial", "money", "CraftingNumber", "DecorationLock", "storage", "AdvChoice0", "AdvChoice1", "AdvChoice2", "AdvChoice3", "AdvChoice4", "AdvChoice5", "AdvChoice6", "AdvChoice7", "BossSkills0", "BossSkills1", "BossSkills2", "BossSkills3", "BossSkills4", "BossSkills5", "decoration_0", "decoration_1", "decoration_2", "decoration_3", "decoration_4", "decoration_5", "decoration_6", "decoration_7" };
        string[] mvalues = new[] { tutorial.ToString(), money.ToString(), craftnumber.ToString(), decorationlock.ToString(), storage.ToString(), advchoice[0].ToString(), advchoice[1].ToString(), advchoice[2].ToString(), advchoice[3].ToString(), advchoice[4].ToString(), advchoice[5].ToString(), advchoice[6].ToString(), advchoice[7].ToString(), bossskills[0].ToString(), bossskills[1].ToString(), bossskills[2].ToString(), bossskills[3].ToString(), bossskills[4].ToString(), bossskills[5].ToString(), decoration[0].ToString(), decoration[1].ToString(), decoration[2].ToString(), decoration[3].ToString(), decoration[4].ToString(), decoration[5].ToString(), decoration[6].ToString(), decoration[7].ToString() };
        WriteList("user_data", mlabels, mvalues, 0);
    }

    void WriteStorage()
    {
        List<string[]> values = new List<string[]>();
        // The list position becomes the ID. Storage[0] is written with ID 0, Storage[1] with ID 1,
        // and so on.
        for (int m = 0; m < Storage.Count; m++)
        {
            if (Storage[m] != null)
            {
                string[] tmps = new string[Storage[m].Count + 1];
                tmps[0] = m.ToString();
                for (int i = 0; i < Storage[m].Count; i++)
                {
                    tmps[i + 1] = Storage[m][i];
                }
                values.Add(tmps);
            }
        }
        db.InsertIntoMany("gear_storage", values);
        WriteDB("gear_onuse", Onuse);
        WriteDB("gear_temp", Temp);
    }

    void WriteCraftingList()
    {
        WriteDB("CraftingList", CraftList);
    }

    void WriteStuff()
    {
        WriteDB("stuff", Stuff);
        WriteDB("stuff_enemy", StuffEnemy);
        WriteDB("stuff_skill", StuffSkill);
    }

    void WriteAdvanture()
    {
        WriteDB("Advanture", Advanture);
    }

    void WriteCraftAvailable()
    {
        // Inserts (i, 0) only for entries that are true and not already in the table. An entry set
        // to false is not removed from the table here.
        for (int i = 0; i < CraftAvailable.Length; i++)
        {
            if (CraftAvailable[i] && !IDExist("CraftAvailable", i))
            {
                InsertInto("CraftAvailable", new[] { i.ToString(), 0.ToString() });
            }
        }
    }

    /// <summary>
    /// Fills every in-memory field from the open connection. The order among these reads does not
    /// matter, because each one touches only its own table and field.
    /// </summary>
    public void ReadAll()
    {
        ReadMaterial();
        ReadUserData();
        ReadStorage();
        ReadCraftingList();
        ReadStuff();

        ReadAdvanture();
        ReadCraftAvailable();
        ReadCraftGearCode();
        ReadDecoration();
        ReadEnemyAvailable();
        ReadMission();
        ReadShopItem();
    }

    public void SaveAll()
    {
        // Reopening first gives the writes a fresh connection. CloseDB ignores any error if it was
        // already closed.
        CloseDB();
        OpenDB();
        saving = true;
        WriteMaterial();
        WriteUserData();
        WriteStorage();
        WriteCraftingList();
        WriteStuff();

        WriteAdvanture();
        WriteCraftAvailable();
        WriteCraftGearCode();
        WriteDecoration();
        WriteEnemyAvailable();
        WriteMission();
        WriteShopItem();
        saving = false;
        // The connection is closed after saving, so reads made afterwards need OpenDB called
        // first.
        CloseDB();
    }

    void OnDestroy()
    {
        // Releases the SQLite connection when the component is destroyed.
        CloseDB();
    }

}
