/*
 * Forwards a craft tab click to ResetGearTab with this tab's Order and GearCode.
 */
using UnityEngine;

public class CraftTabOnclick : MonoBehaviour
{
    public int GearCode;
    public int Order;

    public void Onclick()
    {
        AF.UI_s.Craft_UI.GetComponent<CraftUIControl>().ResetGearTab(Order, GearCode);
    }
}
