/*
 * Floats a UI text upward at 15 units per second; after five seconds its alpha falls by 0.2 per
 * second, so a fully opaque text vanishes about five seconds later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Self_moveup : MonoBehaviour
{
    bool fade;
    void Start()
    {
        StartCoroutine(timer());
    }

	// Update is called once per frame
	void Update ()
    {
        gameObject.transform.position += new Vector3(0, 15, 0) * Time.deltaTime;
        if (fade)
        {
            Text text = gameObject.GetComponent<Text>();
            text.color -= new Color(0, 0, 0, 0.2f) * Time.deltaTime;
        }
	}

    IEnumerator timer()
    {
        yield return new WaitForSeconds(5);
        fade = true;
    }
}
