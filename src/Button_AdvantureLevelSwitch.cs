/*
 * Steps the adventure choice of the gear shown in the craft UI by valueChange, clamped between 0
 * and the number of filled adventure slots, then redraws that gear's details.
 */
using UnityEngine;

public class Button_AdvantureLevelSwitch : MonoBehaviour
{
    public int valueChange;

    public void click()
    {
        int i = AF.UI_s.Craft_UI.GetComponent<CraftUIControl>().DisplayingGearID;
        int j = AF.User.advchoice[i];
        int n = 0;
        // For example, gear 2 checks slots 9, 10, 11 and 34.
        for (int d = 1; d < 4; d++)
        {
            if (AF.User.Advanture[(i * 4)+d] != null)
                n++;
        }
        if (AF.User.Advanture[i+32] != null)
            n++;
        j = j + valueChange;
        if (j > n)
            j = n;
        if (j < 0)
            j = 0;
        AF.User.advchoice[i] = j;
        AF.UI_s.Craft_UI.GetComponent<CraftUIControl>().Button_AdvantureDetail(i);
    }
}
