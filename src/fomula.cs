/*
 * Holds the numeric rules for crafting and combat as public methods on a MonoBehaviour. They read
 * shared tables through the static AF class: AF.Sys.Gear rows give base gear values, AF.User.Stuff
 * rows give material values, AF.User.bossskills gives skill levels and AF.GearCode gives ID range
 * boundaries. In crafting, a multiplier from LukRateCalculate feeds ATKcalculate, MATKcalculate or
 * the two ring methods, which fill attack ranges through ref parameters. GearNameSetter must run
 * on a GearClass before GearNameGenerater, because the generator decodes the ATKname and MATKname
 * indices the setter writes. Combat methods take two StuffClass fighters, and DamageCalculate adds
 * MagicMeleeDamageCalculate for its magic part.
 */
using UnityEngine;
using System.Collections.Generic;

public class fomula : MonoBehaviour {

	public fomula()
	{
	}

	/// <summary>
	/// Divides WaitingTime by 1 plus StuffPoint/100 as a float, so 100 points halve the time:
	/// StuffPoint 100 and WaitingTime 60 give 60 / 2 = 30, and 0 points leave it unchanged.
	/// </summary>
	public float craftspeed(int StuffPoint,int WaitingTime)
	{
		return WaitingTime / (StuffPoint / 100f + 1); 
	}

	/// <summary>
	/// Writes ATKname and, when magic is nonzero, MATKname onto the gear as indices into the
	/// Nametitle string tables. It compares the rolled ranges with the base values in columns 9 and
	/// 10 of the gear's AF.Sys.Gear row. IDs in the AF.GearCode[10]..[11] range or from 801 to 849
	/// use banded indices; all other gear uses ratio bands where a lower index means a stronger
	/// roll.
	/// </summary>
	public void GearNameSetter(ref GearClass gear)
	{
		//攻守一體
		if ((gear.gearID < AF.GearCode[11] && gear.gearID >= AF.GearCode[10]) || (gear.gearID >= 801 && gear.gearID < 850))
		{
			//攻擊修飾
			int MinATK = gear.ATKmin;
			int MaxATK = gear.ATKmax;
			int baseATK = int.Parse(AF.Sys.Gear[gear.gearID][9]);  
			// The band steps up by one for each further multiple of the base: below base gives -1,
			// and base 10 with MaxATK 25 gives 1 because 25 is under 30.
			int index = 0;
			if (MaxATK < baseATK)
				index = -1;
			else if(MaxATK < baseATK * 2)
				index = 0;
			else if(MaxATK < baseATK * 3)
				index = 1;
			else if(MaxATK < baseATK * 4)
				index = 2;
			else
				index = 3;  //超破攻
			// The index packs band and minimum as 30 + index*6 + ATKmin, so band 1 with ATKmin 2
			// gives 38. GearNameGenerater later subtracts ATKmin and 30 to get the band back.
			if (index == -1)
				gear.ATKname = 9;
			else
				gear.ATKname = 30 + index * 6 + MinATK;
			//魔攻修飾
			if(gear.magic != 0)
			{
				// Magic bands step by half the base up to 4, e.g. base 20 and max 45 give index 2,
				// since 45 is below 50 but not below 40.
				int baseMATK = int.Parse(AF.Sys.Gear[gear.gearID][10]);
				MinATK = gear.mATK_min;
				MaxATK = gear.mATK_max;
				index = 0;
				if (MaxATK < baseMATK)
					index = -1;
				else if(MaxATK < baseMATK * 1.5)
					index = 0;
				else if(MaxATK < baseMATK * 2)
					index = 1;
				else if(MaxATK < baseMATK * 2.5)
					index = 2;
				else if(MaxATK < baseMATK * 3)
					index = 3;  
				else
					index = 4;  //超破攻
				// Each band holds six entries, one per magic type, placed at index*6 + magic - 1.
				// The value 99 marks a roll below base, and the generator then reads entry 10 of
				// the ATK table instead.
				if(index == -1)
					gear.MATKname = 99;
				else
					gear.MATKname = index * 6 + gear.magic - 1;
			}
		}
		//僅攻
		else
		{
			//修飾確認
			int baseATK = int.Parse(AF.Sys.Gear[gear.gearID][9]);  
			// Ratios are computed in float so that ATKmin 15 over base 10 compares as 1.5, not as
			// the integer 1. Minimums of at least twice the base take names 0 to 2, chosen by the
			// max ratio.
			if((float)gear.ATKmin / (float)baseATK >= 2)  {
				if((float)gear.ATKmax / (float)baseATK >= 3)
					gear.ATKname = 0;
				else if((float)gear.ATKmax / (float)baseATK >= 2.5f)
					gear.ATKname = 1;
				else 
					gear.ATKname = 2;
			}
			else if((float)gear.ATKmin / (float)baseATK >= 1.5f)  {
				// Minimums between 1.5 and 2 times the base take names 3 to 5, again chosen by the
				// max ratio.
				if((float)gear.ATKmax / (float)baseATK >= 2.5f)
					gear.ATKname = 3;
				else if((float)gear.ATKmax / (float)baseATK >= 2)
					gear.ATKname = 4;
				else 
					gear.ATKname = 5;
			}
			else if (gear.ATKmin < baseATK)  {
				// This branch is reached only when the min ratio is under 1.5, so it catches a
				// minimum below base. Entry 9 also adds no quality in GearNameGenerater.
				gear.ATKname = 9;
			}
			else if ((float)gear.ATKmax / (float)baseATK >= 2) {
				// Minimums from 1 to 1.5 times the base take names 6 to 8 by max ratio: base 10,
				// ATKmin 12 and ATKmax 17 give 7.
				gear.ATKname = 6;
			}
			else if ((float)gear.ATKmax / (float)baseATK >= 1.5f) {
				gear.ATKname = 7;
			}
			else 
				gear.ATKname = 8;
			
			//魔攻修飾
			if(gear.magic == 0)
				return;
			// This branch bands on mATK_min using strict greater-than, six entries apart plus
			// magic - 1. Magic 3 with a ratio of 1.6 gives 2 + 12 = 14.
			int baseMATK = int.Parse(AF.Sys.Gear[gear.gearID][10]);  
			if(gear.mATK_min < baseMATK)
				gear.MATKname = 99;
			else if((float)gear.mATK_min / (float)baseMATK > 2)
				gear.MATKname = gear.magic - 1 + 24;
			else if((float)gear.mATK_min / (float)baseMATK > 1.75f)
				gear.MATKname = gear.magic - 1 + 18;
			else if((float)gear.mATK_min / (float)baseMATK > 1.5f)
				gear.MATKname = gear.magic - 1 + 12;
			else if((float)gear.mATK_min / (float)baseMATK > 1.25f)
				gear.MATKname = gear.magic - 1 + 6;
			else 
				gear.MATKname = gear.magic - 1;
		}
	}

