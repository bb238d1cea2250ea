using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 剧情事件. Act(id) plays the story of mission id in the shop and then completes that mission, so
/// an event's ID is the ID of the mission it belongs to (0 the intro, 10 the end of the tutorial).
/// The mission's giver (column people; 0 is the boss) comes in at the entrance, says the mission's
/// detail at the counter and leaves. Onevent is true while it runs.
/// </summary>
public class EventControl : MonoBehaviour
{
    public bool Onevent;
    // Points of the shop floor; [0] is the entrance, the counter is 138 above it.
    public List<Vector3> Positions;
    List<int> Waiting = new List<int>();

    public void Act(int id)
    {
        // An event that is running or waiting is not played twice, so its mission is paid once.
        if (Waiting.Contains(id))
        {
            return;
        }
        Waiting.Add(id);
        StartCoroutine(Play(id));
    }

    IEnumerator Play(int id)
    {
        // One event at a time: a later one waits for the running one to end.
        while (Onevent)
        {
            yield return null;
        }
        Onevent = true;
        // Waits a frame so that a shop rebuilt in this frame has its boss.
        yield return null;
        List<string> Row = AF.Sys.ReadLine("Mission", id, 15);
        int people = int.Parse(Row[1]);
        GameObject actor = AF.MC.Boss;
        if (people != 0)
        {
            actor = (GameObject)Instantiate(AF.item.Char_prefab[people], Positions[0] + new Vector3(-30, 0, 0), Quaternion.identity);
            actor.GetComponent<CharacterAnimator>().RenewSpritesLayer("players", 5);
            actor.GetComponent<CharacterAnimator>().Animate_start(1f, "back");
            actor.GetComponent<Self_randommove>().speed = 0.5f;
            actor.GetComponent<Self_randommove>().Move(Positions[0] + new Vector3(0, 138, 0));
            yield return new WaitForSeconds(2);
            actor.GetComponent<CharacterAnimator>().Animate_start(1f, "BackIdle");
        }
        CharacterSpeak cs = actor.GetComponent<CharacterSpeak>();
        cs.Speak(Row[6 + AF.LanguageSetting], 1f, true);
        // The line has been typed and shown once speakover is set; a speaker removed with the
        // shop ends it too.
        while (actor != null && !cs.speakover)
        {
            yield return null;
        }
        if (people != 0 && actor != null)
        {
            actor.GetComponent<CharacterAnimator>().Animate_start(1f, "front");
            actor.GetComponent<Self_randommove>().Move(Positions[0] + new Vector3(20, 0, 0));
            yield return new WaitForSeconds(2);
            Destroy(actor);
        }
        Onevent = false;
        Waiting.Remove(id);
        AF.MC.ReceiveMissionReword(id);
    }
}
