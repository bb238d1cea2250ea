/*
 * act stores both ends and the speed, places the object at from and arms Update, which each frame
 * advances lerp by speed times frame time, stops once it reaches 1 and hands the point to the
 * overridable Place.
 */
using UnityEngine;

/// <summary>
/// Slides this object from one world position to another, taking 1/speed seconds.
/// </summary>
public class Self_moveLerp : MonoBehaviour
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
        Place(from);
        move = true;
    }

    protected virtual void Place(Vector3 p)
    {
        transform.position = p;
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
            Place(Vector3.Lerp(From, To, lerp));
        }
    }
}
