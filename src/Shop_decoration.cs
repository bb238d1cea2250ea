/*
 * Scrolls the decoration list back to the top each time the panel is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class Shop_decoration : MonoBehaviour {

	public GameObject Scrollbar;
	
	void OnEnable(){
		Scrollbar.GetComponent<Scrollbar>().value=1.0f;
	}
}
