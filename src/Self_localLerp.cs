using UnityEngine;

/// <summary>
/// Slides this object from one local position to another under its parent, taking 1/speed
/// seconds.
/// </summary>
public class Self_localLerp : MonoBehaviour
{
    bool move;
    Vector3 From, To;
    float speed;
    float lerp;

    public void act(Vector3 from, Vector3 to, float Speed)
    {
        From = from;
        To = to;
        speed = Speed;
        lerp = 0;
        transform.localPosition = from;
        move = true;
    }

    void Update()
    {
        if (move)
        {
            lerp += speed * Time.deltaTime;
            if (lerp >= 1)
            {
                lerp = 1;
                move = false;
            }
            transform.localPosition = Vector3.Lerp(From, To, lerp);
        }
    }
}
