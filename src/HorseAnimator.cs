/*
 * Animates a horse sprite on this object's SpriteRenderer. Horse_act stops the current loop and
 * starts either a walking cycle for one direction or an idle loop. Both loops restart themselves
 * as new coroutines, so each runs until the next Horse_act call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HorseAnimator : MonoBehaviour
{
    public List<Sprite> Sprite_left;
    public List<Sprite> Sprite_right;
    public List<Sprite> Sprite_front;

    public float speed;

    public AudioSource horse1;

    public void Horse_act(string act)
    {
        // Any act other than the four names only stops the running loop, leaving the current frame
        // on screen.
        StopAllCoroutines();

        switch (act)
        {
            case "left":
                StartCoroutine(cycle(Sprite_left));
                break;
            case "right":
                StartCoroutine(cycle(Sprite_right));
                break;
            case "front":
                StartCoroutine(cycle(Sprite_front));
                break;
            case "idle":
                StartCoroutine(Idle());
                break;
        }
    }

    IEnumerator cycle(List<Sprite> Sprites)
    {
        // Plays frames 0, 1, 2, 1 for speed seconds each, so each list needs at least three
        // sprites. At speed 0.15, one pass takes 0.6 s.
        GetComponent<SpriteRenderer>().sprite = Sprites[0];
        yield return new WaitForSeconds(speed);
        GetComponent<SpriteRenderer>().sprite = Sprites[1];
        yield return new WaitForSeconds(speed);
        GetComponent<SpriteRenderer>().sprite = Sprites[2];
        yield return new WaitForSeconds(speed);
        GetComponent<SpriteRenderer>().sprite = Sprites[1];
        yield return new WaitForSeconds(speed);
        StartCoroutine(cycle(Sprites));
    }

    IEnumerator Idle()
    {
        // Integer Range excludes the maximum, so the horse waits 3 to 14 s between gestures.
        float waittime = Random.Range(3, 15);
        yield return new WaitForSeconds(waittime);
        // 0 or 1 picks a left-facing or a front-facing gesture: frame 1, then frame 0 with the
        // horse sound, then frame 1 again, 2 s apart.
        int i = Random.Range(0, 2);
        switch (i)
        {
            case 0:
                GetComponent<SpriteRenderer>().sprite = Sprite_left[1];
                yield return new WaitForSeconds(2);
                GetComponent<SpriteRenderer>().sprite = Sprite_left[0];
                AF.MC.PlayAudio(horse1);
                yield return new WaitForSeconds(2);
                GetComponent<SpriteRenderer>().sprite = Sprite_left[1];
                break;
            case 1:
                GetComponent<SpriteRenderer>().sprite = Sprite_front[1];
                yield return new WaitForSeconds(2);
                GetComponent<SpriteRenderer>().sprite = Sprite_front[0];
                AF.MC.PlayAudio(horse1);
                yield return new WaitForSeconds(2);
                GetComponent<SpriteRenderer>().sprite = Sprite_front[1];
                break;

        }
        StartCoroutine(Idle());
    }

}
