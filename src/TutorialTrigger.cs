/*
 * Shows level-specific tutorial popups. Awake hides the joystick popup outside level 0 and hides
 * the chase popup outside level 1. On level 1 the chase popup is kept active but blank until the
 * first Enemy enters this trigger; it is then shown and an analytics event is logged once.
 */
using UnityEngine;

public class TutorialTrigger : MonoBehaviour {

    bool check;
    GameObject ChasePopup;
    void Awake()
    {
        if (UserPrefs.currentLevel != 0)
        {
            // GameObject.Find only returns active objects, so each popup has to be looked up while
            // it is still active.
            GameObject.Find("JoystickPopup").SetActive(false);
        }

        if (UserPrefs.currentLevel != 1)
        {
            GameObject.Find("ChaseToKill").SetActive(false);
        }

        // On level 1 the object stays active but blank, so it can be shown later without another
        // Find.
        if(UserPrefs.currentLevel == 1)
        {
            ChasePopup = GameObject.Find("ChaseToKill");
            ChasePopup.GetComponent<UnityEngine.UI.Image>().enabled = false;
            ChasePopup.transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = string.Empty;
        }
    }

    void Update()
    {

    }
	void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.CompareTag("Enemy"))
        {
            // The check flag ensures the popup is shown and the event is logged only on the first
            // Enemy entry.
            if (UserPrefs.currentLevel == 1 && check!=true)
            {
                check = true;
                ChasePopup.GetComponent<UnityEngine.UI.Image>().enabled = true;
                ChasePopup.transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = "Chase To Kill";
                SingeltonBase<GAManager>.Instance.LogDesignEvent("Tutorial:ChaseEnabled");
            }
        }
    }
}
