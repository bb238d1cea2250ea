/*
 * Lists each material the user holds, one row for each index from 0 to 300 whose count is above
 * zero. The list is rebuilt each time the panel is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class DisplayAllMaterial : MonoBehaviour
{
	private List<GameObject> GOs;
	private bool Scrollable;
	private float DragFromY = 0.0f;
	private float scroll = 0.0f;
	public GameObject Scrollbar;
	public int CurrentButtonID;
	public GameObject prefab;
	public ScrollRect scrollRect;

	void OnEnable()
	{
		Reset ();
	}

	public void Reset()
	{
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
		for(int i = 0; i < 301; i++)
		{
			if (AF.User.Material [i] > 0)
			{

				GameObject row = (GameObject)Instantiate (prefab, Vector3.zero, Quaternion.identity);
				row.transform.SetParent (gameObject.transform);
				GOs.Add (row);
				row.GetComponent<MaterialPrefab> ().Reset (i);
				objectsCount++;
			}
		}
		// More than 10 rows marks the list scrollable; exactly 10 does not.
		if (objectsCount > 10)
		{
			Scrollable = true;
		}
		else
		{
			Scrollable = false;
		}
	}


	/// <summary>
	/// Destroys the rows, then hides the whole material panel through AF.UI_s.
	/// </summary>
	public void Close()
	{

		foreach (GameObject t in GOs)
		{
			Object.Destroy(t);
		}

		AF.UI_s.UI_material.SetActive(false);
	}

	void OnDisable()
	{
		foreach (GameObject t in GOs)
		{
			Object.Destroy(t);
		}
	}
}
