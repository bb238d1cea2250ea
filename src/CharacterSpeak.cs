using UnityEngine;

/// <summary>
/// A character's speech bubble: the Speak bubble, on the canvas this character holds. A new line
/// replaces the bubble still on screen.
/// </summary>
public class CharacterSpeak : Speak
{
    public GameObject Canvas;

    public void Speak(string line, float speed, bool selfDestroy)
    {
        DestroySpeek();
        Speaking(line, speed, selfDestroy, Canvas);
    }
}
