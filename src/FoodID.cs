/*
 * Attaches an integer ID to a game object for other scripts to read.
 */
using UnityEngine;

public class FoodID : MonoBehaviour {
	public int ID;
}
