using UnityEngine;
using System.Collections;
using System.Threading;

public class AutoSave : MonoBehaviour {
	public GameObject save;

	//存档中
	//true-存档完成（默认）
	//false-存档中
	public bool Saved;

	public bool AutoSaveActive;


	void Start(){
		Act ();
	}

	/// <summary>
	/// A missing "autosave" switch (1 = on) is set to on; the timer runs every 10 minutes.
	/// </summary>
	void Act(){
		if (!PlayerPrefs.HasKey ("autosave")) {
			PlayerPrefs.SetInt ("autosave", 1);
		}
		StartCoroutine (Timer ());
	}

	IEnumerator Timer(){
		yield return new WaitForSeconds (600);
		// If a save is already running, wait for the next 10-minute interval.
		if (AF.User.saving) {
			StartCoroutine (Timer ());
			yield break;
		}

		// The switch is read each time the timer fires, so a change in the settings counts at once.
		AutoSaveActive = PlayerPrefs.GetInt ("autosave") == 1;
		if (AutoSaveActive) {
			save.SetActive (true);
			AF.User.saving=true;
			// SaveAll runs on a worker thread; the coroutine polls once a frame so the save
			// indicator stays up until the thread ends.
			Thread thr= new Thread(AF.User.SaveAll);
			thr.Start ();

			while (thr.IsAlive) {
				yield return null;
			}
			save.SetActive (false);
		}
		StartCoroutine (Timer ());
	}
}
