using System.Collections.Generic;

/// <summary>
/// One fighter of an adventure, staff or enemy. A class, so the fight code can hold the same
/// fighter under several names and change it through parameters.
/// </summary>
public class StuffClass {
	public bool Stuff;				//true = 员工, false = 敌人
	public int StuffID;				//员工ID，或敌人ID
	public string Name;
	public string PlainName;
	public bool BOSS;

	//0 HP, 1 STR, 2 DEX, 3 INT, 4 VIT, 5 LUK
	public int[] Attribute = new int[6];
	public int[] Attribute_o = new int[6];		//不含装备的原始属性
	public int HP;

	//左手(0)与右手(1)
	public int ATKmin0, ATKmax0, ATKmin1, ATKmax1;
	public int MATKmin0, MATKmax0, MATKmin1, MATKmax1;
	public int magic0, magic1;					//0 无, 1-6 火/冰/风/地/光/暗
	public bool LeftShield, RightShield;

	public int DEFmin, DEFmax;
	//每个属性的魔防 (element-1)
	public List<int> MDEFmin = new List<int>{ 0, 0, 0, 0, 0, 0 };
	public List<int> MDEFmax = new List<int>{ 0, 0, 0, 0, 0, 0 };

	//状态剩余回合数，>0 = 生效
	public int[] Statu = new int[35];

	//普攻与每个战斗技能的权重
	public float AttackRate = 50;
	public float SkillRate = 10;
	public int CurrentSkill = -1;
	public List<int> skills = new List<int>();

	public bool steal;
	public bool skill269;
}
