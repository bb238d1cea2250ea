/*
 * Every 15 to 99 seconds makes a clock speak a line picked by the current time scale, if no event
 * runs and "stafftalk" is 1, then restarts itself.
 */
using UnityEngine;
using System.Collections;

public class ClockSpeakControl : MonoBehaviour {

	void Start () {
        StartCoroutine(Idle());
	}
	
	IEnumerator Idle()
    {
        yield return new WaitForSeconds(Random.Range(15, 100));
        if(!AF.EC.Onevent && PlayerPrefs.GetInt("stafftalk") == 1)
        {
            string line;
            // The cast truncates, so a scale of 1.5 counts as 1 and picks strings 334 to 337,
            // while any other scale picks 336 to 339.
            switch ((int)Time.timeScale)
            {
                case 1:
                    line = AF.MC.GetString(Random.Range(334, 338));
                    break;
                default: line = AF.MC.GetString(Random.Range(336, 340));
                    break;
            }
            GetComponent<CharacterSpeak>().Speak(line,0.5f,true);
            yield return new WaitForSeconds(1);
        }
        StartCoroutine(Idle());
    }
}
