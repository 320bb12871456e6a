/*
 * Shows MenuManager's async loading progress as a bar fill and a whole-number percent. Both are
 * reset to zero in Awake and refreshed every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingScreen : MonoBehaviour {

    public Image loadingProgressBar;
    public Text loadingTextLabel;
	// Use this for initialization
	void Awake ()
    {
        loadingTextLabel.text = "0%";
        loadingProgressBar.fillAmount = 0f;
    }
	
	// Update is called once per frame
	void Update () {
        loadingProgressBar.fillAmount = SingeltonBase<MenuManager>.Instance.async.progress;
        // The percent is truncated, so a progress of 0.456 displays 45%.
        loadingTextLabel.text = ((int)(SingeltonBase<MenuManager>.Instance.async.progress * 100)).ToString() + "%";
    }
}
