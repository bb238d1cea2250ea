/*
 * Reorders the user's storage by entry 0 as text, then entry 5 as text, then entry 4 as a number,
 * and redraws page 0.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Sort : MonoBehaviour {
	public DisplayStorage ds;
	public void Resort(){
		AF.User.Storage=AF.User.Storage.OrderBy(x => x[0]).ThenBy(x => x[5]).ThenBy(x => int.Parse(x[4])).ToList();
		ds.Display (0);
	}
}
