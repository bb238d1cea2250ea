using System.Collections.Generic;

/// <summary>
/// One craft station as ResetCraftTables records it: its code and slot, its CraftControl, its
/// worker (StuffID 0 = nobody) and the worker's five skill slots (null when nobody works there).
/// </summary>
public class CraftTableClass
{
    public int ItemCode;
    public int ItemID;
    public CraftControl CC;
    public int StuffID;
    public List<int> StuffSkills;
}