	/// <summary>
	/// Builds the display name from the magic prefix, the attack prefix and the gear name in column
	/// 1 + LanguageSetting. It wraps the name in a Unity rich-text color tag chosen by a quality
	/// score summed from the two prefix indices.
	/// </summary>
	public string GearNameGenerater(GearClass gear)
	{
		string gearName;
		int quality = 0;
		string MATKname;
		// With no magic the prefix stays null. C# string concatenation treats a null as empty, so
		// the name starts with the attack prefix.
		if(gear.magic == 0)
			MATKname = null;
		else if(gear.MATKname == 99)
			MATKname = AF.Sys.ReadString("Nametitle","ATK" + AF.Lang[AF.LanguageSetting],10);
		else 
		{
			MATKname = AF.Sys.ReadString("Nametitle","MATK" + AF.Lang[AF.LanguageSetting],gear.MATKname);
			// Recovers the magic band as (MATKname - magic + 1) / 6 and adds one point. MATKname
			// 14 with magic 3 gives 12/6 + 1 = 3 quality.
			quality += (gear.MATKname - gear.magic + 1) / 6 + 1;
		}

		//攻守一體
		if((gear.gearID < AF.GearCode[11] && gear.gearID >= AF.GearCode[10])|| (gear.gearID >= 801 && gear.gearID < 850))
		{
			int MinATK = gear.ATKmin;
			// Undoes the packing done by GearNameSetter: ATKname 38 with ATKmin 2 gives (38 - 2 -
			// 30)/6 + 1 = 2 quality.
			if(gear.ATKname != 9)
				quality += (gear.ATKname - MinATK - 30) / 6 + 1;
		}
		else  
		{
			// Entries 0 to 8 score (9 - ATKname)/2 rounded half up, so entry 0 scores 5 and entry
			// 8 scores 1.
			if(gear.ATKname != 9)
				quality += (int)((9 - gear.ATKname) / 2f + 0.5f);
		}
		gearName = MATKname + AF.Sys.ReadString("Nametitle","ATK" + AF.Lang[AF.LanguageSetting],gear.ATKname) + AF.Sys.Gear[gear.gearID][1 + AF.LanguageSetting];

		// Quality of 8 or more gives orange, 6 or 7 yellow, 4 or 5 blue, 2 or 3 white and below 2
		// silver. A total of 5 is therefore blue.
		if(quality >= 8)
			gearName = "<color=#ff8000ff>" + gearName + "</color>";
		else if(quality >= 6)
			gearName = "<color=#ffff00ff>" + gearName + "</color>";
		else if(quality >= 4)
			gearName = "<color=#0000ffff>" + gearName + "</color>";
		else if(quality >= 2)
			gearName = "<color=#ffffffff>" + gearName + "</color>";
		else 
			gearName = "<color=#c0c0c0ff>" + gearName + "</color>";

		return gearName;
	}

	/// <summary>
	/// Returns the multiplier that the stat and quantity methods scale by. Tutorial state 4 fixes
	/// it at 1 and skips the roll.
	/// </summary>
	public float LukRateCalculate(int stuffID)
	{
		if(AF.User.tutorial == 4)
			return 1;
		float LUKrate = 0;
		int stuffluk =int.Parse(AF.User.Stuff[stuffID][11]);
		// An integer Random.Range excludes its upper bound, so rn is a whole number from 0 to 1999
		// stored as a float.
		float rn = UnityEngine.Random.Range(0,2000);   //rn為 0~2000之間的隨機取數，模擬機率
		int up1 = 20;		//永久提升中上機率
		int up2 = 200;		//永久提升超神機率
		int down = 1800;	//永久提升中下機率
		// A skill level L multiplies both upper thresholds by L + 2, e.g. level 1 turns up1 into
		// 60 and up2 into 600.
		if(AF.User.bossskills[2] >= 0)  //等級3工匠技能，中上與超下機率攜帶有等級兩倍加成
		{
			int level = AF.User.bossskills[2];
			up1 *= (level + 2);
			up2 *= (level + 2);
		}
		// The checks run top to bottom, so a roll that meets both of the first two tests takes the
		// higher tier. With luck 110 and no skill, rn up to 40 gives 1.7–2, up to 310 gives
		// 1.3–1.5, and 1820 or more gives 0–0.2. Everything else gives 0.85–1.15.
		if(rn <= stuffluk / 5.5 + up1)
			LUKrate = UnityEngine.Random.Range(1.7f,2);
		else if(rn <= stuffluk + up2)
			LUKrate = UnityEngine.Random.Range(1.3f,1.5f);
		else if(rn >= (down + stuffluk / 5.5f))
			LUKrate = UnityEngine.Random.Range(0f,0.2f);
		else
			LUKrate = UnityEngine.Random.Range(0.85f,1.15f);

		return LUKrate;
	}

