/*
 * Shows and hides a score event panel by setting its CanvasGroup alpha, starting hidden. HideScore
 * hides the panel two seconds after it is called.
 */
using UnityEngine;

public class ScoreEventManager : SingletonForScripts<ScoreEventManager> {

	const float eventPanelTime = 4f;
	[SerializeField]
	private UnityEngine.CanvasGroup eventCanvasGroup;
	[SerializeField]
	private UnityEngine.UI.Text eventText;
	// Use this for initialization
	void Start () {
		HideEventPanel();
	}

	public void ShowScore( )
	{
		eventCanvasGroup.alpha = 1f ;
	}
	private void HideEventPanel()
	{
		eventCanvasGroup.alpha = 0f;
	}
	public void HideScore()
	{
		// The delay is passed to Invoke in seconds.
		Invoke("HideEventPanel", 2);
	}
	
}
