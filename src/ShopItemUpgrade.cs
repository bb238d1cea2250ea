using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Upgrade panel of the station open in Craft_UI. The next level of a station is the gear row
/// 1101 + (level - 1) + ItemCode * 4, whose name, detail, sprite and price (column 14) are shown.
/// </summary>
public class ShopItemUpgrade : MonoBehaviour {

	public Text Name;
	public Text Detail;
	public Text Price;
	public Image Display;
	public ShopItemUpgrade_button UpgradeButton;
	int ItemCode, ItemID;

	public void Reset(){
		CraftUIControl CUC=AF.UI_s.Craft_UI.GetComponent<CraftUIControl>();
		ItemCode=CUC.ItemCode;
		ItemID=CUC.ItemID;
		int level=int.Parse(AF.User.ShopItem[ItemID][ItemCode])+1;
		int gearID=1101+(level-1)+ItemCode*4;
		Name.text=AF.Sys.Gear[gearID][1+AF.LanguageSetting];
		Detail.text=AF.Sys.Gear[gearID][5+AF.LanguageSetting];
		Price.text=int.Parse(AF.Sys.Gear[gearID][14]).ToString();
		Display.sprite=AF.item.GearList[gearID];
		UpgradeButton.GearID=gearID;
		UpgradeButton.level=level;
	}

	/// <summary>
	/// Pays the price of the level's gear row, stores the level, rebuilds the station (its worker
	/// moves onto the new one) and opens the craft panel of the new station.
	/// </summary>
	public void Upgrade(int GearID, int level){
		int price=int.Parse(AF.Sys.Gear[GearID][14]);
		if(AF.MC.getmoney()<price){
			AF.MC.ShowOverallUI(AF.MC.GetString(45),AF.MC.GetString(174),AF.MC.GetString(18));
			return;
		}
		AF.MC.setmoney(AF.MC.getmoney()-price);
		AF.User.ShopItem[ItemID][ItemCode]=level.ToString();
		AF.UI_s.ShopItemGenerator.GetComponent<ShopItemGenerator>().CreateItem(ItemCode,ItemID,true);
		AF.MC.ResetCraftTables();
		gameObject.SetActive(false);
		AF.UI_s.ShopItemButtons[ItemCode*4+ItemID].GetComponent<ShopItemButton>().CC.CrafteUIDisplay();
	}
}
