/*
 * Checks combat pieces on bare GameObjects: loading a worker and gear rows into a StuffClass,
 * status turns, deep copying, damage against magic defence, and an enemy's return to place after
 * an interrupted attack. Only the last test plays a full game, through Play.NewGame and a reload,
 * where a skill poisons an enemy. The other tests build the components or StuffClass values they
 * read directly.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class FighterTests
{
	static StuffDBmanager StuffDB()
	{
		// Gives each call its own new StuffDBmanager on a fresh object.
		return new GameObject("StuffDB").AddComponent<StuffDBmanager>();
	}

	[Fact]
	public void StaffWithAWeaponLoadsWithItsRanges()
	{
		// Replaces the shared AF.User with a new component whose rows for staff 3 are filled in
		// below.
		AF.User = new GameObject("User").AddComponent<MyDbpass_User>();
		// Name, HP/exp, STR/exp, DEX/exp, INT/exp, VIT/exp, LUK/exp, skill0..4, skillLock
		AF.User.Stuff[3] = new List<string> { "Ann", "100", "0", "10", "0", "11", "0", "12", "0", "13", "0", "14", "0", "999", "999", "999", "999", "999", "0" };
		// gearID, ATKname, MATKname, ATKmin, ATKmax, magic, mATK min, mATK max, crafter, price
		AF.User.Onuse[3 * 5] = new List<string> { "301", "0", "0", "12", "20", "1", "5", "9", "3", "100" };
		// Gear rows come in blocks of five per staff, so staff 3 starts at 15 (3 × 5). This row at
		// offset 2 is expected to load as defence 4–6 and magic defence 3–5 in element 1.
		AF.User.Onuse[3 * 5 + 2] = new List<string> { "600", "0", "0", "4", "6", "2", "3", "5", "3", "100" };

		StuffClass sc = new StuffClass();
		// ref lets PutDBinStuff fill the caller's instance. HP 100 and the weapon's ranges 12–20,
		// magic 1 and 5–9 are then read straight back.
		StuffDB().PutDBinStuff(ref sc, 3);

		Assert.True(sc.Stuff);
		Assert.Equal(100, sc.HP);
		Assert.Equal(new[] { 12, 20, 1, 5, 9 }, new[] { sc.ATKmin0, sc.ATKmax0, sc.magic0, sc.MATKmin0, sc.MATKmax0 });
		Assert.False(sc.LeftShield);
		Assert.Equal(new[] { 4, 6, 3, 5 }, new[] { sc.DEFmin, sc.DEFmax, sc.MDEFmin[1], sc.MDEFmax[1] });
	}

	[Fact]
	public void AStatusCountsDownToZeroOverItsTurns()
	{
		RollSkill rs = new GameObject("RS").AddComponent<RollSkill>();
		StuffClass sc = new StuffClass();
		// Sets status 0 for 3 turns. Each renew takes one off (3 → 2 → 1 → 0), and a fourth renew
		// must leave it at 0.
		Assert.True(rs.PutStatusIntoStuffClass(ref sc, 0, 3));
		for (int left = 2; left >= 0; left--)
		{
			rs.RenewStatusInStuffClass(ref sc);
			Assert.Equal(left, sc.Statu[0]);
		}
		rs.RenewStatusInStuffClass(ref sc);
		Assert.Equal(0, sc.Statu[0]);
	}

	[Fact]
	public void ADeepCopyStaysSeparate()
	{
		StuffClass src = new StuffClass();
		src.Name = "Ann";
		src.Attribute[2] = 30;
		src.MDEFmin[0] = 8;
		src.Statu[29] = 2;
		src.skills.Add(12);

		StuffClass copy = new StuffClass();
		// Each array and the skills list of the copy is then changed. The source keeping 30, 8, 2
		// and [12] shows that none of them is shared.
		StuffDB().PutSCinSC(ref copy, src);
		copy.Attribute[2] = 0;
		copy.MDEFmin[0] /= 2;
		copy.Statu[29] = 0;
		copy.skills.Add(5);

		Assert.Equal("Ann", copy.Name);
		Assert.Equal(30, src.Attribute[2]);
		Assert.Equal(8, src.MDEFmin[0]);
		Assert.Equal(2, src.Statu[29]);
		Assert.Equal(new List<int> { 12 }, src.skills);
	}

	[Fact]
	public void MagicDefenceScaledForAHitStaysAsStored()
	{
		StuffClass caster = new StuffClass();
		caster.ATKmin0 = caster.ATKmax0 = 20;
		caster.magic0 = 3;
		caster.MATKmin0 = caster.MATKmax0 = 30;
		// A material target, whose magic defence counts half for each hit.
		StuffClass target = new StuffClass();
		target.Stuff = true;
		target.MDEFmin[0] = target.MDEFmax[0] = 10;
		fomula f = new GameObject("fomula").AddComponent<fomula>();

		// Each calculation is called twice with equal results. The final check shows that the
		// per-hit halving for a material target left the stored 10s untouched.
		Assert.Equal(25, f.MagicDamageCalculat(caster, target, 3, 30));
		Assert.Equal(25, f.MagicDamageCalculat(caster, target, 3, 30));
		Assert.Equal(45, f.DamageCalculate(caster, target, false, true));
		Assert.Equal(45, f.DamageCalculate(caster, target, false, true));
		Assert.Equal(new[] { 10, 10 }, new[] { target.MDEFmin[0], target.MDEFmax[0] });
	}

	[Fact]
	public void AnEnemyStoppedMidLungeStandsBackInItsPlace()
	{
		GameObject g = new GameObject("Wolf");
		EnemyAnimator ea = g.AddComponent<EnemyAnimator>();
		ea.SR = g.AddComponent<SpriteRenderer>();
		ea.SO = g.AddComponent<SpriteOutline>();
		ea.Sprite_front = ea.Sprite_left = ea.Sprite_right = ea.Sprite_back = new List<Sprite> { new Sprite(), new Sprite(), new Sprite() };
		ea.RegulatSpeed = 1f;
		// One 0.1-second step lets the object settle before its home position is taken.
		EngineLoop.Run(0.1f);
		Vector3 home = g.transform.position;

		ea.Animate_start(1f, "attack");
		EngineLoop.Run(1.2f);
		// skill_start replaces the running attack. After 2 more seconds the x position must equal
		// home, and the object is then destroyed.
		ea.Animate_start(1f, "skill_start");
		EngineLoop.Run(2f);
		Assert.Equal(home.x, g.transform.position.x);
		Object.Destroy(g);
	}

	[Fact]
	public void APoisonStrikerPoisonsTheEnemyItHits()
	{
		// Tomas on the stable with the poison striker skill and so little attack that each fight
		// lasts many hits.
		Play.NewGame();
		AF.User.tutorial = 100;
		AF.User.money = 5000;
		AF.User.ShopItem[0] = "0,0,0,0,1,1,0,0,0,0,2,0,0".Split(',').ToList();
		// Worker 2 gets 3000 HP and 0 in fields 3 and 7. Skill slot 0 is set to 229, and that
		// skill's row is filled with 58 entries of 999.
		AF.User.Stuff[2][1] = "3000";
		AF.User.Stuff[2][3] = AF.User.Stuff[2][7] = "0";
		AF.User.Stuff[2][13] = "229";
		AF.User.StuffSkill[229] = Enumerable.Repeat("999", 58).ToList();
		// Onuse[10] is staff 2's first gear slot (2 × 5), a sword with attack 1–2.
		AF.User.Onuse[10] = "301,1,0,1,2,0,0,0,2,62".Split(',').ToList();
		AF.MC.UnlockAdvanture(0);
		Play.Reload(3f);
		// Runs follow one another until a fight comes up; a meal's status lands on Tomas.
		AF.MC.AdvantureAuto = true;
		Play.Do("click horse0", "click Area0", "click GoAdventureAuto");

		string info = "";
		// Polls lane 0's info line every 0.1 seconds for up to 6000 steps (600 seconds). It stops
		// at a status line that does not start with Tomas, which passes over the meal status Tomas
		// gets.
		for (int i = 0; i < 6000 && !(info.EndsWith(" status.") && !info.StartsWith("Tomas")); i++)
		{
			EngineLoop.Run(0.1f);
			info = Play.Text("Lane0Info") ?? "";
		}
		Assert.EndsWith(" got Poison status.", info);
	}
}