	/// <summary>
	/// Fills atkmin and atkmax from the gear base in column 9 and the material's attack, both
	/// scaled by LUKrate. It caps them at LimitMin and LimitMax times the base, then applies the
	/// station bonus chosen by cc.ItemCode.
	/// </summary>
	public void ATKcalculate(int gearID,int stuffID,int ItemLevel,float LUKrate ,ref int atkmin,ref int atkmax,CraftControl cc )
	{
		int type = int.Parse(AF.Sys.Gear[gearID][0]);		//類型 ，1 為指定類型， 0 為萬用類型
		int ATKpositin;		//攻數值在材料中的位置
		if(type == 0)
			ATKpositin = 9;
		else
		{
			// Type 0 reads material column 9, and a type t reads column 1 + 2t, so type 2 reads
			// column 5.
			ATKpositin = 1 + type * 2;
		}
		int stuffNormalATK = int.Parse(AF.User.Stuff[stuffID][ATKpositin]);
		
		float oa;  
		float ob;
		// Level factors: oa weights the material attack into the minimum and ob weights material
		// column 11 into the spread. An unknown level gives zero for both, leaving only base times
		// LUKrate.
		switch(ItemLevel)
		{
		case 0:		//初級
			oa = 0.5f;
			ob = 0.5f;
			break;
		case 1:		//中級
			oa = 0.75f; 
			ob = 0.75f;
			break;
		case 2:		//高級
			oa = 0.75f;
			ob = 1f;
			break;
		case 3:		//高級貴金屬
			oa = 1f;
			ob = 0.75f;
			break;
		default:
			oa = 0;
			ob = 0;
			break;
		}
		
		// Example: base 10, material attack 40, level 1 and luck 1 give 10 + 30 = 40, which is
		// then capped at 10 * LimitMin.
		atkmin = (int)(float.Parse(AF.Sys.Gear[gearID][9]) * LUKrate) +(int)(stuffNormalATK * oa *LUKrate);
		if(atkmin >= int.Parse(AF.Sys.Gear[gearID][9]) * cc.csi.LimitMin)
			atkmin = int.Parse(AF.Sys.Gear[gearID][9]) * cc.csi.LimitMin;
		// The maximum is the capped minimum plus the material's column 11 times ob and LUKrate,
		// and it is capped separately.
		atkmax = atkmin + (int)(float.Parse(AF.User.Stuff[stuffID][11]) * ob *LUKrate);
		if(atkmax >= int.Parse(AF.Sys.Gear[gearID][9]) * cc.csi.LimitMax)
			atkmax = int.Parse(AF.Sys.Gear[gearID][9]) * cc.csi.LimitMax;
		// The caps are applied before this bonus, so the forge or craft-table factor scales the
		// already capped values.
		if(cc.ItemCode == 1)  //鑄爐加成
		{
			atkmin = (int)(atkmin * cc.csi.ForgeAdd);
			atkmax = (int)(atkmax * cc.csi.ForgeAdd);
		}
		else if(cc.ItemCode == 2)  //作業台加成
		{
			atkmin = (int)(atkmin * cc.csi.CraftTableAdd);
			atkmax = (int)(atkmax * cc.csi.CraftTableAdd);
		}
	}

	/// <summary>
	/// Follows the same pattern as ATKcalculate, using gear column 10 and material column 7. It
	/// adds a 0.7 weight and a MagicRate factor, and the enchanter factor is applied whatever
	/// ItemCode is.
	/// </summary>
	public void MATKcalculate(int gearID,int stuffID,int ItemLevel,float LUKrate ,ref int Matkmin,ref int Matkmax,int MagicLevel,CraftControl cc) 
	{
		int stuffMATK = int.Parse(AF.User.Stuff[stuffID][7]);
		
		float ob;
		float mm;
		float MagicRate;  
		
		switch(ItemLevel)
		{
		case 0:		//初級
			ob = 0.5f;
			mm = 0.5f;
			break;
		case 1:		//中級
			ob = 0.75f; 
			mm = 0.75f;
			break;
		case 2:		//高級
			ob = 0.75f;
			mm = 1f;
			break;
		case 3:		//高級貴金屬
			ob = 1f;
			mm = 0.75f;
			break;
		default:
			ob = 0;
			mm = 0;
			break;
		}

		
		// Magic level 0 gives 0.8, level 1 gives 1.0 and level 3 gives 1.4.
		MagicRate = MagicLevel * 0.2f + 0.8f;
		
		Matkmin = (int)(float.Parse(AF.Sys.Gear[gearID][10]) * LUKrate) +(int)(stuffMATK * 0.7f * ob *LUKrate * MagicRate);
		if(Matkmin >= int.Parse(AF.Sys.Gear[gearID][10]) * cc.csi.LimitMin)
			Matkmin = int.Parse(AF.Sys.Gear[gearID][10]) * cc.csi.LimitMin;
		Matkmax = Matkmin + (int)(float.Parse(AF.User.Stuff[stuffID][11]) * 0.7f * mm *LUKrate * MagicRate);
		if(Matkmax >= int.Parse(AF.Sys.Gear[gearID][10]) * cc.csi.LimitMax)
			Matkmax = int.Parse(AF.Sys.Gear[gearID][10]) * cc.csi.LimitMax;
		Matkmin = (int)(Matkmin * cc.csi.EnchanterAdd);  //附魔台加成
		Matkmax = (int)(Matkmax * cc.csi.EnchanterAdd);
	}
	
	/// <summary>
	/// Rolls the ring's minimum as a whole number from 0 to 5. Only the maximum derives from base
	/// and material, and only the maximum gets the station bonus.
	/// </summary>
	public void RingFirstCalculate(int gearID,int stuffID,int ItemLevel,float LUKrate ,ref int atkmin,ref int atkmax,
	                        CraftControl cc)
	{
		int type = int.Parse(AF.Sys.Gear[gearID][0]);		//類型 ，1 為指定類型， 0 為萬用類型
		int ATKpositin;		//攻數值在材料中的位置
		if(type == 0)
			ATKpositin = 9;
		else
		{
			ATKpositin = 1 + type * 2;
		}
		int stuffNormalATK = int.Parse(AF.User.Stuff[stuffID][ATKpositin]);
		
		float oa;
		float ob;
		switch(ItemLevel)
		{
		case 0:		//初級
			oa = 0.05f;
			ob = 0.05f;
			break;
		case 1:		//中級
			oa = 0.1f;
			ob = 0.1f;
			break;
		case 2:		//高級
			oa = 0.1f;
			ob = 0.2f;
			break;
		case 3:		//高級
			oa = 0.2f;
			ob = 0.1f;
			break;
		default:
			oa = 0;
			ob = 0;
			break;
		}
		atkmin = UnityEngine.Random.Range(0,6);
		int ATK = int.Parse(AF.Sys.Gear[gearID][9]);
		// Example: base 10, material attack 50, level 2 (oa + ob = 0.3) and luck 1 give 10 +
		// 50*0.3/2.5 = 16 before the bonus.
		int ATKrnd = (int)(stuffNormalATK * (oa + ob) *LUKrate / 2.5f);
		atkmax = (int)(ATK * LUKrate) + ATKrnd;
		if(cc.ItemCode == 1)
			atkmax = (int)(atkmax * cc.csi.ForgeAdd);
		else if(cc.ItemCode == 2)
			atkmax = (int)(atkmax * cc.csi.CraftTableAdd);
	}
	
