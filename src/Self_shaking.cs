using UnityEngine;
using System.Collections;

/// <summary>
/// Shakes this object left and right: each shake takes interval seconds. It ends where it began.
/// </summary>
public class Self_shaking : MonoBehaviour
{
    bool shaking;
    Vector3 OriginalPosition;

    public void act(float interval, int times)
    {
        // 正在抖动时先回到原位, 再重新开始
        if (shaking)
        {
            StopAllCoroutines();
            transform.localPosition = OriginalPosition;
        }
        StartCoroutine(shake(interval, times));
    }

    IEnumerator shake(float interval, int times)
    {
        shaking = true;
        OriginalPosition = transform.localPosition;
        for (int i = 0; i < times; i++)
        {
            transform.localPosition = OriginalPosition + new Vector3(2, 0, 0);
            yield return new WaitForSeconds(interval / 2);
            transform.localPosition = OriginalPosition - new Vector3(2, 0, 0);
            yield return new WaitForSeconds(interval / 2);
        }
        transform.localPosition = OriginalPosition;
        shaking = false;
    }
}
