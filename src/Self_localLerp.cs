using UnityEngine;

/// <summary>
/// Slides this object from one local position to another under its parent, taking 1/speed
/// seconds.
/// </summary>
public class Self_localLerp : Self_moveLerp
{
    protected override void Place(Vector3 p)
    {
        transform.localPosition = p;
    }
}