	/// <summary>
	/// Rolls the minimum from 0 to 3 and scales the gear's column 10 magic by one factor built from
	/// the material magic, level and luck.
	/// </summary>
	public void RingSecondCalculate(int gearID,int stuffID,int ItemLevel,float LUKrate ,ref int atkmin,ref int atkmax,
	                                int MagicLevel,CraftControl cc)
	{
		int stuffMATK = int.Parse(AF.User.Stuff[stuffID][7]);
		
		float ob;
		float mm;
		switch(ItemLevel)
		{
		case 0:		//初級
			ob = 0.15f;
			mm = 0.15f;
			break;
		case 1:		//中級
			ob = 0.3f;
			mm = 0.3f;
			break;
		case 2:		//高級
			ob = 0.5f;
			mm = 0.5f;
			break;
		case 3:		//高級
			ob = 0.5f;
			mm = 0.5f;
			break;
		default:
			ob = 0;
			mm = 0;
			break;
		}
		atkmin = UnityEngine.Random.Range(0,4);
		int MATK = int.Parse(AF.Sys.Gear[gearID][10]);

		// Example: material magic 1000, level 2 (sum 1.0) and luck 1 give 2*1*1 + 1 = 3, so atkmax
		// is MATK * 3 * EnchanterAdd.
		float ATKrnd = stuffMATK / 500 * (ob + mm) * LUKrate + 1 * LUKrate;
		atkmax = (int)(MATK * ATKrnd * cc.csi.EnchanterAdd);
	}
	
	public void PriceCalculate(ref GearClass gear)
	{	
		// This range pays 4 per point of ATKmax over base, plus 4 per point of mATK_max over its
		// base, on top of column 14. The floor of 1 is checked once, after both terms, and the
		// skill factor truncates.
		if(gear.gearID < AF.GearCode[11] && gear.gearID >= AF.GearCode[10])
		{
			gear.price = int.Parse(AF.Sys.Gear[gear.gearID][14]);
			gear.price += (gear.ATKmax - int.Parse(AF.Sys.Gear[gear.gearID][9])) * 4;
			
			if(gear.magic != 0)
				gear.price += (gear.mATK_max - int.Parse(AF.Sys.Gear[gear.gearID][10])) * 4;
			if(gear.price <= 1)
				gear.price = 1;
			// Level 3 gives 1.5, 2 gives 1.3, 1 gives 1.2, and any other nonnegative level gives
			// 1.1. A price of 100 at level 2 becomes 130.
			if(AF.User.bossskills[3] >= 0)  //鑑定技能，商價倍數
			{
				int level = AF.User.bossskills[3];
				if(level == 3)
					gear.price = (int)(gear.price * 1.5f);
				else if(level == 2)
					gear.price = (int)(gear.price * 1.3f);
				else if(level == 1)
					gear.price = (int)(gear.price * 1.2f);
				else 
					gear.price = (int)(gear.price * 1.1f);
			}
		}
		else
		{
			gear.price = 0;
			// Other gear pays 2 per point, with the floor of 1 checked after each term. For
			// example, column 14 = 50, ATKmax 30 and base 20 give 70.
			gear.price += int.Parse(AF.Sys.Gear[gear.gearID][14]) + 2 * (gear.ATKmax - int.Parse(AF.Sys.Gear[gear.gearID][9]));
			if(gear.price <= 1)
				gear.price = 1;
			if(gear.magic != 0)
				gear.price += 2 * (gear.mATK_max - int.Parse(AF.Sys.Gear[gear.gearID][10]));
			if(gear.price <= 1)
				gear.price = 1;
			if(AF.User.bossskills[3] >= 0)  //鑑定技能，商價倍數
			{
				int level = AF.User.bossskills[3];
				if(level == 3)
					gear.price = (int)(gear.price * 1.5f + 0.5f);
				else if(level == 2)
					gear.price = (int)(gear.price * 1.3f + 0.5f);
				else if(level == 1)
					gear.price = (int)(gear.price * 1.2f + 0.5f);
				else 
					gear.price = (int)(gear.price * 1.1f + 0.5f);
			}
			
			// Crafter bonuses apply after the skill factor, each rounding half up, so they
			// compound with it.
			if(gear.crafter == 16)  //黄金工匠，商價倍數
				gear.price = (int)(gear.price * 1.1f + 0.5f);
			else if(gear.crafter == 24 || gear.crafter == 49 || gear.crafter == 50)  //魔導工匠，商價倍數
				gear.price = (int)(gear.price * 1.2f + 0.5f);
		}
	}

	/// <summary>
	/// Material 0 costs nothing. Gear below AF.GearCode[3], or inside the [11]..[12] range, costs
	/// five times its base attack with no discount.
	/// </summary>
	public int CostCalculate(int stuffID,int gearID)
	{
		if(stuffID == 0)
			return 0;
		int cost = 0;
		if(gearID != 0 && (gearID < AF.GearCode[3] || (gearID >= AF.GearCode[11] && gearID < AF.GearCode[12])))
		{
			cost = 5 * int.Parse(AF.Sys.Gear[gearID][9]);
		}
		else
		{
			// Otherwise the cost averages material columns 3, 5, 7, 9 and 11 with integer
			// division, then applies material-specific factors and the skill discount.
			for(int i = 1;i <= 5;i++)
			{
				cost += int.Parse(AF.User.Stuff[stuffID][1 + i * 2]);
			}
			cost /= 5;
			if(stuffID == 22)
				cost = (int)(cost * 0.9f + 0.5f);
			else if(stuffID == 55)
				cost = (int)(cost * 1.05f + 0.5f);

			// Discount levels: 3 halves the cost, 2 keeps 70%, 1 keeps 80%, and any other
			// nonnegative level keeps 90%, each truncated.
			if(AF.User.bossskills[0] >= 0)  //學徒技能，價格折扣
			{
				int level = AF.User.bossskills[0];
				if(level == 3)
					cost = (int)(cost * 0.5f);
				else if(level == 2)
					cost = (int)(cost * 0.7f);
				else if(level == 1)
					cost = (int)(cost * 0.8f);
				else 
					cost = (int)(cost * 0.9f);
			}
		}
		return cost;
	}

