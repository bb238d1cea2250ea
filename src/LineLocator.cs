using UnityEngine;

/// <summary>
/// Sits on the speech bubble prefab; Text is the object with the bubble's Text and its typing
/// AudioSource.
/// </summary>
public class LineLocator : MonoBehaviour
{
    public GameObject Text;
}
