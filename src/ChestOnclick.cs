/*
 * Animates a chest sprite. Opening works only while AF.shop_running is set: it plays a sound and
 * steps through four frames, then either reports an empty storage and closes again or shows the
 * storage UI in mode 0. While closed, a self-restarting idle coroutine now and then makes the
 * chest speak a line chosen by how full the storage is. Click and Close first stop every coroutine
 * on this component, so the idle loop, the talk animation and the open and close sequences never
 * run together. The idle loop resumes only when CloseBox finishes.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ChestOnclick : MonoBehaviour
{

    /// <summary>
    /// Frames indexed 0 to 3, from closed to open; the list needs at least four entries.
    /// </summary>
    public List<Sprite> Sprites;
    public bool Opend;

    public GameObject Full;

    public void Start()
    {
        StartCoroutine(Idle());
    }

    public void Click()
    {
        if (!AF.shop_running)
        {
            return;
        }
        // This also stops Idle and ChestTalk, and Open does not restart Idle, so the chest stays
        // silent until the box closes again.
        StopAllCoroutines();
        StartCoroutine(Open());
    }

    public void Close()
    {
        StopAllCoroutines();
        StartCoroutine(CloseBox());
    }

    IEnumerator Open()
    {
        Opend = true;
        AF.MC.PlayAudio(GetComponent<AudioSource>());
        GetComponent<Self_resize>().enabled = true;
        GetComponent<SpriteRenderer>().sprite = Sprites[0];
        yield return new WaitForSeconds(0.3f);
        GetComponent<SpriteRenderer>().sprite = Sprites[1];
        yield return new WaitForSeconds(0.3f);
        GetComponent<SpriteRenderer>().sprite = Sprites[2];
        yield return new WaitForSeconds(0.3f);
        GetComponent<SpriteRenderer>().sprite = Sprites[3];
        // With an empty storage the box shows a message and closes itself right after reaching the
        // last frame.
        if (AF.User.Storage.Count == 0)
        {
            AF.MC.ShowOverallUI(AF.MC.GetString(47), AF.MC.GetString(58), AF.MC.GetString(18));
            StartCoroutine(CloseBox());
        }
        else
        {
            AF.UI_s.Gear_result.SetActive(true);
            AF.UI_s.Storage.SetActive(true);
            AF.UI_s.Storage.GetComponentInChildren<DisplayStorage>().Mode = 0;
            AF.UI_s.Storage.GetComponentInChildren<DisplayStorage>().Display(0);
        }

    }

    IEnumerator CloseBox()
    {
        Opend = false;
        GetComponent<SpriteRenderer>().sprite = Sprites[3];
        yield return new WaitForSeconds(0.3f);
        GetComponent<SpriteRenderer>().sprite = Sprites[2];
        yield return new WaitForSeconds(0.3f);
        GetComponent<SpriteRenderer>().sprite = Sprites[1];
        yield return new WaitForSeconds(0.3f);
        GetComponent<SpriteRenderer>().sprite = Sprites[0];
        StartCoroutine(Idle());
    }

    IEnumerator Idle()
    {
        // Integer Range excludes the maximum, so the wait is 20 to 99 whole seconds.
        yield return new WaitForSeconds(Random.Range(20, 100));
        if (!AF.EC.Onevent && PlayerPrefs.GetInt("stafftalk") == 1)
        {
            string line;
            switch (AF.User.Storage.Count)
            {
                case 0:
                    // Picks string 289, 290 or 291.
                    line = AF.MC.GetString(Random.Range(289, 292));
                    break;
                // Matches when the item count equals AF.User.storage.
                case var i when i == AF.User.storage:
                    line = AF.MC.GetString(Random.Range(292, 295));
                    break;
                default: line = AF.MC.GetString(Random.Range(295, 297));
                    break;
            }
            GetComponent<CharacterSpeak>().Speak(line, 0.5f,true);
            StartCoroutine(ChestTalk());
            yield return new WaitForSeconds(1);
        }
        // Each pass starts a fresh Idle coroutine instead of looping, so StopAllCoroutines ends
        // the whole chain.
        StartCoroutine(Idle());
    }

    IEnumerator ChestTalk()
    {
        // Two cycles of 0.6 s each, 1.2 s in all, ending on the closed frame.
        for (int i = 0; i < 2; i++)
        {
            GetComponent<SpriteRenderer>().sprite = Sprites[0];
            yield return new WaitForSeconds(0.3f);
            GetComponent<SpriteRenderer>().sprite = Sprites[1];
            yield return new WaitForSeconds(0.3f);
        }
        GetComponent<SpriteRenderer>().sprite = Sprites[0];
    }
}
