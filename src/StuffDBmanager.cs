using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Builds the fighters of an adventure: a staff member from the save with his equipped gear, an
/// enemy from the system enemy table, and deep copies of either.
/// </summary>
public class StuffDBmanager : MonoBehaviour {

	/// <summary>
	/// The five equipped skill slots (stuff columns skill0..skill4) in slot order; 999 = empty.
	/// </summary>
	public List<int> StuffSkills(int stuffID){
		List<int> skills = new List<int>();
		for(int i=0;i<5;i++){
			skills.Add(int.Parse(AF.User.Stuff[stuffID][13+i]));
		}
		return skills;
	}

	/// <summary>
	/// Onuse slots: 0 left hand, 1 right hand, 2-4 armour and accessory. A hand holding gear at or
	/// above GearCode[7] holds a shield. Shields and armour give DEF (ATKmin/max) and MDEF of their
	/// element (mATK_min/max); an accessory gives ATKmax to attribute ATKmin and, by kind mATK_min,
	/// mATK_max to the MATK (0 points, 1 %) or MDEF (2 points, 3 %) of its element.
	/// </summary>
	public void PutDBinStuff(ref StuffClass sc, int stuffID){
		List<string> s = AF.User.Stuff[stuffID];
		sc = new StuffClass();
		sc.Stuff = true;
		sc.StuffID = stuffID;
		sc.Name = s[0];
		sc.PlainName = s[0];
		for(int i=0;i<6;i++){
			sc.Attribute[i] = int.Parse(s[1+i*2]);
			sc.Attribute_o[i] = sc.Attribute[i];
		}
		sc.skills = StuffSkills(stuffID);

		for(int k=0;k<5;k++){
			List<string> g = AF.User.Onuse[stuffID*5+k];
			if(g == null){
				continue;
			}
			int id = int.Parse(g[0]);
			int min = int.Parse(g[3]);
			int max = int.Parse(g[4]);
			int m = int.Parse(g[5]);
			int mmin = int.Parse(g[6]);
			int mmax = int.Parse(g[7]);
			if(k == 0){
				sc.ATKmin0 = min; sc.ATKmax0 = max; sc.magic0 = m; sc.MATKmin0 = mmin; sc.MATKmax0 = mmax;
				sc.LeftShield = id >= AF.GearCode[7];
			}else if(k == 1){
				sc.ATKmin1 = min; sc.ATKmax1 = max; sc.magic1 = m; sc.MATKmin1 = mmin; sc.MATKmax1 = mmax;
				sc.RightShield = id >= AF.GearCode[7];
			}
			if(k >= 2 && (id >= AF.GearCode[10] && id < AF.GearCode[11] || id >= 801 && id < 850)){
				//饰品
				sc.Attribute[min] += max;
				if(m == 0){
					continue;
				}
				switch(mmin){
				case 0:
					if(sc.magic0 == m){ sc.MATKmin0 += mmax; sc.MATKmax0 += mmax; }
					if(sc.magic1 == m){ sc.MATKmin1 += mmax; sc.MATKmax1 += mmax; }
					break;
				case 1:
					if(sc.magic0 == m){ sc.MATKmin0 += sc.MATKmin0 * mmax / 100; sc.MATKmax0 += sc.MATKmax0 * mmax / 100; }
					if(sc.magic1 == m){ sc.MATKmin1 += sc.MATKmin1 * mmax / 100; sc.MATKmax1 += sc.MATKmax1 * mmax / 100; }
					break;
				case 2:
					sc.MDEFmin[m-1] += mmax;
					sc.MDEFmax[m-1] += mmax;
					break;
				case 3:
					sc.MDEFmin[m-1] += sc.MDEFmin[m-1] * mmax / 100;
					sc.MDEFmax[m-1] += sc.MDEFmax[m-1] * mmax / 100;
					break;
				}
			}else if(id >= AF.GearCode[7]){
				//盾与防具
				sc.DEFmin += min;
				sc.DEFmax += max;
				if(m > 0){
					sc.MDEFmin[m-1] += mmin;
					sc.MDEFmax[m-1] += mmax;
				}
			}
		}
		sc.HP = sc.Attribute[0];
	}