	/// <summary>
	/// Starts at one normal and zero special units. Each may gain one unit from its own roll,
	/// scaled by luck, by the material's column 9 attack over 400, and by a furnace factor.
	/// </summary>
	public void MaterialQuantityCalculate(int stuffID,int ItemLevel,float LUKrate,ref int M_normal,ref int M_special,
	                                      CraftControl cc)
	{
		int ATK = int.Parse(AF.User.Stuff[stuffID][9]);
		M_normal = 1;
		M_special = 0;

		float normalChance = 0;
		float specialChance = 0;
		switch(ItemLevel)
		{
		case 0:		//初級
			normalChance = 0.1f;
			specialChance = 0.05f;
			break;
		case 1:		//中級
			normalChance = 0.2f;
			specialChance = 0.1f;
			break;
		case 2:		//高級
			normalChance = 0.4f;
			specialChance = 0.1f;
			break;
		case 3:		//高級
			normalChance = 0.2f;
			specialChance = 0.2f;
			break;
		default:
			break;
		}
		// Integer ATK over 400 scales the chance. For example, LUKrate 1, normalChance 0.2, ATK 400 and
		// FurnaceDouble 1 give a 20% chance of a second normal unit. A value of 1 or more always
		// succeeds.
		normalChance = LUKrate * normalChance * ATK / 400 * cc.csi.FurnaceDouble;
		// The special chance uses the same formula with FurnaceSave in place of FurnaceDouble.
		specialChance = LUKrate * specialChance * ATK / 400 * cc.csi.FurnaceSave;

		float rn = UnityEngine.Random.Range(0f,1f);
		if(rn < normalChance)
			M_normal += 1;
		// This is a second independent roll, so one call can add both a normal and a special unit.
		rn = UnityEngine.Random.Range(0f,1f);
		if(rn < specialChance)
			M_special += 1;
	}

	/// <summary>
	/// Returns physical plus magic damage for one hit from SC on EC. The left flag picks the
	/// attacker's slot-0 or slot-1 ranges. It can also clear one of SC's damage buffs.
	/// </summary>
	public int DamageCalculate(StuffClass SC,StuffClass EC,bool critical,bool left)  //計算物理傷害
	{
		int damage = 0;
		int BasicATK = 0;
		// An integer Random.Range excludes its maximum, so the roll runs from ATKmin to ATKmax -
		// 1; equal bounds return the minimum.
		if(left)
			BasicATK = UnityEngine.Random.Range(SC.ATKmin0,SC.ATKmax0);
		else 
			BasicATK = UnityEngine.Random.Range(SC.ATKmin1,SC.ATKmax1);  //基礎傷害 = 物攻(亂數)
		int BasicDEF = 0;
		// A material target halves its rolled defense, rounding half up.
		if(EC.Stuff)   //素材防禦力加成
			BasicDEF = (int)(UnityEngine.Random.Range(EC.DEFmin,EC.DEFmax) / 2f + 0.5f);
		else
			BasicDEF =  UnityEngine.Random.Range(EC.DEFmin,EC.DEFmax);
		// Statu[20] takes precedence over Statu[18]. Statu[33] doubles on top, so having both 20
		// and 33 gives four times the defense.
		if(EC.Statu[20] > 0)
			BasicDEF = BasicDEF * 2;
		else if (EC.Statu[18] > 0)
			BasicDEF = (int)(BasicDEF * 1.5f);  //物理防禦狀態加成
		if(EC.Statu[33] > 0)
			BasicDEF *= 2;   //精神崩壞加成
		damage += BasicATK + SC.Attribute[1];
		// At most one of these buffs applies, checked in order 29, 30, 31. The buff used is reset
		// to 0 on SC, so it is spent on this hit.
		if(SC.Statu[29] > 0)  //狀態景氣回升2倍
		{
			damage *= 2;
			SC.Statu[29] = 0;
		}
		else if(SC.Statu[30] > 0)  //狀態景氣大好2.5倍
		{
			damage = (int)(damage * 2.5f);
			SC.Statu[30] = 0;
		}
		else if(SC.Statu[31] > 0)   //狀態激動3倍
		{
			damage *= 3;
			SC.Statu[31] = 0;
		}
		// The floor is 20–40% of the boosted damage and is rolled before defense. Example: damage
		// 100, defense 90 and Attribute[4] 5 leave 5, which the floor lifts to 20 or more.
		int MinCritical = (int)(damage * UnityEngine.Random.Range(0.2f,0.4f));  //計算最小克爆傷害 
		if(critical)  //如果克爆
		{
			if(SC.Stuff && SC.StuffID == 33)
				MinCritical = (int)(MinCritical * 1.1f);   //監了狂傷加成
		}
		else
			damage -= BasicDEF + EC.Attribute[4];  //沒有克爆，傷害 = 傷害 - 基本防禦
		if(damage <= MinCritical)
			damage = MinCritical;
		// After the floor, the physical part is at least 1.
		if(damage <= 1)
			damage = 1;    //最小傷害 = 1
		int Basicmagic = 0;  //基礎魔攻
		int MATK_min = 0;
		int MATK_max = 0;
		if(left)
		{
			Basicmagic = SC.magic0;
			MATK_min = SC.MATKmin0;
			MATK_max = SC.MATKmax0;
		}
		else 
		{
			Basicmagic = SC.magic1;
			MATK_min = SC.MATKmin1;
			MATK_max = SC.MATKmax1;
		}
		int MATK = UnityEngine.Random.Range(MATK_min,MATK_max);
		int MagicDamage = 0;
		// Skill 348 adds a second roll of the same slot's magic range, so the magic attack is
		// roughly doubled before defense.
		if(SC.skills.Contains(348)) {
			if(left)
				MagicDamage = MagicMeleeDamageCalculate(SC,EC,Basicmagic,MATK + UnityEngine.Random.Range(SC.MATKmin0,SC.MATKmax0));
			else 
				MagicDamage = MagicMeleeDamageCalculate(SC,EC,Basicmagic,MATK + UnityEngine.Random.Range(SC.MATKmin1,SC.MATKmax1));
		}
		else
			MagicDamage = MagicMeleeDamageCalculate(SC,EC,Basicmagic,MATK);  //魔攻 * 魔法類型傷害
		return damage + MagicDamage;
	}

