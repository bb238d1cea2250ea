using UnityEngine;

/// <summary>
/// Moves this object to a point, taking 1/speed seconds, or orbits RotateCenter at
/// degreesPerSecond (negative is clockwise).
/// </summary>
public class Self_randommove : MonoBehaviour
{
    public float speed = 1;
    public float degreesPerSecond;
    public Transform RotateCenter;

    bool move;
    bool circle;
    Vector3 OldPosition;
    Vector3 NewPosition;
    float lerp;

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
            transform.position = Vector3.Lerp(OldPosition, NewPosition, lerp);
        }
        if (circle)
        {
            Vector3 center = RotateCenter.position;
            transform.position = center + Quaternion.Euler(0, 0, degreesPerSecond * Time.deltaTime) * (transform.position - center);
        }
    }

    /// <summary>
    /// Starts from where the object is now; replaces any move or orbit under way.
    /// </summary>
    public void Move(Vector3 target)
    {
        FalseAllMoves();
        OldPosition = transform.position;
        NewPosition = target;
        lerp = 0;
        move = true;
    }

    public void MoveCircle()
    {
        FalseAllMoves();
        circle = true;
    }

    /// <summary>
    /// Stops every motion and leaves the object where it is.
    /// </summary>
    public void FalseAllMoves()
    {
        move = false;
        circle = false;
    }
}
