/*
 * Passes this button's GearID and level on to the ShopItemUpgrade component's Upgrade.
 */
using UnityEngine;

public class ShopItemUpgrade_button : MonoBehaviour {
    
    public int GearID;
    public int level;

    public void click()
    {
        AF.UI_s.ShopItemUpgrade.GetComponent<ShopItemUpgrade>().Upgrade(GearID, level);
    }
}
