/*
 * Shows four groups of decoration buttons, hides groups past the unlock level, and highlights the
 * entry in use for slot DecoID. Each button has a flat index across the groups. That index keys
 * both AF.User.Decorations, whose lists are created here with eight "0"/"1" flags, one per slot,
 * and AF.User.decoration, which holds the chosen index per slot. Click records a choice and marks
 * it seen, then reruns Reset to redraw.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Linq;

public class DecorationDisplay : MonoBehaviour
{
	public int DecoID;
	public List<GameObject> Decoration0;
	public List<GameObject> Decoration1;
	public List<GameObject> Decoration2;
	public List<GameObject> Decoration3;
	private List<List<GameObject>> Decos;

	public Sprite Onuse;
	public Sprite Offuse;

	void OnEnable()
	{
		Reset();
	}

	void Reset()
	{
		// Entry 0 is created with all flags "1", so it never shows the new marker.
		if (AF.User.Decorations[0] == null)
		{
			List<string> texts = new List<string>();
			for (int i = 0; i <= 7; i++)
			{
				texts.Add(1.ToString());
			}
			AF.User.Decorations[0] = texts;
		}

		Decos = new List<List<GameObject>>();
		Decos.Add(Decoration0);
		Decos.Add(Decoration1);
		Decos.Add(Decoration2);
		Decos.Add(Decoration3);

		int unlockcount = AF.User.decorationlock;

		for(int i = 0;i < Decos.Count;i++)
		{
			// Group i is visible when decorationlock is at least i, so group 0 shows for any value
			// of zero or more.
			if (unlockcount >= i)
			{
				for (int j = 0; j < Decos[i].Count; j++)
				{
					Decos[i][j].SetActive(true);
					Decos[i][j].GetComponent<Image>().sprite = Offuse;
					Decos[i][j].GetComponent<Image>().color = Color.white;

					// The flat index is the sum of the earlier group sizes plus j; with sizes 4
					// and 4, group 1 position 2 gives 6.
					int entry = 0;
					for (int k = 0; k <= i - 1; k++)
					{
						entry = entry + Decos[k].Count;
					}
					entry = entry + j;

					// A flag other than "1" on an existing entry leaves the marker unchanged.
					if (AF.User.Decorations[entry] != null)
					{
						if (AF.User.Decorations[entry][DecoID] == 1.ToString())
						{
							Decos[i][j].transform.FindChild ("new").gameObject.SetActive (false);
						}
					}
					else
					{
						Decos[i][j].transform.FindChild ("new").gameObject.SetActive (true);
					}
				}
			}
			else
			{
				foreach(GameObject go in Decos[i])
				{
					go.SetActive(false);
				}
			}
		}
		// Turns the flat in-use index back into a group and position; with sizes 4 and 4, usage 5
		// gives group=1 and usage 1. The value must be below the total entry count.
		int usage = AF.User.decoration[DecoID];
		int group = 0;
		while(usage >= Decos[group].Count)
		{
			usage = usage - Decos[group].Count;
			group++;
		}

		Decos[group][usage].GetComponent<Image>().sprite = Onuse;
		Decos[group][usage].GetComponent<Image>().color = Color.green;
		Decos[group][usage].transform.FindChild("new").gameObject.SetActive(false);
	}


	public void Click(int i)
	{
		AF.User.decoration[DecoID] = i;
		// A first visit creates eight "0" flags, and then this slot's flag becomes "1", which
		// marks the entry seen.
		if (AF.User.Decorations[i] == null)
		{
			List<string> texts = new List<string>();
			for (int j = 0; j <= 7; j++)
			{
				texts.Add(0.ToString());
			}
			AF.User.Decorations[i] = texts;
		}
		if (AF.User.Decorations[i][DecoID] == 0.ToString())
		{
			AF.User.Decorations[i][DecoID] = 1.ToString();
		}
		Reset();
		AF.UI_s.ResetShopBackground();
	}
}
