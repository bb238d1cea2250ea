using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A fighter's status icons: Act binds the fighter, Renew redraws its active statuses (Statu[k] >
/// 0) left to right in the Icons slots, StatusSprites[k] for status k, and hides the unused slots.
/// </summary>
public class Self_showstatus : MonoBehaviour
{
    public List<Sprite> StatusSprites;
    public List<SpriteRenderer> Icons;
    StuffClass SC;

    public void Act(StuffClass sc)
    {
        SC = sc;
        Renew();
    }

    public void Renew()
    {
        int n = 0;
        for (int k = 0; k < StatusSprites.Count; k++)
        {
            if (SC.Statu[k] > 0 && n < Icons.Count)
            {
                Icons[n].sprite = StatusSprites[k];
                n++;
            }
        }
        for (int i = 0; i < Icons.Count; i++)
        {
            Icons[i].enabled = i < n;
        }
    }
}