	/// <summary>
	/// Converts the 1-based magic type to a slot 0–5 and pairs each slot with its opposite: 0 with
	/// 1, 2 with 3 and 4 with 5. A magic of 0 becomes -1, which matches no slot, so only the plain
	/// formula and the type-independent factors apply.
	/// </summary>
	public int MagicDamageCalculat(StuffClass SC,StuffClass EC,int magic,int MATK)  //計算魔法傷害
	{
		int damage = 0;
		magic --;
		int weak = 0;  //克制類型
		if (magic % 2 == 0)
			weak = magic + 1;
		else
			weak = magic - 1;
		
		// Copies of the target's lists, so the scaling below holds for this hit only and the
		// stored EC.MDEFmin and EC.MDEFmax stay as they are.
		List<int> Mmin = new List<int>(EC.MDEFmin);
		List<int> Mmax = new List<int>(EC.MDEFmax);
		
		if (EC.Stuff)   //素材防禦力加成
		{
			for (int i = 0;i < 6;i++)
			{
				Mmin[i] = (int)(Mmin[i] / 2f);
				Mmax[i] = (int)(Mmax[i] / 2f);
			}
		}
		// Statu[21] takes precedence over Statu[19], and Statu[33] doubles on top.
		if(EC.Statu[21] > 0) //法术属性防御力提升
		{
			for (int i = 0;i < 6;i++)
			{
				Mmin[i] = Mmin[i] * 2;
				Mmax[i] = Mmax[i] * 2;
			}
		}
		else if (EC.Statu[19] > 0)   //狀態騎縫決越1.5倍
		{
			for (int i = 0;i < 6;i++)
			{
				Mmin[i] = (int)(Mmin[i] * 1.5f);
				Mmax[i] = (int)(Mmax[i] * 1.5f);
			}
		}

		if(EC.Statu[33] > 0)  //精神崩壞加成
		{
			for (int i = 0;i < 6;i++)
			{
				Mmin[i] *= 2;
				Mmax[i] *= 2;
			}
		}

		// A hit on the opposite slot multiplies by 2, or by 4 with skill 246. A hit on the
		// attacker's own type slot is halved.
		int EffectNum = 2;
		if(SC.skills.Contains(246))
			EffectNum = 4;
		
		int CalMDEF = 0;
		for(int i = 0;i < 6;i++)
		{
			CalMDEF += Mmin[i];
		}
		
		// When the target has no minimum magic defense, damage is the full MATK plus SC's
		// Attribute[3] minus EC's, with no type weighting.
		if(CalMDEF == 0)
		{
			int temp = 0;
			temp += MATK + SC.Attribute[3] - EC.Attribute[3];
			if(temp < 0)
				temp = 0;
			damage += temp;
		}
		else
		{
			// Each slot's share is weighted by its minimum over the total. Example: MATK 100,
			// own-type slot 0 at 10/10 and opposite slot 1 at 30/30 give (90/2)*0.25 = 11 and
			// (70*2)*0.75 = 105, for 116 in total.
			for(int i = 0;i < 6;i++)  //乘上各屬性防禦比例
			{
				if(Mmin[i] == 0)
					continue;
				int temp = 0;
				if(i == magic)
					temp = (MATK + SC.Attribute[3] - UnityEngine.Random.Range(Mmin[i],Mmax[i]) - EC.Attribute[3]) /2;
				else if(i == weak)
					temp = (MATK + SC.Attribute[3] - UnityEngine.Random.Range(Mmin[i],Mmax[i]) - EC.Attribute[3]) * EffectNum;
				else
					temp = MATK + SC.Attribute[3] - UnityEngine.Random.Range(Mmin[i],Mmax[i]) - EC.Attribute[3];
				if(temp < 0)
					temp = 0;
				damage += (int)(temp * ((float)Mmin[i] / (float)CalMDEF));  //魔攻傷害 = (魔攻 - 魔防（亂數）) * 屬性魔防比率
			}
		}
		// The factors below apply one after another, each rounding half up, so they compound: 100
		// with skills 311 and 312 becomes 110, then 132.
		if(magic == 0)
		{
			if(SC.skills.Contains(311))  //傷害加成 * 1.1
				damage = (int)(damage * 1.1f + 0.5f);
			if(SC.skills.Contains(312))  //傷害加成 * 1.2
				damage = (int)(damage * 1.2f + 0.5f);
			if(EC.skills.Contains(313))  //魔防加成 * 1.1
				damage = (int)(damage * 1.1f + 0.5f);
			if(EC.skills.Contains(314))  //魔防加成 * 1.2
				damage = (int)(damage * 1.2f + 0.5f);
			if(EC.skills.Contains(320))  //魔攻減免 0.8
				damage = (int)(damage * 0.8f + 0.5f);
			if(EC.skills.Contains(321))  //魔攻減免 0.6
				damage = (int)(damage * 0.6f + 0.5f);
		}
		else if(magic == 1)
		{
			if(SC.skills.Contains(313))  //傷害加成 * 1.1
				damage = (int)(damage * 1.1f + 0.5f);
			if(SC.skills.Contains(314))  //傷害加成 * 1.2
				damage = (int)(damage * 1.2f + 0.5f);
			if(EC.skills.Contains(311))  //魔防加成 * 1.1
				damage = (int)(damage * 1.1f + 0.5f);
			if(EC.skills.Contains(312))  //魔防加成 * 1.2
				damage = (int)(damage * 1.2f + 0.5f);
			if(EC.skills.Contains(322))  //魔攻減免 0.8
				damage = (int)(damage * 0.8f + 0.5f);
			if(EC.skills.Contains(323))  //魔攻減免 0.6
				damage = (int)(damage * 0.6f + 0.5f);
			if(SC.Stuff && SC.StuffID == 18)   //烈炎魔石加成
				damage = (int)(damage * 1.1f + 0.5f);
		}
		else if(magic == 2)
		{
			if(SC.skills.Contains(315))  //傷害加成 * 1.1
				damage = (int)(damage * 1.1f + 0.5f);
			if(SC.skills.Contains(316))  //傷害加成 * 1.2
				damage = (int)(damage * 1.2f + 0.5f);
			if(EC.skills.Contains(317))  //魔防加成 * 1.1
				damage = (int)(damage * 1.1f + 0.5f);
			if(EC.skills.Contains(318))  //魔防加成 * 1.2
				damage = (int)(damage * 1.2f + 0.5f);
			if(EC.skills.Contains(324))  //魔攻減免 0.8
				damage = (int)(damage * 0.8f + 0.5f);
			if(EC.skills.Contains(325))  //魔攻減免 0.6
				damage = (int)(damage * 0.6f + 0.5f);
		}
		else if(magic == 3)
		{
			if(SC.skills.Contains(317))  //傷害加成 * 1.1
				damage = (int)(damage * 1.1f + 0.5f);
			if(SC.skills.Contains(318))  //傷害加成 * 1.2
				damage = (int)(damage * 1.2f + 0.5f);
			if(EC.skills.Contains(315))  //魔防加成 * 1.1
				damage = (int)(damage * 1.1f + 0.5f);
			if(EC.skills.Contains(316))  //魔防加成 * 1.2
				damage = (int)(damage * 1.2f + 0.5f);
			if(EC.skills.Contains(326))  //魔攻減免 0.8
				damage = (int)(damage * 0.8f + 0.5f);
			if(EC.skills.Contains(327))  //魔攻減免 0.6
				damage = (int)(damage * 0.6f + 0.5f);
		}
		else if(magic == 4)
		{
			if(SC.Stuff && SC.StuffID == 27)   //混沌魔石加成
				damage = (int)(damage * 1.2f + 0.5f);
		}
		// Skills 328 and 319 act only on the four types 0–3, while 329 below halves every type.
		if(magic >= 0 && magic <= 3)					//亞龍專武傷害 x0.6
		{
			if(EC.skills.Contains(328))
				damage = (int)(damage * 0.6f + 0.5f);
			if(SC.skills.Contains(319))
				damage = (int)(damage * 1.3f + 0.5f);
		}
		if(EC.skills.Contains(329))					//元素耐性 魔攻減免0.5
			damage = (int)(damage * 0.5f + 0.5f);

		// The else means an attacker with material 53 skips the target's material-20 reduction.
		if(SC.Stuff && SC.StuffID == 53)   //五星魔石
			damage = (int)(damage * 1.05f + 0.5f);
		else if(EC.Stuff && EC.StuffID == 20)   //青翠料理
			damage = (int)(damage * 0.85f + 0.5f);
		
		if(damage < 0)
			damage = 0;   //最小魔法傷害 = 0
		
		return damage;
	}