	/// <summary>
	/// Reads the enemy row by column name. The enemy fights with hand 0 only; its magic defence
	/// sits in its own element (none when magic is 0). Skills skill0..skill4, 999 = empty.
	/// </summary>
	public void PutDBinEnemy(ref StuffClass sc, int enemyID){
		string[] attributes = new string[]{ "HP", "STR", "DEX", "INT", "VIT", "LUK" };
		sc = new StuffClass();
		sc.Stuff = false;
		sc.StuffID = enemyID;
		sc.Name = AF.Sys.ReadString("enemy", "name" + AF.Lang[AF.LanguageSetting], enemyID);
		sc.PlainName = sc.Name;
		for(int i=0;i<6;i++){
			sc.Attribute[i] = AF.Sys.ReadInt("enemy", attributes[i], enemyID);
			sc.Attribute_o[i] = sc.Attribute[i];
		}
		sc.HP = sc.Attribute[0];
		sc.ATKmin0 = AF.Sys.ReadInt("enemy", "ATKmin", enemyID);
		sc.ATKmax0 = AF.Sys.ReadInt("enemy", "ATKmax", enemyID);
		sc.magic0 = AF.Sys.ReadInt("enemy", "magic", enemyID);
		sc.MATKmin0 = AF.Sys.ReadInt("enemy", "MATKmin", enemyID);
		sc.MATKmax0 = AF.Sys.ReadInt("enemy", "MATKmax", enemyID);
		sc.DEFmin = AF.Sys.ReadInt("enemy", "DEFmin", enemyID);
		sc.DEFmax = AF.Sys.ReadInt("enemy", "DEFmax", enemyID);
		if(sc.magic0 > 0){
			sc.MDEFmin[sc.magic0-1] = AF.Sys.ReadInt("enemy", "MDEFmin", enemyID);
			sc.MDEFmax[sc.magic0-1] = AF.Sys.ReadInt("enemy", "MDEFmax", enemyID);
		}
		for(int i=0;i<5;i++){
			sc.skills.Add(AF.Sys.ReadInt("enemy", "skill" + i, enemyID));
		}
	}

	/// <summary>
	/// Deep copy of src into dst: changing the copy's lists never reaches src.
	/// </summary>
	public void PutSCinSC(ref StuffClass dst, StuffClass src){
		dst.Stuff = src.Stuff;
		dst.StuffID = src.StuffID;
		dst.Name = src.Name;
		dst.PlainName = src.PlainName;
		dst.BOSS = src.BOSS;
		dst.Attribute = (int[])src.Attribute.Clone();
		dst.Attribute_o = (int[])src.Attribute_o.Clone();
		dst.HP = src.HP;
		dst.ATKmin0 = src.ATKmin0; dst.ATKmax0 = src.ATKmax0; dst.ATKmin1 = src.ATKmin1; dst.ATKmax1 = src.ATKmax1;
		dst.MATKmin0 = src.MATKmin0; dst.MATKmax0 = src.MATKmax0; dst.MATKmin1 = src.MATKmin1; dst.MATKmax1 = src.MATKmax1;
		dst.magic0 = src.magic0;
		dst.magic1 = src.magic1;
		dst.LeftShield = src.LeftShield;
		dst.RightShield = src.RightShield;
		dst.DEFmin = src.DEFmin;
		dst.DEFmax = src.DEFmax;
		dst.MDEFmin = new List<int>(src.MDEFmin);
		dst.MDEFmax = new List<int>(src.MDEFmax);
		dst.Statu = (int[])src.Statu.Clone();
		dst.AttackRate = src.AttackRate;
		dst.SkillRate = src.SkillRate;
		dst.CurrentSkill = src.CurrentSkill;
		dst.skills = new List<int>(src.skills);
		dst.steal = src.steal;
		dst.skill269 = src.skill269;
	}
}
