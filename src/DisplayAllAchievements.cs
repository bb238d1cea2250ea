/*
 * Builds one achievement row per ID counted in the Achievement table whenever the panel is
 * enabled, and destroys the rows on close or disable. Rows are instantiated from prefab under this
 * object and filled by index through AchievementPrefab.Reset.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Linq;
using System.Collections.Generic;

public class DisplayAllAchievements : MonoBehaviour
{
	private List<GameObject> GOs;
	private float DragFromY = 0.0f;
	private float scroll = 0.0f;
	public GameObject Scrollbar;
	public GameObject prefab;

	public GameObject Parent;

	void OnEnable()
	{
		Reset ();
	}

	public void Reset()
	{
		// On the first Reset GOs is still null; the empty catch swallows that and any other error
		// from the cleanup.
		try
		{
			foreach(GameObject t in GOs)
			{
				Object.Destroy(t);
			}
		}
		catch
		{
		}
		int objectsCount = 0;
		GOs = new List<GameObject> ();
		for(int i = 0; i < AF.Sys.Count ("Achievement", "ID"); i++)
		{
			GameObject row = (GameObject)Instantiate (prefab, Vector3.zero, Quaternion.identity);
			row.transform.SetParent (gameObject.transform);
			GOs.Add (row);
			row.GetComponent<AchievementPrefab>().Reset(i);
			objectsCount++;
		}
		StartCoroutine(ScrollBarSet());
	}
	IEnumerator ScrollBarSet()
	{
		yield return new WaitForSeconds(0.1f);
		Scrollbar.SetActive(true);
		Scrollbar.GetComponent<Scrollbar>().size = 0f;
	}


	public void Close()
	{

		foreach (GameObject t in GOs)
		{
			Object.Destroy(t);
		}

		Parent.SetActive(false);
	}

	void OnDisable()
	{
		foreach (GameObject t in GOs)
		{
			Object.Destroy(t);
		}
	}
}
