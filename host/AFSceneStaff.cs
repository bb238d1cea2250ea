// The game scene's staff windows: the list of all staff with their sort buttons, one staff
// member's detail (gear and skill slots), and the skill book that is also the enemy book.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// Builds the staff list, the staff detail and the book on the shared canvas and stores each
	/// root in p.ui. Each window is switched off once its parts are wired, so all three start
	/// hidden.
	/// </summary>
	static void AfStaffPanels(AfParts p)
	{
		UI_shop ui = p.ui;

		// All staff, sorted by name, STR, DEX, INT, VIT or workplace.
		StuffOverview so = AfPanel("Staff", p.canvas).AddComponent<StuffOverview>();
		ui.Stuff_Overview = so.gameObject;
		so.btns = new List<Button>();
		string[] sorts = { "Name", "STR", "DEX", "INT", "VIT", "Work" };
		for (int i = 0; i < sorts.Length; i++)
		{
			// Each lambda needs its own copy of the index. Without it all six sort buttons would
			// share the loop variable and call Reset(6), its value after the loop, instead of 0 to
			// 5.
			int by = i;
			so.btns.Add(AfButton("SortBy" + sorts[i], so.gameObject, () => so.Reset(by)).GetComponent<Button>());
		}
		AfButton("StaffClose", so.gameObject, so.close);
		DisplayStuffs ds = so.gameObject.AddComponent<DisplayStuffs>();
		so.DS = ds;
		ds.DisplayArea = AfPanel("StaffList", so.gameObject);
		ds.Scrollbar = AfScrollbar("StaffScroll", so.gameObject).gameObject;
		ds.Prefabs = new List<GameObject>();
		// The row is built with no parent and turned into a prefab at the end. So the live list
		// holds no stray row, only the template kept in Prefab_StuffBrief.
		GameObject row = AfPanel("StaffRow", null);
		StuffBrief sb = row.AddComponent<StuffBrief>();
		sb.stuffSprite = AfImage("StaffRowPicture", row);
		sb.StuffDetail = new List<Text>();
		foreach (string n in new[] { "Name", "STR", "DEX", "INT", "VIT", "Place" })
			sb.StuffDetail.Add(AfText("StaffRow" + n, row));
		// AfButton returns the button's Text, so the seventh entry is the work button's label,
		// after the six field texts. Index 6 of StuffDetail is therefore that label, not a plain
		// text.
		sb.StuffDetail.Add(AfButton("StaffRowWork", row, sb.workButton));
		sb.B_detail = AfButton("StaffRowDetail", row, sb.ShowStuffDetail).GetComponent<Button>();
		ds.Prefab_StuffBrief = EngineLoop.MakePrefab(row);
		so.gameObject.SetActive(false);

		// One staff member: attributes, five gear slots and five skill slots.
		UI_StuffDetail sd = AfPanel("StaffDetail", p.canvas).AddComponent<UI_StuffDetail>();
		ui.Stuff_detail = sd.gameObject;
		GameObject d = sd.gameObject;
		sd.StuffPhoto = AfImage("StaffPicture", d);
		sd.StuffName = AfText("StaffName", d);
		sd.Attribute = new List<Text>();
		foreach (string a in new[] { "HP", "STR", "DEX", "INT", "VIT", "LUK" })
			sd.Attribute.Add(AfText("Staff" + a, d));
		sd.Gears = new List<Image>();
		sd.GearNames = new List<Text>();
		sd.Skills = new List<Image>();
		sd.SkillNames = new List<Text>();
		for (int i = 0; i < 5; i++)
		{
			// The button is made with no callback here. The listener is added once the
			// SwitchGearButton exists, because gear.button belongs to that component. code ties
			// the button to gear slot 0 to 4, and its picture is a child of the button itself.
			SwitchGearButton gear = AfButton("Gear" + i, d).gameObject.AddComponent<SwitchGearButton>();
			gear.code = i;
			gear.GetComponent<Button>().onClick.AddListener(gear.button);
			AfButton("Gear" + i + "Off", d, gear.unequip);
			AfButton("Gear" + i + "Info", d, gear.displayGearDetail);
			sd.Gears.Add(AfImage("Gear" + i + "Picture", gear.gameObject));
			sd.GearNames.Add(AfText("Gear" + i + "Name", d));

			// Built the same way as the gear slot. SkillPosition gives the skill slot, 0 to 4, in
			// the same order as Skills and SkillNames.
			SwitchSkillButton skill = AfButton("Skill" + i, d).gameObject.AddComponent<SwitchSkillButton>();
			skill.SkillPosition = i;
			skill.GetComponent<Button>().onClick.AddListener(skill.Click);
			AfButton("Skill" + i + "Off", d, skill.TakeOffSkill);
			AfButton("Skill" + i + "Info", d, skill.ShowSkillInfo);
			sd.Skills.Add(AfImage("Skill" + i + "Picture", skill.gameObject));
			sd.SkillNames.Add(AfText("Skill" + i + "Name", d));
		}
		// Closing only hides the panel, so it can be shown again without being rebuilt.
		AfButton("StaffDetailClose", d, () => d.SetActive(false));
		d.SetActive(false);

		// The skill book of one staff member (five skill bands) or the enemy book (five area
		// kinds): tabs 0-4 and 5-9.
		UI_Skill us = AfPanel("Book", p.canvas).AddComponent<UI_Skill>();
		ui.Skill_UI = us.gameObject;
		GameObject b = us.gameObject;
		us.title = AfText("BookTitle", b);
		us.Buttons = new List<GameObject>();
		// TabID runs 0 to 9, the order of the Buttons list. Per the comment above, 0 to 4 are
		// skill bands and 5 to 9 are enemy area kinds.
		for (int i = 0; i < 10; i++)
		{
			GameObject tab = AfButton("BookTab" + i, b).gameObject;
			SkillTabButton st = tab.AddComponent<SkillTabButton>();
			st.TabID = i;
			tab.GetComponent<Button>().onClick.AddListener(st.Click);
			us.Buttons.Add(tab);
		}
		AfButton("BookClose", b, us.Close);
		DisplaySkills list = AfPanel("BookList", b).AddComponent<DisplaySkills>();
		us.DS = list;
		list.Buttons = new List<GameObject>();
		list.Scrollbar = AfScrollbar("BookScroll", b).gameObject;
		// Like the staff row, the book entry is a parentless template that becomes DisplaySkills'
		// prefab.
		GameObject entry = AfPanel("BookEntry", null);
				DisplaySkillButton dsb = entry.AddComponent<DisplaySkillButton>();
		AfClick(entry, dsb.Click);
		dsb.SkillDisplay = AfImage("BookEntryPicture", entry);
		dsb.SkillName = AfText("BookEntryName", entry);
		list.prefab = EngineLoop.MakePrefab(entry);

		us.skillDisplay = AfPanel("SkillPage", b);
		us.skillName = AfText("SkillName", us.skillDisplay);
		us.skillCode = AfText("SkillKind", us.skillDisplay);
		us.skillDetail = AfText("SkillText", us.skillDisplay);
		us.skillExp = AfText("SkillExp", us.skillDisplay);
		us.skillImage = AfImage("SkillPicture", us.skillDisplay);
		AfButton("LearnSkill", us.skillDisplay, us.ChangeSkill);
		us.enemyDisplay = AfPanel("EnemyPage", b);
		us.enemy_texts = new List<Text>();
		// The lists are filled in a fixed order that readers index by. The texts are name,
		// element, text and three drops (0 to 5). The images are the picture and then three drop
		// pictures (0 to 3).
		foreach (string n in new[] { "Name", "Element", "Text", "Drop0", "Drop1", "Drop2" })
			us.enemy_texts.Add(AfText("Enemy" + n, us.enemyDisplay));
		us.enemy_images = new List<Image>();
		foreach (string n in new[] { "Picture", "Drop0Picture", "Drop1Picture", "Drop2Picture" })
			us.enemy_images.Add(AfImage("Enemy" + n, us.enemyDisplay));
		b.SetActive(false);
	}
}
