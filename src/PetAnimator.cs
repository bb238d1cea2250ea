/*
 * Wanders a pet around a grid of cells based at PetOriginalPosition, spaced horzontal apart across
 * and vertical apart up and down. Start places the pet on a random cell and runs PetAction, which
 * idles for a while, picks a neighbouring cell and sets move. Update then slides the pet there and
 * starts PetAction again, so the two keep alternating.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PetAnimator : MonoBehaviour
{
    //自由活动
    public Vector3 PetOriginalPosition;
    public float vertical; //代表垂直移动距离
    /// <summary>
    /// verticalNum stays between 0 and verticalNumMax - 1, and horzontalNumMax bounds horzontalNum
    /// in the same way.
    /// </summary>
    public int verticalNumMax;
    public int verticalNum;
    public float horzontal; //代表水平移动距离
    public int horzontalNumMax;
    public int horzontalNum;
    bool move = false;
    Vector3 OldPosition;
    Vector3 NewPosition;
    float lerp = 0;
    //动画
    public CharacterAnimator CA;
    // Use this for initialization
    void Start()
    {
        RandomLocatePet();
        StartCoroutine(PetAction());
    }

    // Update is called once per frame
    void Update()
    {
        if (move)
        {
            // Adding 0.2 per second makes each step take 5 s. The last frame snaps to NewPosition
            // before PetAction is restarted.
            lerp = lerp + 0.2f * Time.deltaTime;
            if (lerp >= 1)
            {
                lerp = 1;
                gameObject.transform.position = Vector3.Lerp(OldPosition, NewPosition, lerp);
                move = false;
                lerp = 0;
                StartCoroutine(PetAction());
            }
            else
            {
                gameObject.transform.position = Vector3.Lerp(OldPosition, NewPosition, lerp);
            }
        }
    }

    void RandomLocatePet()
    {
        verticalNum = UnityEngine.Random.Range(0, verticalNumMax);
        horzontalNum = UnityEngine.Random.Range(0, horzontalNumMax);
        gameObject.transform.position = PetOriginalPosition + new Vector3(horzontal * horzontalNum, vertical * verticalNum, 0);
    }

    public void ChooseNewPosition()
    {
        //贴图动画
        OldPosition = gameObject.transform.position;
        //移动
        int v = 0;
        int h = 0;
        // k picks the axis: 0 moves one row and 1 moves one column.
        int k = UnityEngine.Random.Range(0, 2);
        if (k == 0)
        {
            // Draws -1, 0 or 1 until the step is nonzero and stays on the grid. This only ends
            // when the chosen axis has at least two cells.
            do
            {
                v = UnityEngine.Random.Range(-1, 2);
            } while (verticalNum + v < 0 || verticalNum + v >= verticalNumMax || v == 0);
            h = 0;
        }
        else
        {
            do
            {
                h = UnityEngine.Random.Range(-1, 2);
            } while (horzontalNum + h < 0 || horzontalNum + h >= horzontalNumMax || h == 0);
            v = 0;
        }
        verticalNum = verticalNum + v;
        horzontalNum = horzontalNum + h;
        if (k == 0)
        {
            // Moving to a lower row plays "front" and a higher row plays "back". Horizontal steps
            // face the direction moved.
            if (v < 0)
            {
                CA.Animate_start(.5f, "front");
            }
            else
            {
                CA.Animate_start(.5f, "back");
            }
        }
        else
        {
            if (h > 0)
            {
                CA.Animate_start(.5f, "right");
            }
            else
            {
                CA.Animate_start(.5f, "left");
            }
        }
        NewPosition = PetOriginalPosition + new Vector3(horzontal * horzontalNum, vertical * verticalNum, 0);
    }

    IEnumerator PetAction()
    {
        CA.CloseCurrentCoroutine();
        // Integer Range(0, 1) returns 0, so this only yields without a real delay.
        yield return new WaitForSeconds(Random.Range(0, 1));
        // Runs zero to two idle rounds of 3 or 4 s each before the next move.
        int i = UnityEngine.Random.Range(0, 3);
        for (int n = 0; n < i; n++)
        {
            CA.Animate_start(1f, "PetIdle");
            yield return new WaitForSeconds(Random.Range(3, 5));
        }
        ChooseNewPosition();
        move = true;
    }


}
