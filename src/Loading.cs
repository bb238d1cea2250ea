/*
 * Drives a loading screen. Onload resets the bar and starts two coroutines side by side: a looping
 * animation of the text and sprite, and Load. Load sets filling so that Update widens the bar over
 * about one second, then loads the named scene after 0.95 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class Loading : MonoBehaviour
{
	public Text LoadText;
	public Image bar;
	public Image Slame;
	public List < Sprite > slamesprites;
	public bool filling;
	private float progress;
	void Update()
	{
		// Progress grows by frame time, so the bar fills in about one second at any frame rate.
		// Clamping it to 1 and clearing filling stops further growth.
		if (filling && progress < 1f)
		{
			progress += Time.deltaTime;
			if (progress >= 1f)
			{
				progress = 1f;
				filling = false;
			}
			// The width runs from 0 to 231 and the height stays 14. For example, at progress = 0.5 the
			// bar is 115.5 wide.
			bar.GetComponent < RectTransform > ().sizeDelta = new Vector2((progress) * 231, 14);
		}
	}
	public void Onload(string sceneName)
	{
		bar.GetComponent < RectTransform > ().sizeDelta = new Vector2(0, 14);
		StartCoroutine(animator());
		StartCoroutine(Load(sceneName));
	}
	IEnumerator Load(string sceneName)
	{
		filling = true;
		yield return new WaitForSeconds(0.95f);
		SceneManager.LoadScene(sceneName);
	}
	IEnumerator animator()
	{
		LoadText.text = "Loading";
		// With integer bounds, Random.Range excludes the upper bound, so any sprite in the list
		// can be picked. The list must not be empty.
		Slame.sprite = slamesprites[Random.Range(0, slamesprites.Count)];
		yield return new WaitForSeconds(.5f);
		Slame.sprite = slamesprites[Random.Range(0, slamesprites.Count)];
		LoadText.text = "Loading.";
		yield return new WaitForSeconds(.5f);
		Slame.sprite = slamesprites[Random.Range(0, slamesprites.Count)];
		LoadText.text = "Loading..";
		yield return new WaitForSeconds(.5f);
		Slame.sprite = slamesprites[Random.Range(0, slamesprites.Count)];
		LoadText.text = "Loading...";
		yield return new WaitForSeconds(.5f);
		// Restarting itself repeats the four-step cycle every two seconds while this object stays
		// active.
		StartCoroutine(animator());
	}
}
