using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Global access point: OnEnable copies the inspector references into statics, so other scripts can
/// use AF.X only once this has run.
/// </summary>
public class AF : MonoBehaviour {

	public static string[] ItemName = new string[]{
		"furnace",		//熔炉
		"forge",		//锻造台
		"handwork",		//手工台
		"magic",		//魔石鉴定台
		"horse",		//马厩
		"chest",		//宝箱检定
		"others"		//其他设施
	};

	//魔石颜色(火/冰/风/地/光/暗)
	public static Color[] MagicColor= new Color[]{
		new Color(255,78,69,255),		//Fire
		new Color(48,137,224,255),		//Ice
		new Color(150,222,118,255),		//Wind
		new Color(154,84,0,255),		//Earth
		new Color(250,252,160,255),		//Light
		new Color(175,119,249,255)		//Dark
	};

	public static bool shop_running;
	public static bool Dragable;
	public static bool OnAdvanturePage;

	public static MyDbpass_Sys Sys;
	public static MyDbpass_User User;
	public static fomula fomula;
	public static ItemList item;
	public static MainControl MC;
	public static StuffDBmanager StuffDB;
	public static RollSkill RS;
	public static EventControl EC;
	public static AudioControl AC;
	public static Achievement ach;

	public MyDbpass_Sys usingSys;
	public MyDbpass_User usingUsers;
	public fomula usingFomula;
	public ItemList usingItemlist;
	public MainControl MainControl;
	public UI_shop Shop_UI;
	public static UI_shop UI_s;
	public StuffDBmanager usingStuffdbmanager;
	public EventControl eventcontrol;
	public AudioControl usingAC;
	public Achievement usingach;

	/// <summary>
	/// Indexed by LanguageSetting; must stay parallel to Lang.
	/// </summary>
	public static string[] Language = new string[]{
		"english",
		"chinese",
		"tw_chinese",
		"japanese"
	};

	public static string[] Lang =new string[]{
		"_en",
		"_cn",
		"_tw",
		"_jp"
	};

	public static string[] Element=new string[]{
		"fire",
		"ice",
		"wind",
		"earth",
		"light",
		"dark"
	};

	//武器分类
	public static int[] GearCode=new int[]{
		0,		//指挥刀
		201,	//巨剑
		271,	//盾
		301,	//大剑
		351,	//大盾
		401,	//战斧
		451,	//匕首
		501,	//法杖
		551,	//战棍
		601,	//长弓
		651,	//弓
		701,	//箭矢
		800,	//防具
		1001,	//饰品
		1101	//魔石
	};

	public static int[] SkillCode=new int[]{
		0,
		101,	//技能1暂定
		201,	//技能2暂定
		401,	//技能3
		501,	//技能4
		600		//技能5
	};

	//冒险区域难度分类
	public static int[] AdvCode=new int[]{
		0,
		10,
		15,	
		20,	
		25,
		30,	
		50
	};

	//冒险背景区间
	public static int[] AdvBG=new int[]{
		0,	//BG1
		7,	//BG2
		13,	//BG3
		20,	//BG4
		26,	//BG5
		32,	//BG6
		38,	//BG7
		44,	//BG8
		51	//BG9
	};

	//冒险材料分类
	public static int[] AdvMaterial=new int[]{
		0,	//属性碎片
		3,	//属性小块
		6	//属性大块
	};

	//马房可用空间比例
	public static int[] HorseSize=new int[]{
		20,	//小马
		40,	//中马
		80,	//大马
	};

	//敌人掉落碎片概率（非当前冒险区间以下将产出碎片）
	public static int[] EnemyDropRate=new int[]{
		30,	//属性碎片
		10,	//属性小块
		5	//属性大块	
	};

	//伐木场掉落碎片概率（非当前冒险区间以下将产出碎片）
	public static int[] TreeDropRate=new int[]{
		100,//属性碎片
		20,	//属性小块
		5	//属性大块	
	};

	//矿洞掉落概率
	public static int[] MineDropRate=new int[]{
		100,//属性碎片
		20,	//属性小块
		5	//属性大块	
	};

	//宝箱掉落概率
	public static int[] ChestDropRate=new int[]{
		100,//属性碎片
		20,	//属性小块
		5	//属性大块	
	};

	/// <summary>
	/// The databases are connected before shop_running is set, so a drag cannot start before the
	/// data is ready.
	/// </summary>
	void OnEnable(){
		//监测技能随机数
		RS=gameObject.AddComponent<RollSkill>();

		//选择语言
		LanguageSetting=PlayerPrefs.GetInt ("language");
		
		Sys = usingSys;
		User = usingUsers;

		// The "Player" preference picks the save slot by its index into MYDBName.
		User.DBnameUser=MYDBName[PlayerPrefs.GetInt ("Player")];

		Sys.ConnectDB ();
		User.ConnectDB ();

		item=usingItemlist;
		fomula=usingFomula;
		UI_s = Shop_UI;
		MC = MainControl;
		StuffDB=usingStuffdbmanager;
		EC=eventcontrol;
		AC = usingAC;
		ach = usingach;

		shop_running = true;
	}

	public static int LanguageSetting;

	public List<string> MYDBName;
}
