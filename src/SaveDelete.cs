/*
 * Confirmation dialog for deleting a save slot. reset fills its three labels and remembers the
 * slot. Yes asks SlotChoose to wipe that slot's database and hides the dialog, while No only hides
 * it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class SaveDelete : MonoBehaviour
{
    public List<Text> texts;
    private int slotID;
    public SlotChoose SC;
    public void reset(int SlotID, string Main, string button0, string button1)
    {
        texts[0].text = Main;
        texts[1].text = button0;
        texts[2].text = button1;
        slotID = SlotID;
    }
    public void Yes()
    {
        SC.DeleteFromDB(slotID);
        gameObject.SetActive(false);
    }
    public void No()
    {
        gameObject.SetActive(false);
    }
}
