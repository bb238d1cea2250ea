// The new-game scene: the name and gender page, the pet page, and the story played over the town map
// with its captions, speakers, the player's character and the two boss pictures.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static void NewGameScene()
	{
		MyDbpass_Sys sys = Obj("SysDB").AddComponent<MyDbpass_Sys>();
		sys.DBnameSys = "system.db";
		MyDbpass_User user = Obj("UserDB").AddComponent<MyDbpass_User>();
		user.ScenceID = 1;

		ShowControl show = Obj("NewGame").AddComponent<ShowControl>();
		show.Sys = sys;
		show.User = user;
		show.DBname = new List<string>(SaveSlots);
		show.BGmusic = Obj("StoryMusic", show.gameObject).AddComponent<AudioSource>();
		show.Button = Obj("ClickSound", show.gameObject).AddComponent<AudioSource>();
		show.Explore0 = Obj("Explore0", show.gameObject).AddComponent<AudioSource>();
		show.Explore1 = Obj("Explore1", show.gameObject).AddComponent<AudioSource>();

		// The town map the story drifts over, its effects (hidden until the story shows them) and the
		// three townsfolk who speak.
		show.map = Obj("Map");
		show.Particals = new List<GameObject>();
		for (int i = 0; i < 6; i++)
		{
			GameObject p = Obj("Effect" + i, show.map);
			if (i < 4)
				p.AddComponent<ParticleSystem>();
			p.SetActive(false);
			show.Particals.Add(p);
		}
		GameObject bubble = EngineLoop.MakePrefab(SpeechBubble("Bubble", null));
		show.CSs = new List<Speak>();
		for (int i = 0; i < 3; i++)
		{
			Speak s = Obj("Townsfolk" + i, show.map).AddComponent<Speak>();
			s.Lines = bubble;
			show.CSs.Add(s);
		}
		show.Stuff = StoryCharacter("Hero", bubble);
		show.Boss = new List<GameObject> { StoryCharacter("Boss0", bubble), StoryCharacter("Boss1", bubble) };
		EngineLoop.MakePrefab(show.Boss[0]);
		EngineLoop.MakePrefab(show.Boss[1]);

		// The canvas: captions are made from the Caption prefab under it.
		show.Canvas = Obj("Canvas");
		show.Canvas.AddComponent<Animator>();
		// A caption rises and fades out, as the game's floating captions do.
		GameObject caption = MenuText("Caption", null).gameObject;
		caption.AddComponent<Self_moveup>();
		show.Text = EngineLoop.MakePrefab(caption);
		show.Image = Obj("Curtain", show.Canvas).AddComponent<Image>();
		show.Image.gameObject.AddComponent<Animator>();
		GameObject skip = Obj("Skip", show.Canvas);
		skip.AddComponent<Button>().onClick.AddListener(show.Skip);
		show.skipText = MenuText("SkipText", skip);

		// Page 0: the name and the gender; the frame on the chosen gender is the one shown.
		GameObject namePage = Obj("NamePage", show.Canvas);
		show.inputfield = Obj("NameInput", namePage).AddComponent<InputField>();
		show.SexFrame = new List<GameObject> { Obj("MaleFrame", namePage), Obj("FemaleFrame", namePage) };
		show.SexFrame[1].SetActive(false);
		show.texts = new List<Text>
		{
			MenuText("NameTitle", namePage),
			MenuButton("Male", namePage, show.ButtonClick, () => show.SexFrame[0].SetActive(true), () => show.SexFrame[1].SetActive(false)),
			MenuButton("Female", namePage, show.ButtonClick, () => show.SexFrame[1].SetActive(true), () => show.SexFrame[0].SetActive(false)),
			MenuButton("NameOK", namePage, show.ButtonClick, show.SelectSex),
		};

		// Page 1: the pet, picked anew each time the page opens.
		GameObject petPage = Obj("PetPage", show.Canvas);
		show.PC = petPage.AddComponent<Petchoose>();
		show.PC.PetSprites = Blanks(8);
		show.PC.Pet = Obj("Pet", petPage).AddComponent<Image>();
		show.texts.Add(MenuText("PetTitle", petPage));
		show.texts.Add(MenuButton("PetOK", petPage, show.ButtonClick, show.SelectPet));
		MenuButton("PetLeft", petPage, show.ButtonClick, () => show.PC.SetPet(-1)).text = "<";
		MenuButton("PetRight", petPage, show.ButtonClick, () => show.PC.SetPet(1)).text = ">";
		petPage.SetActive(false);
		show.Pages = new List<GameObject> { namePage, petPage };

		show.Loading = LoadingScreen();
	}

	/// <summary>A character of the story, with its speech bubble.</summary>
	static GameObject StoryCharacter(string name, GameObject bubble)
	{
		GameObject g = Character(name, "surprise", "pose");
		g.AddComponent<Speak>().Lines = bubble;
		return g;
	}
}
