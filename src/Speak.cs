/*
 * Types a line into a speech bubble kept above its object, one visible character at a time, with a
 * blip for each character. Speaking spawns the bubble under a parent and starts speakSteps, which
 * copies simple rich-text tags onto each character and treats '@' as a silent pause. Afterwards
 * the bubble either removes itself or shows its End marker and sets speakover; EndSpeak shows the
 * full line at once and DestroySpeek removes the bubble.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Linq;
using System.Text.RegularExpressions;

public class Speak : MonoBehaviour
{
    GameObject bubble;
    public GameObject Lines;
    string Line;
    float speed;
    /// <summary>
    /// After a pause character, speakSteps waits a full speed seconds instead of only speed/30.
    /// </summary>
    char[] symbles = { '@' };
    bool selfDestroy;

    public bool speakover;
    // Update is called once per frame
    void Update()
    {
        // Keeps the bubble 30 units above the speaker every frame so it follows any movement.
        if (bubble != null)
            bubble.transform.position = this.transform.position + new Vector3(0, 30, 0);
    }

    public void Speaking(string line, float Speed, bool SelfDestroy, GameObject Parent)
    {
        speakover = false;
        bubble = Instantiate(Lines, this.transform.position + new Vector3(0, 30, 0), Quaternion.identity) as GameObject;
        Text LineObj = bubble.GetComponent<LineLocator>().Text.GetComponent<Text>();
        LineObj.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("sfx");
        bubble.transform.SetParent(Parent.transform);
        Line = line;
        speed = Speed;
        selfDestroy = SelfDestroy;
        bubble.transform.FindChild("End").gameObject.SetActive(false);
        StartCoroutine(speakSteps(SelfDestroy));
    }

    IEnumerator speakSteps(bool selfdestroy)
    {
        Text LineObject = bubble.GetComponent<LineLocator>().Text.GetComponent<Text>();
        LineObject.text = null;
        char[] c = Line.ToCharArray();
        string openTag = null, closeTag = null;
        bool WriteRich = false, WriteRichMiddle = false, coverRich = false, displayrich = false;
        for (int i = 0; i < c.Length; i++)
        {
            // A '<' not followed by '/' restarts both tags; for example, <color=red> builds
            // openTag "<color=red>" and closeTag "</color>", while <b> builds "<b>" and "</b>".
            if (c[i] == '<' && c[i + 1] != '/')
            {
                WriteRich = true;
                openTag = null;
                openTag += c[i];
                closeTag = null;
                closeTag += c[i];
                closeTag += "/";
            }
            else if (c[i] == '<' && c[i + 1] == '/')
            {
                // A closing tag is skipped up to its '>', after which characters are written plain
                // again.
                coverRich = true;
            }
            else if (coverRich)
            {
                if (c[i] == '>')
                {
                    coverRich = false;
                    displayrich = false;
                }
            }
            else if (WriteRich)
            {
                if (WriteRichMiddle)
                {
                    openTag += c[i];
                    if (c[i] == '>')
                    {
                        WriteRich = false;
                        WriteRichMiddle = false;
                        displayrich = true;
                    }
                }
                else
                {
                    // After '=' only openTag grows, which keeps the value out of closeTag.
                    if (c[i] == '=')
                    {
                        openTag += c[i];
                        closeTag += ">";
                        WriteRichMiddle = true;
                    }
                    else
                    {
                        openTag += c[i];
                        closeTag += c[i];
                        // A tag without '=' ends at its '>', which closes both tags at once.
                        if (c[i] == '>')
                        {
                            WriteRich = false;
                            displayrich = true;
                        }
                    }
                }
            }
            else
            {
                // '@' is never shown but still triggers the long pause below.
                if (c[i] == '@')
                {

                }
                else if (displayrich)
                {
                    // Wrapping every character in its own tag pair keeps the text valid markup at
                    // each step; for example, bold "hi" becomes <b>h</b><b>i</b>.
                    LineObject.text += openTag + c[i] + closeTag;
                    PlayAudio();
                }
                else
                {
                    LineObject.text += c[i];
                    PlayAudio();
                }
                if (symbles.Contains(c[i]) && c.Length - 1 != i)
                {
                    yield return new WaitForSeconds(speed);
                }
                // No wait follows the last character; at speed 1 each character takes about 0.033
                // seconds.
                if (c.Length - 1 != i)
                {
                    yield return new WaitForSeconds(speed / 30);
                }
            }
        }

        // Self-destroying bubbles stay for speed*4 seconds, for example 4 seconds at speed 1, and
        // speakover becomes true only after removal.
        if (selfDestroy)
        {
            yield return new WaitForSeconds(speed * 4);
            GameObject.Destroy(bubble);
        }
        else
        {
            LineObject.text += " ";
            bubble.transform.FindChild("End").gameObject.SetActive(true);
        }
        speakover = true;
    }

    public void EndSpeak()
    {
        // Stops typing and shows the whole line at once with every '@' removed, keeping any tags
        // exactly as written.
        StopAllCoroutines();
        PlayAudio();
        Text LineObject = bubble.GetComponent<LineLocator>().Text.GetComponent<Text>();
        string[] lines = Regex.Split(Line,"@");
        LineObject.text = null;
        for (int i = 0; i < lines.Length; i++)
        {
            LineObject.text += lines[i];
        }
        // The bubble's width is set to the text's width and its height to 20.
        Vector2 sd = bubble.GetComponent<RectTransform>().sizeDelta;
        sd.Set(LineObject.gameObject.GetComponent<RectTransform>().sizeDelta.x, 20);
        bubble.GetComponent<RectTransform>().sizeDelta = sd;
        LineObject.text += " ";
        bubble.transform.FindChild("End").gameObject.SetActive(true);
        speakover = true;
    }

    public void DestroySpeek()
    {
        // Stopping coroutines first keeps speakSteps from using the bubble after it is destroyed.
        StopAllCoroutines();
        GameObject.Destroy(bubble);
    }

    public void PlayAudio()
    {
        Text LineObj = bubble.GetComponent<LineLocator>().Text.GetComponent<Text>();
        LineObj.GetComponent<AudioSource>().Play();
    }
}
