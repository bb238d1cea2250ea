/*
 * Pause menu: enabling it freezes game time, and its buttons resume play, open settings or a quit
 * prompt, return to the Start scene, quit the application or save. The private saving flag, set by
 * Saveact, makes the other buttons do nothing while a save runs. Save itself defers to
 * AF.User.saving.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Purse : MonoBehaviour {

    public GameObject SettingUI;
    public GameObject Ask;
    public GameObject save;
    public GameObject SaveCom;
    private bool saving;
    public Text SaveText;
    public AutoSave AS;
    public GameObject SaveFinish;

    void OnEnable() {
        SaveFinish.SetActive(false);
        SaveCom.SetActive(false);
        Time.timeScale = 0;
        saving = false;
    }
    
    public void Resume() {
        if (saving) {
            return;
        }

        // The speed stored in AF.MC.currentspeed is restored, but a stored 0 would leave time
        // frozen, so it is replaced by 1.
        Time.timeScale = AF.MC.currentspeed;

        if (AF.MC.currentspeed == 0) {
            Time.timeScale = 1;
            AF.MC.currentspeed = 1;
        }
        gameObject.SetActive(false);
    }

    public void Setting() {
        if (saving) {
            return;
        }
        SettingUI.SetActive(true);
    }

    public void ActAsk(int i) {
        if (saving) {
            return;
        }
        Ask.SetActive(true);
        Ask.GetComponent<QuitAsk>().Reset(i);
    }
    
    public void Quit() {
        if (saving) {
            return;
        }

        // Both databases are closed before the Start scene loads.
        AF.Sys.CloseDB();
        AF.User.CloseDB();
        SceneManager.LoadScene("Start");
    }

    public void Exit() {
        if (saving) {
            return;
        }
        AF.MC.AllowQuiting = true;
        Application.Quit();
    }

    public void Save() {
        if (AF.User.saving) {
            return;
        }
        StartCoroutine(Saveact());
    }

    private void SaveFinished() {
        SaveText.text = AF.MC.GetString(331);
    }

    IEnumerator Saveact() {

        if (AF.User.saving) {
            yield break;
        }

        // WaitForSeconds runs on scaled time, so the frozen menu has to unfreeze to 1 for the
        // half-second delay to pass. Time is frozen again at the end because the menu is still
        // open.
        Time.timeScale = 1;
        saving = true;
        SaveCom.SetActive(true);
        SaveText.text = AF.MC.GetString(330);
        save.SetActive(true);


        yield return new WaitForSeconds(0.5f);

        // The autosave may have started during the wait; its save ends before this one starts.
        while (AF.User.saving) {
            yield return null;
        }

        // Setting the shared flag here makes Save refuse to start a second save while it stays
        // set.
        AF.User.saving = true;

        AF.User.SaveAll();

        if (AF.User.saving) {
            yield return null;
        }

        saving = false;

        SaveFinish.SetActive(true);
        SaveText.text = AF.MC.GetString(331);
        save.SetActive(false);
        Time.timeScale = 0;
    }
}