	/// <summary>
	/// Matches MagicDamageCalculat except for three differences. In the weighted branch its slot
	/// formulas leave out both Attribute[3] values. Attacker type skills give 1.2 and 1.4, skill
	/// 328 gives 0.7, and skill 319 gives 1.15.
	/// </summary>
	public int MagicMeleeDamageCalculate(StuffClass SC,StuffClass EC,int magic,int MATK)  //計算魔法近戰傷害
	{
		int damage = 0;
		magic --;
		int weak = 0;  //克制類型
		if (magic % 2 == 0)
			weak = magic + 1;
		else
			weak = magic - 1;
		
		List<int> Mmin = new List<int>(EC.MDEFmin);
		List<int> Mmax = new List<int>(EC.MDEFmax);
		
		if (EC.Stuff)   //素材防禦力加成
		{
			for (int i = 0;i < 6;i++)
			{
				Mmin[i] = (int)(Mmin[i] / 2f);
				Mmax[i] = (int)(Mmax[i] / 2f);
			}
		}
		if(EC.Statu[21] > 0) //法术属性防御力提升
		{
			for (int i = 0;i < 6;i++)
			{
				Mmin[i] = Mmin[i] * 2;
				Mmax[i] = Mmax[i] * 2;
			}
		}
		else if (EC.Statu[19] > 0)   //狀態騎縫決越1.5倍
		{
			for (int i = 0;i < 6;i++)
			{
				Mmin[i] = (int)(Mmin[i] * 1.5f);
				Mmax[i] = (int)(Mmax[i] * 1.5f);
			}
		}
		if(EC.Statu[33] > 0)  //精神崩壞加成
		{
			for (int i = 0;i < 6;i++)
			{
				Mmin[i] *= 2;
				Mmax[i] *= 2;
			}
		}
		int EffectNum = 2;
		if(SC.skills.Contains(246))
			EffectNum = 4;
		
		int CalMDEF = 0;
		for(int i = 0;i < 6;i++)
		{
			CalMDEF += Mmin[i];
		}
		
		// This zero-defense branch still adds SC's Attribute[3] and subtracts EC's, unlike the
		// weighted branch below.
		if(CalMDEF == 0)
		{
			int temp = 0;
			temp += MATK + SC.Attribute[3] - EC.Attribute[3];
			if(temp < 0)
				temp = 0;
			damage += temp;
		}
		else
		{
			for(int i = 0;i < 6;i++)  //乘上各屬性防禦比例
			{
				if(Mmin[i] == 0)
					continue;
				int temp = 0;
				if(i == magic)
					temp = (MATK  - UnityEngine.Random.Range(Mmin[i],Mmax[i])) / 2;
				else if(i == weak)
					temp = (MATK  - UnityEngine.Random.Range(Mmin[i],Mmax[i])) * EffectNum;
				else
					temp = MATK - UnityEngine.Random.Range(Mmin[i],Mmax[i]);
				if(temp < 0)
					temp = 0;
				damage += (int)(temp * ((float)Mmin[i] / (float)CalMDEF));  //魔攻傷害 = (魔攻 - 魔防（亂數）) * 屬性魔防比率
			}
		}


		if(magic == 0)
		{
			if(SC.skills.Contains(311))  //傷害加成 * 1.2
				damage = (int)(damage * 1.2f + 0.5f);
			if(SC.skills.Contains(312))  //傷害加成 * 1.4
				damage = (int)(damage * 1.4f + 0.5f);
			if(EC.skills.Contains(313))  //魔防加成 * 1.1
				damage = (int)(damage * 1.1f + 0.5f);
			if(EC.skills.Contains(314))  //魔防加成 * 1.2
				damage = (int)(damage * 1.2f + 0.5f);
			if(EC.skills.Contains(320))  //魔攻減免 0.8
				damage = (int)(damage * 0.8f + 0.5f);
			if(EC.skills.Contains(321))  //魔攻減免 0.6
				damage = (int)(damage * 0.6f + 0.5f);
		}
		else if(magic == 1)
		{
			if(SC.skills.Contains(313))  //傷害加成 * 1.2
				damage = (int)(damage * 1.2f + 0.5f);
			if(SC.skills.Contains(314))  //傷害加成 * 1.4
				damage = (int)(damage * 1.4f + 0.5f);
			if(EC.skills.Contains(311))  //魔防加成 * 1.1
				damage = (int)(damage * 1.1f + 0.5f);
			if(EC.skills.Contains(312))  //魔防加成 * 1.2
				damage = (int)(damage * 1.2f + 0.5f);
			if(EC.skills.Contains(322))  //魔攻減免 0.8
				damage = (int)(damage * 0.8f + 0.5f);
			if(EC.skills.Contains(323))  //魔攻減免 0.6
				damage = (int)(damage * 0.6f + 0.5f);
			if(SC.Stuff && SC.StuffID == 18)   //烈炎魔石加成
				damage = (int)(damage * 1.1f + 0.5f);
		}
		else if(magic == 2)
		{
			if(SC.skills.Contains(315))  //傷害加成 * 1.2
				damage = (int)(damage * 1.2f + 0.5f);
			if(SC.skills.Contains(316))  //傷害加成 * 1.4
				damage = (int)(damage * 1.4f + 0.5f);
			if(EC.skills.Contains(317))  //魔防加成 * 1.1
				damage = (int)(damage * 1.1f + 0.5f);
			if(EC.skills.Contains(318))  //魔防加成 * 1.2
				damage = (int)(damage * 1.2f + 0.5f);
			if(EC.skills.Contains(324))  //魔攻減免 0.8
				damage = (int)(damage * 0.8f + 0.5f);
			if(EC.skills.Contains(325))  //魔攻減免 0.6
				damage = (int)(damage * 0.6f + 0.5f);
		}
		else if(magic == 3)
		{
			if(SC.skills.Contains(317))  //傷害加成 * 1.2
				damage = (int)(damage * 1.2f + 0.5f);
			if(SC.skills.Contains(318))  //傷害加成 * 1.4
				damage = (int)(damage * 1.4f + 0.5f);
			if(EC.skills.Contains(315))  //魔防加成 * 1.1
				damage = (int)(damage * 1.1f + 0.5f);
			if(EC.skills.Contains(316))  //魔防加成 * 1.2
				damage = (int)(damage * 1.2f + 0.5f);
			if(EC.skills.Contains(326))  //魔攻減免 0.8
				damage = (int)(damage * 0.8f + 0.5f);
			if(EC.skills.Contains(327))  //魔攻減免 0.6
				damage = (int)(damage * 0.6f + 0.5f);
		}
		else if(magic == 4)
		{
			if(SC.Stuff && SC.StuffID == 27)   //混沌魔石加成
				damage = (int)(damage * 1.2f + 0.5f);
		}
		if(magic >= 0 && magic <= 3)					//亞龍專武傷害 x0.7
		{
			if(EC.skills.Contains(328))
				damage = (int)(damage * 0.7f + 0.5f);
			if(SC.skills.Contains(319))
				damage = (int)(damage * 1.15f + 0.5f);
		}
		if(EC.skills.Contains(329))					//元素耐性 魔攻減免0.5
			damage = (int)(damage * 0.5f + 0.5f);
		
		if(SC.Stuff && SC.StuffID == 53)   //五星魔石
			damage = (int)(damage * 1.05f + 0.5f);
		else if(EC.Stuff && EC.StuffID == 20)   //青翠料理
			damage = (int)(damage * 0.85f + 0.5f);
		
		if(damage < 0)
			damage = 0;   //最小魔法傷害 = 0
		
		return damage;
	}

