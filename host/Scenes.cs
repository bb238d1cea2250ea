// The scenes, built in code as the scene files did: each builder creates the GameObjects, adds the
// game's components, sets their inspector fields and wires the buttons. Art is left blank.
using System;
using UnityEngine;

public static partial class Scenes
{
	public static void Register()
	{
		EngineLoop.RegisterScene("Logo", Logo);
		EngineLoop.RegisterScene("Start", TitleScene);
		EngineLoop.RegisterScene("NewGame", NewGameScene);
		EngineLoop.RegisterScene("AF", AFScene);
	}

	/// <summary>The logo: waits, sets first-launch preferences, then asks for the title.</summary>
	static void Logo()
	{
		Obj("Logo").AddComponent<LogoMenu>().waittime = 2f;
	}

	/// <summary>A new object, under a parent if one is given.</summary>
	static GameObject Obj(string name, GameObject parent = null)
	{
		GameObject g = new GameObject(name);
		if (parent != null)
			g.transform.SetParent(parent.transform);
		return g;
	}
}
