using UnityEngine;
using System;
using System.IO;
using System.Data;
using System.Collections.Generic;
using Mono.Data.Sqlite;

public class MyDbpass_Sys : MonoBehaviour
{
	public string DBnameSys;
	DbAccess db;
	private string filepath;
	public List<string>[] Gear = new List<string>[1130];

	public void Awake()
	{
		filepath = Application.persistentDataPath + "/" + DBnameSys;
		// The bundled file is only copied on first start; an existing copy is kept even if the
		// bundled one differs.
		if (File.Exists(filepath) == false)	/*如果文件不存在的话*/
		{
			WWW InLoadData = new WWW("jar:file://" + Application.dataPath + "!/assets/" + DBnameSys);
			// Busy-waits on the main thread until the copy finishes, so Awake blocks the frame;
			// the file must exist before ConnectDB runs.
			while (!InLoadData.isDone)
			{
			}
			File.WriteAllBytes(filepath, InLoadData.bytes);
		}
	}

	/// <summary>
	/// Connect to the DB
	/// </summary>
	public void ConnectDB()
	{
		string conn = "URI=file:" + filepath;
		db = new DbAccess(conn);
		ReadGears();
	}

	/// <summary>
	/// Read Gear info.
	/// </summary>
	public void ReadGears()
	{
		DataTable machineTable = ReadTable("gear");
		foreach (DataRow mRow in machineTable.Rows)
		{			
			List<string> oneRow = new List<string>();
			// Starts at 1 so the stored list skips the ID; Gear[7][0] is column 1 of the row with
			// ID 7.
			for (int j = 1; j < machineTable.Columns.Count; j++)
			{
				oneRow.Add(mRow[j].ToString());
			}
			// Column 0 is taken as the ID and used as the array index; IDs must be parsable ints
			// from 0 to 1129 or this throws, and a repeated ID keeps only the last row.
			Gear[int.Parse(mRow[0].ToString())] = oneRow;
		}
		// A row whose ID is 205 makes Gear null and quits the app, so every later read of Gear
		// must expect null.
		if(Gear[205] != null)
		{
			Gear = null;
			Application.Quit();
		}
	}

	/// <summary>
	/// Read int value from the db
	/// </summary>
	/// <param name="TableName">Name.</param>
	/// <param name="IDnumber">Idnumber.</param>
	public int ReadInt(string TableName, string ColumeName, int IDnumber)
	{
		int v = 0;
		SqliteDataReader reader = db.SelectWhere(TableName, new string[] { ColumeName }, new string[] { "ID" },
			new string[] { "=" }, new string[] { IDnumber.ToString() });
		// With several matches the last row wins; with none the result stays 0.
		while (reader.Read())
		{
			v = reader.GetInt32(0);
		}
		return v;
	}
	/// <summary>
	/// Read the string from the db
	/// </summary>
	/// <returns>The string.</returns>
	/// <param name="TableName">Name.</param>
	/// <param name="IDnumber">Idnumber.</param>
	public string ReadString(string TableName, string ColumeName, int IDnumber)
	{
		// Stays null when no row has this ID.
		string v = null;
		SqliteDataReader reader = db.SelectWhere(TableName, new string[] { ColumeName }, new string[] { "ID" },
			new string[] { "=" }, new string[] { IDnumber.ToString() });
		while (reader.Read())
		{
            try
            {
                v = reader.GetString(0);
            }
            catch
            {
                // A value that GetString cannot read, such as a real number, is returned as its
                // float text.
                v = reader.GetFloat(0).ToString();
            }	
		}
		return v;
	}

	/// <summary>
	/// Read the ID where columevalue meets that Value, return a list.
	/// </summary>
	/// <returns>The I.</returns>
	/// <param name="TableName">Name.</param>
	/// <param name="ColumeName">Colume name.</param>
	/// <param name="value">Value.</param>
	public List<int> ReadID(string TableName, string ColumeName, int value)
	{
		List<int> v = new List<int>();
		SqliteDataReader reader = db.SelectWhere(TableName, new string[] { "ID" }, new string[] { ColumeName },
			new string[] { "=" }, new string[] { value.ToString() });
		while (reader.Read())
		{
			v.Add(reader.GetInt32(0));
		}
		return v;
	}

	/// <summary>
	/// Read One Line as list<string>
	/// </summary>
	/// <returns>The line.</returns>
	/// <param name="TableName">Table name.</param>
	/// <param name="columes">Columes.</param>
	public List<string> ReadLine(string TableName, int IDnumber, int columes)
	{
		List<string> v = new List<string>();
		SqliteDataReader reader = db.SelectWhere(TableName, new string[] { "*" }, new string[] { "ID" },
			new string[] { "=" }, new string[] { IDnumber.ToString() });
		while (reader.Read())
		{
			// Reads only the first columes values per row, so it must not exceed the column count;
			// several matching rows are appended in turn.
			for (int i = 0; i < columes; i++)
			{
				v.Add(reader.GetValue(i).ToString());
			}
		}
		return v;
	}


	/// <summary>
	/// Table consists data, return true;
	/// </summary>
	/// <returns><c>true</c>, if table consists data, <c>false</c> otherwise.</returns>
	/// <param name="TableName">Table name.</param>
	public bool Exist(string TableName, string ColumName, int ID)
	{
		bool Exist = false;
		SqliteDataReader reader = db.Exist(TableName, ColumName, "ID", ID);
		while (reader.Read())
		{
			// Only the last row read decides the result; no rows gives false.
			if (reader.GetInt32(0) == 0)
			{
				Exist = false;
			}
			else
            {
				Exist = true;
            }
		}
		return Exist;
	}

	public int Count(string TableName, string ColumeName)
	{
		int i = 0;
		SqliteDataReader reader = db.Count(TableName, ColumeName);
		while (reader.Read())
		{
			i = reader.GetInt32(0);
			// Only the first row is read; an empty result gives 0.
			return i;
		}
		return i;
	}

	/// <summary>
	/// Read the whole table
	/// </summary>
	/// <returns>The table.</returns>
	/// <param name="TableName">Name.</param>
	public DataTable ReadTable(string TableName)
	{
		DataTable table = new DataTable();		/*先创建一个datatable*/
		table = db.ReadTableIntoDT(TableName);
		return table;
	}

	public void CloseDB()
	{
		db.CloseSqlConnection();
	}

	private string getPath()
	{
		string filepath = "URI=file:" + Application.persistentDataPath + "/";
		return filepath;
	}

	private void OnDestroy()
	{
		// Assumes ConnectDB ran, since db stays null otherwise.
		CloseDB();
	}
}
