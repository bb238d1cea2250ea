/*
 * Shows one element variant of a gear and the materials it needs in the crafting UI.
 * DisplayElementAndMaterial wraps the choice into 0 to 5 and derives the element's Sys.Gear row
 * from the gear's field 11. It then sets the name text and colour and fills material slots 1 and 2
 * of CraftUIControl. Button_DisplayElement steps the choice through the same path.
 */
using UnityEngine;
using UnityEngine.UI;

public class Element : MonoBehaviour {
    int choice;
    public Text display;
    public int GearID;
    public int ElementID;
    public int ElementCode;

    public void DisplayElementAndMaterial(int element)
    {
        ElementCode = element;
        int elementBase = int.Parse(AF.Sys.Gear[GearID][11]);
        choice = element;
        // The wrap is a single step: -1 and -3 both become 5, and any value over 5 becomes 0,
        // while ElementCode keeps the unwrapped input.
        if (choice < 0)
            choice = 5;
        else if (choice > 5)
            choice =0;
        // There are six element rows per base, starting at 1001; base 2 with choice 3 gives 1001 +
        // 6 + 3 = 1010.
        ElementID = 1001 + (elementBase-1) * 6 + choice;
        display.text = AF.Sys.Gear[ElementID][1+AF.LanguageSetting];
        display.color = AF.MagicColor[choice] / 255f;
        displayMaterial();
    }

    public void Button_DisplayElement(int ChangeValue)
    {
        DisplayElementAndMaterial(choice + ChangeValue);
    }

    void displayMaterial()
    {
        CraftUIControl CUC = AF.UI_s.Craft_UI.GetComponent<CraftUIControl>();

        // Material
        CUC.MaterialDis[0].transform.parent.gameObject.SetActive(false);
        CUC.Material[0].text = null;
        CUC.MaterialNeed[0].text = null;

        // Slot 0 stays 0 and unused; slots 1 and 2 take material IDs from fields 17 and 19 and
        // needed counts from fields 18 and 20.
        CUC.materialDisplayingID = new int[3];
        for (int i=1;i<=2;i++)
        {
            int materialCode = int.Parse(AF.Sys.Gear[ElementID][15 + (i * 2)]);
            CUC.materialDisplayingID[i] = materialCode;
            int materialRequiring = int.Parse(AF.Sys.Gear[ElementID][16 + (i * 2)]);
            int materialHolding = AF.User.Material[materialCode];

            CUC.MaterialDis[i].transform.parent.gameObject.SetActive(true);
            CUC.Material[i].text = AF.Sys.Gear[materialCode][1 + AF.LanguageSetting];
            // Shown as held/needed, such as 3/5, and grey while held is below needed.
            CUC.MaterialNeed[i].text = materialHolding.ToString() + "/" + materialRequiring.ToString();
            if (materialHolding >= materialRequiring)
            {
                CUC.Material[i].color = Color.white;
                CUC.MaterialNeed[i].color = Color.white;
            }
            else
            {
                CUC.Material[i].color = Color.gray;
                CUC.MaterialNeed[i].color = Color.gray;
            }
            CUC.MaterialDis[i].sprite = AF.item.GearList[materialCode];

        }



    }
}
