/*
 * On first launch, picks a language index from the system language and sets music and sfx volume
 * to full. It then waits waittime seconds and loads the Start scene. Setting and StartControl use
 * the stored index to look up AF.Language, so the values 0 to 3 must match that order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class LogoMenu : MonoBehaviour
{
    public float waittime;
    // Use this for initialization
    void Start()
    {
        // Runs only when no language key exists, so a choice saved later is never overwritten. The
        // volume defaults are written in the same branch.
        if (!PlayerPrefs.HasKey("language"))
        {
            // Chinese and ChineseSimplified map to 1, ChineseTraditional to 2 and Japanese to 3.
            // English and every other language fall back to 0. Setting.Default repeats this
            // mapping, so the two must change together.
            switch (Application.systemLanguage.ToString())
            {
                case ("Chinese"):
                    PlayerPrefs.SetInt("language", 1);
                    break;
                case ("ChineseSimplified"):
                    PlayerPrefs.SetInt("language", 1);
                    break;
                case ("ChineseTraditional"):
                    PlayerPrefs.SetInt("language", 2);
                    break;
                case ("English"):
                    PlayerPrefs.SetInt("language", 0);
                    break;
                case ("Japanese"):
                    PlayerPrefs.SetInt("language", 3);
                    break;
                default:
                    PlayerPrefs.SetInt("language", 0);
                    break;
            }
            PlayerPrefs.SetFloat("music", 1f);
            PlayerPrefs.SetFloat("sfx", 1f);
        }
        StartCoroutine(Act());
    }
    IEnumerator Act()
    {
        yield return new WaitForSeconds(waittime);
        SceneManager.LoadScene("Start");
    }
}
