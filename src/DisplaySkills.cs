/*
 * Rebuilds a two-column list of buttons in the skill panel for one category code, then selects the
 * first button. When the panel's enemy flag is set, the list holds the enemies found in adventure
 * entries, kept once each and sorted by magic, then ID. Otherwise it holds the skills in the
 * SkillCode range whose StuffSkill value for the current StuffID is 999, plus skills from
 * StuffEquipmentSkill. Each button stores an ID that DisplaySkillButton.Click hands back to
 * UI_Skill.DisplaySkillDetail.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

public class DisplaySkills : MonoBehaviour
{
	public GameObject prefab;
	public List<GameObject> Buttons;
	public GameObject Scrollbar;

	public void Display(int SkillCode)
	{
		foreach (GameObject t in Buttons)
		{
			Destroy(t);
		}
		Buttons = new List<GameObject>();
		int fullRows = 0;
		int objectsCount = 0;

		//방어스킬 표시
		if (AF.UI_s.Skill_UI.GetComponent<UI_Skill>().enemy)
		{
			List<EnemyDisplayClass> SearchList = new List <EnemyDisplayClass>();
			if (SkillCode <= 3)
			{
				for (int k = 0; k < 8; k++)//HP/PYSICAL/MAZIC/TRICK
				{
					// Codes 0 to 3 read every fourth Advanture entry starting at the code
					// (k*4+SkillCode), so code 2 reads 2, 6, ..., 30; a null entry is skipped.
					if (AF.User.Advanture[((k * 4) + SkillCode)] != null)
					{
						// A value above zero in columns 15 to 21 lists that slot's enemy. Columns
						// 15 to 19 map to fields e0 to e4 and columns 20 to 21 to boss0 and boss1,
						// read from the Advanture row with the same index.
						for (int j = 15; j <= 21; j++)
						{
							if (int.Parse(AF.User.Advanture[((k * 4) + SkillCode)][j]) > 0)
							{
								EnemyDisplayClass enemy = new EnemyDisplayClass();
								if ((j >= 15)&&(j <= 19))
								{
									enemy.enmeyID = AF.Sys.ReadInt("Advanture", "e" + (j - 15).ToString(), (k * 4) + SkillCode);
									enemy.magic = AF.Sys.ReadInt("enemy", "magic", enemy.enmeyID);
								}
								else
								{
									enemy.enmeyID = AF.Sys.ReadInt("Advanture", "boss" + (j - 20).ToString(), (k * 4) + SkillCode);
									enemy.magic = AF.Sys.ReadInt("enemy", "magic", enemy.enmeyID);
								}
								// The linear scan keeps each enemy ID once in the list.
								bool alreadyListed = false;
								foreach(EnemyDisplayClass listed in SearchList)
								{
									if (listed.enmeyID == enemy.enmeyID)
									{
										alreadyListed = true;
									}
								}
								if (!alreadyListed)
								{
									SearchList.Add(enemy);
								}
							}
						}
					}
				}
			}
			else
			{
				for (int k = 0; k < 8; k++)//INTER
				{
					// Other codes read Advanture entries 32 to 39 under the same column rules.
					if (AF.User.Advanture[(k + 32)] != null)
					{
						for (int j = 15; j <= 21; j++)
						{
							if (int.Parse(AF.User.Advanture[(k + 32)][j]) > 0)
							{
								EnemyDisplayClass enemy = new EnemyDisplayClass();
								if ((j >= 15) && (j <= 19))
								{
									enemy.enmeyID = AF.Sys.ReadInt("Advanture", "e" + (j - 15).ToString(), (k + 32));
									enemy.magic = AF.Sys.ReadInt("enemy", "magic", enemy.enmeyID);
								}
								else
								{
									enemy.enmeyID = AF.Sys.ReadInt("Advanture", "boss" + (j - 20).ToString(), (k + 32));
									enemy.magic = AF.Sys.ReadInt("enemy", "magic", enemy.enmeyID);
								}
								bool alreadyListed = false;
								foreach (EnemyDisplayClass listed in SearchList)
								{
									if (listed.enmeyID == enemy.enmeyID)
									{
										alreadyListed = true;
									}
								}
								if (!alreadyListed)
								{
									SearchList.Add(enemy);
								}
							}
						}
					}
				}
			}
			// Codes 0 to 3 each add one fixed enemy ID without the duplicate scan.
			if (SkillCode == 0)
			{
				EnemyDisplayClass enemy = new EnemyDisplayClass();
				enemy.enmeyID = 0;
				enemy.magic = AF.Sys.ReadInt("enemy", "magic", enemy.enmeyID);
				SearchList.Add(enemy);
			}
			else if (SkillCode == 1)
			{

				EnemyDisplayClass enemy = new EnemyDisplayClass();
				enemy.enmeyID = 1;
				enemy.magic = AF.Sys.ReadInt("enemy", "magic", enemy.enmeyID);
				SearchList.Add(enemy);
			}
			else if (SkillCode == 2)
			{

				EnemyDisplayClass enemy = new EnemyDisplayClass();
				enemy.enmeyID = 100;
				enemy.magic = AF.Sys.ReadInt("enemy", "magic", enemy.enmeyID);
				SearchList.Add(enemy);
			}
			else if (SkillCode == 3)
			{

				EnemyDisplayClass enemy = new EnemyDisplayClass();
				enemy.enmeyID = 101;
				enemy.magic = AF.Sys.ReadInt("enemy", "magic", enemy.enmeyID);
				SearchList.Add(enemy);
			}
			// The sort puts magic 0 first, then ascending magic, with ties broken by enemy ID.
			SearchList = SearchList.OrderBy(x => x.magic).ThenBy(x => x.enmeyID).ToList();
			for (int j = 0; j < SearchList.Count; j++)
			{
				GameObject b = (GameObject)Instantiate(prefab, Vector3.zero, Quaternion.identity);
				Buttons.Add(b);
				b.transform.SetParent(gameObject.transform);
				b.GetComponent<DisplaySkillButton>().SkillName.text = AF.Sys.ReadString("enemy", "name" + AF.Lang[AF.LanguageSetting], SearchList[j].enmeyID);
				if (SearchList[j].magic == 0)
				{
					b.GetComponent<DisplaySkillButton>().SkillName.color = Color.white;
				}
				else
				{
					// MagicColor stores 0 to 255 components, which are divided into Unity's 0 to 1
					// range; magic 1 uses element 0.
					b.GetComponent<DisplaySkillButton>().SkillName.color = AF.MagicColor[SearchList[j].magic - 1] / 255f;
				}
				// Sprite index: ID 178 uses a fixed sprite, IDs from 200 drop 200 and IDs from 100
				// drop 100, so 205 and 105 both use sprite 5.
				if (SearchList[j].enmeyID == 178)
				{
					b.GetComponent<DisplaySkillButton>().SkillDisplay.sprite = AF.item.Enemys[79];
				}
				else if (SearchList[j].enmeyID >= 200)
				{
					b.GetComponent<DisplaySkillButton>().SkillDisplay.sprite = AF.item.Enemys[SearchList[j].enmeyID - 200];
				}
				else if (SearchList[j].enmeyID >= 100)
				{
					b.GetComponent<DisplaySkillButton>().SkillDisplay.sprite = AF.item.Enemys[SearchList[j].enmeyID - 100];
				}
				else
				{
					b.GetComponent<DisplaySkillButton>().SkillDisplay.sprite = AF.item.Enemys[SearchList[j].enmeyID];
				}
				b.GetComponent<DisplaySkillButton>().SkillID = SearchList[j].enmeyID;

				objectsCount++;
				// Two buttons per row; fullRows counts full rows.
				if (objectsCount == 2)
				{
					objectsCount = 0;
					fullRows++;
				}
			}
		}
		//공격스킬 표시
		else
		{

			int start = AF.SkillCode[(SkillCode)];
			int end = AF.SkillCode[(SkillCode) + 1];
			List<int> SearchList = new List<int>();//같응 스킬은 겹쳐지면 안됨.
			for (int j = start; j < end; j++)
			{
				// Skills whose StuffSkill value at the current StuffID is 999 get a yellow
				// rich-text name.
				if (AF.User.StuffSkill[j] != null && int.Parse(AF.User.StuffSkill[j][AF.UI_s.Skill_UI.GetComponent<UI_Skill>().StuffID]) == 999 )
				{
					SearchList.Add(j);
					GameObject b = (GameObject)Instantiate(prefab, Vector3.zero, Quaternion.identity);
					Buttons.Add(b);
					b.transform.SetParent(gameObject.transform);
					b.GetComponent<DisplaySkillButton>().SkillName.text = "<color=#ffff00ff>" + AF.Sys.ReadString("Skill", "name" + AF.Lang[AF.LanguageSetting], j) + "</color>";
					b.GetComponent<DisplaySkillButton>().SkillDisplay.sprite = AF.item.Skills[j];
					b.GetComponent<DisplaySkillButton>().SkillID = j;
					objectsCount++;
					if (objectsCount == 2)
					{
						objectsCount = 0;
						fullRows++;
					}
				}
			}
			// Equipment skills within the range are appended with a plain name, unless they are
			// already listed or their StuffSkill entry is null.
			List<int> Additions = AF.UI_s.StuffEquipmentSkill(AF.UI_s.Skill_UI.GetComponent<UI_Skill>().StuffID);
			foreach (int s in Additions)
			{
				if ((s >= start)&&(s < end))
				{
					if (AF.User.StuffSkill[s] != null)
					{
						if (!SearchList.Contains(s))
						{
							SearchList.Add(s);
							GameObject b = (GameObject)Instantiate(prefab, Vector3.zero, Quaternion.identity);
							Buttons.Add(b);
							b.transform.SetParent(gameObject.transform);
							b.GetComponent<DisplaySkillButton>().SkillName.text = AF.Sys.ReadString("Skill", "name" + AF.Lang[AF.LanguageSetting], s);
							b.GetComponent<DisplaySkillButton>().SkillDisplay.sprite = AF.item.Skills[s];
							b.GetComponent<DisplaySkillButton>().SkillID = s;
							objectsCount++;
							if (objectsCount == 2)
							{
								objectsCount = 0;
								fullRows++;
							}
						}
					}
				}
			}
		

		}

		// Six full rows fit, so 12 buttons keep the scrollbar hidden and 13 show it.
		if ((fullRows > 6)||((fullRows == 6)&&(objectsCount != 0)))
		{
			Scrollbar.SetActive(true);
		}
		else
		{
			Scrollbar.SetActive(false);
		}
		// Clicking the first button fills the detail view; an empty list leaves the view as it
		// was.
		if (Buttons.Count > 0)
		{
			Buttons[0].GetComponent<DisplaySkillButton>().Click();
		}
	}
}
