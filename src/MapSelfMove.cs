/*
 * Drifts its object between the four corners of a square at ±32 and picks a new random corner each
 * time it arrives. Update moves the object toward NewPosition, and on arrival snaps it there and
 * calls SetMapMove, which Start also calls to begin.
 */
using UnityEngine;

public class MapSelfMove : MonoBehaviour
{
    bool MapMove;
    Vector3 OldPosition, NewPosition;
	// Update is called once per frame
	void Update ()
    {
        if (MapMove)
        {
            int X, Y;
            // Each axis moves by the sign of target minus start, in local space, so travel is
            // diagonal at 8 units per second per axis.
            if (NewPosition.x > OldPosition.x)
                X = 1;
            else if (NewPosition.x < OldPosition.x)
                X = -1;
            else
                X = 0;
            if (NewPosition.y > OldPosition.y)
                Y = 1;
            else if (NewPosition.y < OldPosition.y)
                Y = -1;
            else
                Y = 0;
            transform.Translate(new Vector3(X,Y,0) * 8 * Time.deltaTime);

            // A leg ends only when both x and y are at ±32 or beyond.
            if (transform.position.x <= -32 || transform.position.x >=32)
                if (transform.position.y <= -32 || transform.position.y >= 32)
                {
                    MapMove = false;
                    OldPosition = NewPosition;
                    transform.position = NewPosition;
                    SetMapMove();
                }
        }
    }

    void Start()
    {
        SetMapMove();
    }

    public void SetMapMove()
    {
        OldPosition = transform.position;
        NewPosition = transform.position;
        // Start and target begin equal, so at least one corner is drawn, and drawing repeats until
        // the corner differs from the current position.
        while (NewPosition == OldPosition)
        {
            switch (Random.Range(0, 4))
            {
                case 0: NewPosition = new Vector3(32, 32, 0); break;
                case 1: NewPosition = new Vector3(-32, 32, 0); break;
                case 2: NewPosition = new Vector3(32, -32, 0); break;
                case 3: NewPosition = new Vector3(-32, -32, 0); break;
            }
        }
        MapMove = true;

    }
}
