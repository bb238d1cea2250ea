/*
 * Holds one button's icon, label and ID; clicking asks the skill panel for its details.
 */
using UnityEngine;
using UnityEngine.UI;

public class DisplaySkillButton : MonoBehaviour
{
	public Image SkillDisplay;
	public Text SkillName;
	public int SkillID;

	public void Click()
	{
		AF.UI_s.Skill_UI.GetComponent<UI_Skill>().DisplaySkillDetail(SkillID);
	}
}
