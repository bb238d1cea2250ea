using UnityEngine;
using System.Collections;

/// <summary>
/// Grows the sprite to twice its size while it fades out over one second. The object stays,
/// invisible, until its owner destroys it.
/// </summary>
public class Self_SizeUpFade : MonoBehaviour
{
    public void act()
    {
        StartCoroutine(sizeUpFade());
    }

    IEnumerator sizeUpFade()
    {
        SpriteRenderer SR = GetComponent<SpriteRenderer>();
        Vector3 OriginalScale = transform.localScale;
        Color c = SR.color;
        float t = 0;
        while (t < 1)
        {
            yield return null;
            t += Time.deltaTime;
            if (t > 1)
            {
                t = 1;
            }
            transform.localScale = OriginalScale * (1 + t);
            SR.color = new Color(c.r, c.g, c.b, c.a * (1 - t));
        }
    }
}
