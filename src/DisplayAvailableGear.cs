/*
 * Fills a seven-column grid with gear buttons for the craft UI and toggles its scrollbar. When the
 * craft UI's ItemCode is 3 it lists storage entries instead of craftable gear. Otherwise it lists
 * unlocked gear in the GearCode range, greys those that CheckCraftAvailable rejects and tags the
 * one saved as the auto choice. ResetButtonsColor later recolours the same buttons from their
 * GearID values.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class DisplayAvailableGear : MonoBehaviour {
	public GameObject prefab;
	public List<GameObject> Buttons;
	public GameObject Scrollbar;

	private float DragFromY = 0.0f;

	public void Display(int GearCode)
	{
		if (AF.UI_s.Craft_UI.GetComponent<CraftUIControl>().ItemCode == 3)
		{
			foreach (GameObject t in Buttons)
			{
				Destroy(t);
			}
			Buttons = new List<GameObject>();
			int fullRows = 0;
			int objectsCount = 0;
			List<int> SearchList = new List<int>();
			List<int> SearchList2 = new List<int>();
			// Storage rows whose column 5 parses to 0 are listed, and column 0 picks the sprite.
			for (int j = 0; j < AF.User.Storage.Count; j++)
			{
				if (int.Parse(AF.User.Storage[j][5]) == 0)
				{
					SearchList.Add(j);
					SearchList2.Add(int.Parse(AF.User.Storage[j][0]));
				}
			}
			for (int j = 0; j < SearchList.Count; j++)
			{
				GameObject b = (GameObject)Instantiate(prefab, Vector3.zero, Quaternion.identity);
				Buttons.Add(b);
				b.transform.SetParent(gameObject.transform);
				b.GetComponent<DisplayingGearButton>().Child.GetComponent<Image>().sprite = AF.item.GearList[SearchList2[j]];
				// Here GearID holds the storage row index, not a gear index.
				b.GetComponent<DisplayingGearButton>().GearID = SearchList[j];
				b.GetComponent<DisplayingGearButton>().Auto.gameObject.SetActive(false);

				// fullRows counts full rows of 7; 21 items give 3 and a visible scrollbar, 14 give 2
				// and none.
				objectsCount++;
				if (objectsCount == 7)
				{
					objectsCount = 0;
					fullRows++;
				}
			}
			if (fullRows > 2)
			{
				Scrollbar.SetActive(true);
			}
			else
			{
				Scrollbar.SetActive(false);
			}
		}
		else
		{

		foreach(GameObject t in Buttons)
		{
			Destroy(t);
		}
		Buttons = new List<GameObject> ();
		int fullRows = 0;
			int objectsCount = 0;
			// AF.GearCode holds range bounds, so code n covers indices from GearCode[n] up to but
			// excluding GearCode[n+1].
			int start = AF.GearCode[GearCode];
			int end = AF.GearCode[(GearCode) + 1];
			int MyCode = AF.UI_s.Craft_UI.GetComponent<CraftUIControl>().CC.ItemCode;
			int MyID = AF.UI_s.Craft_UI.GetComponent<CraftUIControl>().CC.ItemID;
			// AutoID stays -999, which matches no button, unless CraftList[10] at
			// ItemCode*4+ItemID holds something other than "0"; code 2 with ID 1 reads entry 9.
			int AutoID = -999;
			if (AF.User.CraftList[10][(MyCode * 4 + MyID)] != "0")
			{
				AutoID = int.Parse(AF.User.CraftList[10][(MyCode * 4 + MyID)]);
			}
			List<int> SearchList = new List<int>();
			for(int j = start; j < end; j++)
			{
				if (AF.User.CraftAvailable [j])
				{
					SearchList.Add (j);
				}
			}
			// The returned flags line up with SearchList by position, so Available[j] belongs to
			// SearchList[j].
			bool[] Available = AF.MC.CheckCraftAvailable (SearchList);
			for (int j = 0; j < SearchList.Count; j++)
			{
				try
				{
					// Only gear whose first Sys.Gear column equals the craft UI's ItemCode becomes
					// a button. A gear whose row fails to parse is logged by index and skipped.
					if (int.Parse (AF.Sys.Gear[SearchList[j]][0]) == AF.UI_s.Craft_UI.GetComponent<CraftUIControl>().ItemCode)
					{
						GameObject b = (GameObject)Instantiate (prefab, Vector3.zero, Quaternion.identity);
						Buttons.Add (b);
						b.transform.SetParent (transform);
						b.GetComponent<DisplayingGearButton> ().Child.GetComponent<Image>().sprite = AF.item.GearList [SearchList [j]];
						b.GetComponent<DisplayingGearButton>().GearID = SearchList[j];
						if (!Available [j])
						{
							b.GetComponent<Image> ().color = new Color (0.7f, 0.7f, 0.7f, 1f);
						}
						if (SearchList [j] == AutoID)
						{
							b.GetComponent<DisplayingGearButton>().Auto.gameObject.SetActive(true);
						}
						else
						{
							b.GetComponent<DisplayingGearButton>().Auto.gameObject.SetActive(false);
						}

						objectsCount++;
						if (objectsCount == 7)
						{
							objectsCount = 0;
							fullRows++;
						}
					}
				}
				catch
				{
					Debug.Log (SearchList [j]);
				}

		}
			// Code 10 also lists indices 800 to 899 under the same rules and continues the same
			// row count. This loop has no try/catch, so a parse error here ends Display.
			if (GearCode == 10)
			{
				int start2 = 800;
				int end2 = 900;
				int MyCode2 = AF.UI_s.Craft_UI.GetComponent<CraftUIControl>().CC.ItemCode;
				int MyID2 = AF.UI_s.Craft_UI.GetComponent<CraftUIControl>().CC.ItemID;
				int AutoID2 = -999;
				if (AF.User.CraftList[10][(MyCode2 * 4 + MyID2)] != "0")
				{
					AutoID2 = int.Parse(AF.User.CraftList[10][(MyCode2 * 4 + MyID2)]);
				}
				List<int> SearchList2 = new List<int>();
				for (int j = start2; j < end2; j++)
				{
					if (AF.User.CraftAvailable[j])
					{
						SearchList2.Add(j);
					}
				}
				bool[] Available2 = AF.MC.CheckCraftAvailable(SearchList2);
				for (int j = 0; j < SearchList2.Count; j++)
				{
					if (int.Parse(AF.Sys.Gear[SearchList2[j]][0]) == AF.UI_s.Craft_UI.GetComponent<CraftUIControl>().ItemCode)
					{
						GameObject b = (GameObject)Instantiate(prefab, Vector3.zero, Quaternion.identity);
						Buttons.Add(b);
						b.transform.SetParent(transform);
						b.GetComponent<DisplayingGearButton>().Child.GetComponent<Image>().sprite = AF.item.GearList[SearchList2[j]];
						b.GetComponent<DisplayingGearButton>().GearID = SearchList2[j];
						if (!Available2[j])
						{
							b.GetComponent<Image>().color = new Color(0.7f, 0.7f, 0.7f, 1f);
						}
						if (SearchList2[j] == AutoID2)
						{
							b.GetComponent<DisplayingGearButton>().Auto.gameObject.SetActive(true);
						}
						else
						{
							b.GetComponent<DisplayingGearButton>().Auto.gameObject.SetActive(false);
						}

						objectsCount++;
						if (objectsCount == 7)
						{
							objectsCount = 0;
							fullRows++;
						}
					}

				}
			}
			if (fullRows > 2)
			{
				Scrollbar.SetActive(true);
				// Exactly three full rows with no remainder (21 buttons) hides the scrollbar; 22
				// buttons give 3 rows plus 1 and show it.
				if ((fullRows == 3)&&(objectsCount == 0))
				{
					Scrollbar.SetActive(false);
				}
			}
			else
			{
				Scrollbar.SetActive(false);
			}
	}
	}

	/// <summary>
	/// Rechecks availability for the current buttons, passing their GearIDs in list order, and sets
	/// each one grey or white, which also undoes an earlier grey.
	/// </summary>
	public void ResetButtonsColor()
	{
		List<int> SearchList = new List<int>();
		foreach (GameObject b in Buttons)
		{
			SearchList.Add(b.GetComponent<DisplayingGearButton> ().GearID);
		}
		bool[] Available = AF.MC.CheckCraftAvailable (SearchList);
		for (int j = 0; j < Buttons.Count; j++)
		{
			if (!Available [j])
			{
				Buttons[j].GetComponent<Image> ().color = new Color (0.7f, 0.7f, 0.7f, 1f);
			}
			else
			{
				Buttons[j].GetComponent<Image> ().color = Color.white;
			}
		}
	}

}
