/*
 * Shows one material by id: its GearList sprite, its Gear-table name for LanguageSetting, and the
 * user's Material count.
 */
using UnityEngine;
using UnityEngine.UI;

public class MaterialPrefab : MonoBehaviour
{
    public Image material;
    public Text name, number;

    public void Reset(int id)
    {
        material.sprite = AF.item.GearList[id];
        name.text = AF.Sys.Gear[id][1 + AF.LanguageSetting];
        number.text = AF.User.Material[id].ToString();
    }

}
