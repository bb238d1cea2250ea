/*
 * Routes a button press: IDs up to 19 go to CC.Click() and higher IDs to CoC.Click(), and an unset
 * target ignores the press.
 */
using UnityEngine;

public class ShopItemButton : MonoBehaviour {
    
    public CraftControl CC;
    public ChestOnclick CoC;
    public int ID;
    
    public void click() {
        if (ID <= 19) {
            if (CC != null) {
                CC.Click();
            }
        } else {
            if (CoC != null) {
                CoC.Click();
            }
        }
    }
}
