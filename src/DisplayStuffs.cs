/*
 * Lists every non-null User.Stuff entry as a brief card, marks entries assigned to a shop item,
 * and sorts the cards by a chosen key. Display collects assignments from shop items 0 to 3 and
 * builds one StuffBriefClass per stuff entry. It then sorts the list by n and instantiates a card
 * under DisplayArea for each entry. ResetExist only calls Reset again on the existing cards, so
 * their set and order stay the same.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class DisplayStuffs : MonoBehaviour {
    public GameObject Prefab_StuffBrief;
    public GameObject Scrollbar;
    public GameObject DisplayArea;

    public List<GameObject> Prefabs; // Store for resets.

    /// <summary>
    /// n chooses the sort: 0 by name ascending, 1 to 4 by STR, DEX, INT or VIT descending, 5 by
    /// ItemCode descending; any other value keeps User.Stuff order.
    /// </summary>
    public void Display(int n)
    {
        DestroyAll();
        Prefabs = new List<GameObject>();
        Scrollbar.GetComponent<Scrollbar>().value = 1;
        int count = 0;

        // Filter active.
        List<List<int>> FilterActive = new List<List<int>>(); // 0 :ID, 1:kindID, 2:which const.
        for (int code = 0; code<=4;code++)
        {
            for (int id=0;id<=3;id++)
            {
                // Fields 6 to 10 of each non-null shop item hold a stuff ID for slot codes 0 to 4,
                // and the string "0" means unassigned.
                if (AF.User.ShopItem[id] != null)
                if (AF.User.ShopItem[id][6 + code] != (0).ToString())
                {
                    List<int> tempList = new List<int>();
                    tempList.Add(int.Parse(AF.User.ShopItem[id][6 + code]));
                    tempList.Add(code);
                    tempList.Add(id);

                    FilterActive.Add(tempList);
                }
            }
        }

        List<StuffBriefClass> tempStuffBrief = new List<StuffBriefClass>();
        for (int i=0;i< AF.User.Stuff.Length;i++)
        {
            if (AF.User.Stuff[i] != null)
            {
                StuffBriefClass tempClass = new StuffBriefClass();
                tempClass.StuffID = i;
                tempClass.Name = AF.User.Stuff[i][0];
                tempClass.STR = int.Parse(AF.User.Stuff[i][3]);
                tempClass.DEX = int.Parse(AF.User.Stuff[i][5]);
                tempClass.INT = int.Parse(AF.User.Stuff[i][7]);
                tempClass.VIT = int.Parse(AF.User.Stuff[i][9]);
                // There is no break, so a stuff ID found in several assignments takes the last one
                // in code-then-shop order.
                foreach (List<int> entry in FilterActive)
                {
                    if (entry[0] == i)
                    {
                        tempClass.Work = true;
                        tempClass.ItemCode = entry[1];
                        tempClass.ItemID = entry[2];
                    }
                }

                tempStuffBrief.Add(tempClass);
                
            }
        }
        if (n == 0)
            tempStuffBrief.Sort((s1, s2) => s1.Name.CompareTo(s2.Name));
        else if (n == 1)
            tempStuffBrief.Sort((s1, s2) => s2.STR - s1.STR);
        else if (n == 2)
            tempStuffBrief.Sort((s1, s2) => s2.DEX - s1.DEX);
        else if (n == 3)
            tempStuffBrief.Sort((s1, s2) => s2.INT - s1.INT);
        else if (n == 4)
            tempStuffBrief.Sort((s1, s2) => s2.VIT - s1.VIT);
        else if (n == 5)
            tempStuffBrief.Sort((s1, s2) => s2.ItemCode - s1.ItemCode);

        for (int i=0;i< tempStuffBrief.Count;i++)
        {
            GameObject temp = Instantiate(Prefab_StuffBrief, Vector3.zero, Quaternion.identity) as GameObject;
            Prefabs.Add(temp);
            temp.transform.SetParent(DisplayArea.transform);
            temp.GetComponent<StuffBrief>().SBC = tempStuffBrief[i];
            temp.GetComponent<StuffBrief>().Reset();
            count++;
        }

        // The scrollbar appears from eight cards up.
        if (count > 7)
            Scrollbar.SetActive(true);
        else
            Scrollbar.SetActive(false);
    }

    public void ResetExist()
    {
        foreach (GameObject tempObject in Prefabs)
        {
            tempObject.GetComponent<StuffBrief>().Reset();
        }
    }

    void DestroyAll()
    {
        // Skips when no card list exists yet; the old list is not cleared because Display replaces
        // it right after.
        if (Prefabs == null)
            return;
        foreach (GameObject tempObject in Prefabs)
        {
            Destroy(tempObject);
        }
    }

}
