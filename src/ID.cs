/*
 * Shows a detail popup for MyID, skipping -1: enemies use the Sys enemy name and detail strings,
 * other ids their Gear row.
 */
using UnityEngine;
public class ID : MonoBehaviour
{
    public int MyID;
    public bool enemy = false;

    public void ShowDetail()
    {
        if (MyID == -1)
            return;
        if (enemy)
            AF.MC.ShowOverallUI(AF.Sys.ReadString("enemy", "name" + AF.Lang[AF.LanguageSetting], MyID), AF.Sys.ReadString("enemy", "detail" + AF.Lang[AF.LanguageSetting], MyID), AF.MC.GetString(18));
        else
            AF.MC.ShowOverallUI(AF.MC.GetString(30), AF.Sys.Gear[MyID][1 + AF.LanguageSetting], AF.MC.GetString(18));//Gear
    }

}
