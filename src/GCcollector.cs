/*
 * Forces a garbage collection once an hour, and each run schedules the next one.
 */
using UnityEngine;
using System.Collections;

public class GCcollector : MonoBehaviour {

	void Start(){
		StartCoroutine (Collector ());
	}

	IEnumerator Collector(){
		yield return new WaitForSeconds (3600);
		System.GC.Collect ();
		StartCoroutine (Collector ());
	}
}
