using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays a character's sprite frames. Walks ("front", "back", "left", "right") loop frames 0, 1,
/// 2, 1 of their list, each held speed × RegulatSpeed seconds; "idle" and "PetIdle" stand facing
/// front and now and then look aside; the still poses hold one frame. Smaller speed is faster.
/// </summary>
public class CharacterAnimator : MonoBehaviour
{
    public List<Sprite> Sprite_front;
    public List<Sprite> Sprite_back;
    public List<Sprite> Sprite_left;
    public List<Sprite> Sprite_right;
    // 其他单帧动作 (surprise, pose, laugh, bad, right_hand, magic_start, magic_end ...), 按名字对应
    public List<string> PoseNames;
    public List<Sprite> PoseSprites;

    public float RegulatSpeed = 0.25f;

    // 手上的物品, 各自带 Weaponwave, 子物体带 SpriteRenderer 和 SpriteOutline
    public GameObject LeftHandWeapon;
    public GameObject RightHandWeapon;
    public GameObject LeftleftHandWeapon;

    /// <summary>
    /// Stops the animation playing and puts the hands back from any swing. A name it does not
    /// know keeps the current frame.
    /// </summary>
    public void Animate_start(float speed, string Animation)
    {
        CloseCurrentCoroutine();
        foreach (GameObject hand in new GameObject[] { LeftHandWeapon, RightHandWeapon, LeftleftHandWeapon })
        {
            if (hand != null)
            {
                hand.GetComponentInChildren<Weaponwave>().defalt();
            }
        }

        switch (Animation)
        {
            case "front":
                StartCoroutine(Walk(Sprite_front, speed));
                break;
            case "back":
                StartCoroutine(Walk(Sprite_back, speed));
                break;
            case "left":
                StartCoroutine(Walk(Sprite_left, speed));
                break;
            case "right":
                StartCoroutine(Walk(Sprite_right, speed));
                break;
            case "idle":
            case "PetIdle":
                StartCoroutine(Idle(speed));
                break;
            case "FrontIdle":
                SetSprite(Sprite_front[1]);
                break;
            case "BackIdle":
                SetSprite(Sprite_back[1]);
                break;
            case "RightIdle":
            case "right_still":
                SetSprite(Sprite_right[1]);
                break;
            default:
                int i = PoseNames.IndexOf(Animation);
                if (i >= 0)
                {
                    SetSprite(PoseSprites[i]);
                }
                break;
        }
    }

    public void CloseCurrentCoroutine()
    {
        StopAllCoroutines();
    }

    void SetSprite(Sprite s)
    {
        GetComponent<SpriteRenderer>().sprite = s;
    }

    IEnumerator Walk(List<Sprite> Sprites, float speed)
    {
        while (true)
        {
            SetSprite(Sprites[0]);
            yield return new WaitForSeconds(speed * RegulatSpeed);
            SetSprite(Sprites[1]);
            yield return new WaitForSeconds(speed * RegulatSpeed);
            SetSprite(Sprites[2]);
            yield return new WaitForSeconds(speed * RegulatSpeed);
            SetSprite(Sprites[1]);
            yield return new WaitForSeconds(speed * RegulatSpeed);
        }
    }

    IEnumerator Idle(float speed)
    {
        while (true)
        {
            SetSprite(Sprite_front[1]);
            // 整数 Random.Range 不含上限: 站 8 到 15 个节拍
            yield return new WaitForSeconds(speed * RegulatSpeed * Random.Range(8, 16));
            SetSprite(Random.Range(0, 2) == 0 ? Sprite_left[1] : Sprite_right[1]);
            yield return new WaitForSeconds(speed * RegulatSpeed * 4);
        }
    }

    /// <summary>
    /// Shows item (when given) in a hand and, if wave, swings that hand through its Weaponwave.
    /// leftleft picks LeftleftHandWeapon, otherwise left picks LeftHandWeapon or RightHandWeapon.
    /// </summary>
    public void ItemGrabWave(float speed, bool left, bool leftleft, bool wave, Sprite item)
    {
        Hand(left, leftleft).GetComponentInChildren<SpriteRenderer>().sprite = item;
        ItemGrabWave(speed, left, leftleft, wave);
    }

    public void ItemGrabWave(float speed, bool left, bool leftleft, bool wave)
    {
        if (wave)
        {
            Weaponwave w = Hand(left, leftleft).GetComponentInChildren<Weaponwave>();
            w.defalt();
            w.act(speed);
        }
    }

    GameObject Hand(bool left, bool leftleft)
    {
        if (leftleft)
        {
            return LeftleftHandWeapon;
        }
        return left ? LeftHandWeapon : RightHandWeapon;
    }

    /// <summary>
    /// Puts this sprite on the sorting layer and order, and every AutoSorting child just above it.
    /// </summary>
    public void RenewSpritesLayer(string layer, int order)
    {
        SpriteRenderer SR = GetComponent<SpriteRenderer>();
        SR.sortingLayerName = layer;
        SR.sortingOrder = order;
        foreach (AutoSorting a in GetComponentsInChildren<AutoSorting>())
        {
            a.active(SR.sortingLayerID, order);
        }
    }
}
