/*
 * On click, passes GearID and MyID to the craft UI's TakeThingsFromCraftList.
 */
using UnityEngine;

public class CraftingGearOnclick : MonoBehaviour {
	public int GearID;
	public int MyID;
	void OnMouseDown(){
		AF.UI_s.Craft_UI.GetComponent<CraftUIControl>().TakeThingsFromCraftList(GearID,MyID);
	}
}
