using UnityEngine;
using System.Collections;

/// <summary>
/// Enabling it plays one size pop (up to 1.2 times and back in 0.2 s), then it switches itself
/// off so the next enable pops again.
/// </summary>
public class Self_resize : MonoBehaviour
{
    Vector3 OriginalScale;

    void Awake()
    {
        OriginalScale = transform.localScale;
    }

    void OnEnable()
    {
        StopAllCoroutines();
        StartCoroutine(resize());
    }

    IEnumerator resize()
    {
        float t = 0;
        while (t < 0.2f)
        {
            yield return null;
            t += Time.deltaTime;
            // 0→0.1 s 变大, 0.1→0.2 s 变回
            float k = t < 0.1f ? t : 0.2f - t;
            transform.localScale = OriginalScale * (1 + 2 * k);
        }
        transform.localScale = OriginalScale;
        enabled = false;
    }
}