	/// <summary>
	/// Rolls a whole number from 0 to 99. Materials 30 and 56 scale the roll up by 10%, which makes
	/// a critical less likely. Example: SC Attribute[5] 110 against 0 gives a threshold of 10, so
	/// rolls 0–9 (10%) return true.
	/// </summary>
	public bool CriticalCauculate(StuffClass SC,StuffClass EC)
	{
		float rn = UnityEngine.Random.Range(0,100);
		if(SC.Stuff)
		{
			if(SC.StuffID == 30 || SC.StuffID == 56)
				rn *= 1.1f;
		}
		if(rn < (SC.Attribute[5] - EC.Attribute[5] * 0.5f) / 11)
		   return true;
		return false;
	}

	/// <summary>
	/// Returns true when a 0–1 roll falls at or under hit. Example: provider Attribute[2] 40 and
	/// Attribute[5] 20 give 45, receiver Attribute[2] 30 gives 15, so rate 30 yields 3 * 0.3 = 0.9.
	/// Receiver materials 35 and 56 cut the rate by 10% first.
	/// </summary>
	public bool MissCalculate(StuffClass provider,StuffClass receiver,int rate)
	{
		if(receiver.Stuff)
		{
			if(receiver.StuffID == 35 || receiver.StuffID == 56)
				rate = (int)(rate * 0.9f);
		}
		float pro = provider.Attribute[2] + provider.Attribute[5] * 0.25f;
		float rec = receiver.Attribute[2] * 0.5f;

		float hit = pro / rec * rate / 100f;
		float rn = UnityEngine.Random.Range(0f,1f);
		if(rn <= hit)
			return true;
		return false;
	}

	public bool AttackFirst(StuffClass Mystuff,StuffClass Myenemy)
	{
		// Each side rolls Attribute[2] plus 0 to Attribute[5] inclusive, since the exclusive bound
		// has 1 added. Ties go to Mystuff.
		float time1 = Mystuff.Attribute[2] + UnityEngine.Random.Range(0,Mystuff.Attribute[5] + 1);
		float time2 = Myenemy.Attribute[2] + UnityEngine.Random.Range(0,Myenemy.Attribute[5] + 1);
		if(time1 >= time2)
			return true;
		return false;
	}

	public int Exp(int level)
	{
		// Level squared over 200, rounded half up and clamped to 1–3000: level 100 gives 50.
		int exp = (int)(level * (level / 200f) + 0.5f);

		if(exp < 1)
			exp = 1;
		else if(exp > 3000)
			exp = 3000;
		return exp;
	}

	public int HPEXP(int level)
	{
		// Level squared over 1000, rounded, then divided by 5 as integers and clamped to 1–500:
		// level 100 gives 10, then 2.
		int hpep = (int)(level * (level / 1000f) + 0.5f);
		hpep /= 5;
		
		if(hpep < 1)
			hpep = 1;
		else if(hpep >500)
			hpep = 500;
		return hpep;
	}

	public int JP(int JP,int growLv)
	{
		if(growLv == 0)
			return 0;
		// Example: JP 5 and growLv 3 give 45.
		return JP * (growLv * growLv);
	}

	/// <summary>
	/// Returns the last i whose AF.GearCode[i]..[i+1] range holds the ID. An ID outside every range
	/// returns 0, the same as an ID in the first range.
	/// </summary>
	public int GearCode(int gearID)
	{
		int index = 0;
		for(int i = 0;i < AF.GearCode.Length - 1;i++)
		{
			if(gearID >= AF.GearCode[i] && gearID < AF.GearCode[i + 1])
				index = i;
		}
		return index;
	}
}
