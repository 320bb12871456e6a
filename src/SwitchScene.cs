/*
 * At scene start, opens the starting menu and sets the menu sound state.
 */
using UnityEngine;

public class SwitchScene : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
	    SingeltonBase<MenuManager>.Instance.StartMenu();
	    SingeltonBase<SoundManager>.Instance.setGameLevelSounds(GameManager.SoundState.MENUSOUND);
	}
}
