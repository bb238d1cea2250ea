using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The message dialog: MainControl.ShowOverallUI fills its three texts.
/// </summary>
public class UI_overall : MonoBehaviour
{
    public Text title;
    public Text main;
    public Text button;
}
