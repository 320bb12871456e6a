/*
 * Runs the gameplay HUD. Awake switches the game to gameplay, resets the shared attack and level
 * flags, shows the loading image and applies the sound settings. Start fills the prey counter and
 * hides the loading image three seconds later. Each attack button sets an animator parameter,
 * disables its button and starts FillAttackBar, which drains a cooldown image and then re-enables
 * the button. setPreyCount clamps the score to the level target; the first time the target is
 * reached it freezes enemies, hides the HUD and hands over to GameOverManager after a second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class EventHandlerHUD : MonoBehaviour
{

    public Text preyCountLabel;
    private bool insidegrab;
    [ReadOnly]
    public bool jumpPunchStompAttack = false;

    public Image playerHealthBar;
    public Image enemyHealthBar;

    /// <summary>
    /// Set to 0.3 in Start, so each updateHealthBar call adds 30% of a full bar; for example, 0.5
    /// becomes 0.8.
    /// </summary>
    private float healthBarIncreaseFactor;
    public GameObject LoadingImage;
    public GameObject GrabCallOut;
    public GameObject enemy_health_bar;

    [Header("Attack Timer References")]
    public Image stomp_attack_timer;
    public Image squash_attack_timer;
    public Image spell1_attack_timer;
    public Image spell2_attack_timer;
    public GUITexture BG;

    public GUITexture Cursor;
    ReferenceScript spriteReferences;

    /// <summary>
    /// A single flag shared by every running cooldown coroutine. The next coroutine to check it
    /// leaves its loop, zeroes its bar and clears the flag again.
    /// </summary>
    bool endTimer;
    /// <summary>
    /// Makes the completion branch of setPreyCount run only once.
    /// </summary>
    bool levelComplete;
    GameObject joystick;
    GameObject[] npc_super_villian;
    GameObject[] enemy;
    void Awake()
    {
        // The game state changes before the shared flags are reset. Those flags carry over between
        // levels, so they must be cleared here.
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.GAMEPLAY);
        insidegrab = false;
        Variables.isAttack = false;
        Variables.isLevelFail = false;
        Variables.isLevelComplete = false;
        LoadingImage.SetActive(true);
        AudioHandler();
        enemy_health_bar.SetActive(false);
    }

    void Start()
    {
        healthBarIncreaseFactor = 0.3f;

        setPreyCount();
        ReferrerHandler();
		// This call is scheduled with Invoke, so StopEverything's CancelInvoke can drop it if
		// StopEverything runs within the first three seconds.
		Invoke ("HideLoadingImage",3.0f);
    }


    public void SquashAttack()
    {
        // Ignored while an attack is already playing; StompAttack has no such check.
        if (!Variables.isAttack)
        {
            SingletonForScripts<References>.Instance.playerAnimator.SetInteger("superattack", 3);

            SingletonForScripts<References>.Instance._tutorialManager.SquashAttackButton.GetComponent<Button>().enabled = false;
            squash_attack_timer.fillAmount = 1.0f;
            StartCoroutine(FillAttackBar(squash_attack_timer, SingletonForScripts<References>.Instance._tutorialManager.SquashAttackButton));
        }
        
    }

    public void SimpleAttack()
    {
        
        if (!Variables.isAttack)
        {

            // Zeroing motion stops the locomotion blend before the attack plays.
            SingletonForScripts<References>.Instance.playerAnimator.SetFloat("motion", 0.0f);

            // In level 0 the tutorial is closed and attack 3 plays directly; other levels let the
            // attack controller decide.
            if (UserPrefs.currentLevel.Equals(0))
            {
                SingletonForScripts<References>.Instance._tutorialManager.ManageTutorials(TutorialManager.TutorialState.NONE);
                SingletonForScripts<References>.Instance.playerAnimator.SetInteger("attack", 3);
            }
            else
            {
                SingletonForScripts<References>.Instance._playerAttackController.CheckAttack();
            }
        }
    }

    public void StompAttack()
    {
        SingletonForScripts<References>.Instance._tutorialManager.StompAttackButton.GetComponent<Button>().enabled = false;
        stomp_attack_timer.fillAmount = 1.0f;
        StartCoroutine(FillAttackBar(stomp_attack_timer, SingletonForScripts<References>.Instance._tutorialManager.StompAttackButton));
        
        // Both branches start the same stomp; level 1 also closes the tutorial.
        if (UserPrefs.currentLevel.Equals(1))
        {
            SingletonForScripts<References>.Instance.playerAnimator.applyRootMotion = true;
            SingletonForScripts<References>.Instance.playerAnimator.SetInteger("superattack", 1);
            SingletonForScripts<References>.Instance._tutorialManager.ManageTutorials(TutorialManager.TutorialState.NONE);
        }
        else
        {
            SingletonForScripts<References>.Instance.playerAnimator.applyRootMotion = true;
            SingletonForScripts<References>.Instance.playerAnimator.SetInteger("superattack", 1);
        }
    }

    public void SpellAttack1()
    {
        if (Variables.isAttack)
        {
            return;
        }

        if (!UserPrefs.isTutorialFinished)
        {
            SingletonForScripts<References>.Instance._tutorialManager.ManageTutorials(TutorialManager.TutorialState.NONE);
            
        }
        // The integer Random.Range excludes its upper bound, so this yields 0 or 1, and
        // superattack 4 and 5 are equally likely.
        int randomAttack = Random.Range(0, 2);
        if (randomAttack.Equals(1))
        {
            SingletonForScripts<References>.Instance.playerAnimator.SetInteger("superattack", 4);
        }
        else
        {
            SingletonForScripts<References>.Instance.playerAnimator.SetInteger("superattack", 5);
        }
        SingletonForScripts<References>.Instance._tutorialManager.SpellAttack1Button.GetComponent<Button>().enabled = false;
        spell1_attack_timer.fillAmount = 1.0f;
        StartCoroutine(FillAttackBar(spell1_attack_timer, SingletonForScripts<References>.Instance._tutorialManager.SpellAttack1Button));
    }

    public void SpellAttack2()
    {
        if (Variables.isAttack)
        {
            return;
        }

        // In an unfinished tutorial, this spell finishes it, unlocks all buttons and saves the
        // preference.
        if (!UserPrefs.isTutorialFinished)
        {
            SingletonForScripts<References>.Instance._tutorialManager.ManageTutorials(TutorialManager.TutorialState.NONE);
            SingletonForScripts<References>.Instance._tutorialManager.EnableAllButtons(true);
            UserPrefs.isTutorialFinished = true;
            UserPrefs.Save();
        }
        


        SingletonForScripts<References>.Instance.playerAnimator.SetInteger("superattack", 6);
        SingletonForScripts<References>.Instance._tutorialManager.SpellAttack2Button.GetComponent<Button>().enabled = false;
        spell2_attack_timer.fillAmount = 1.0f;
        StartCoroutine(FillAttackBar(spell2_attack_timer, SingletonForScripts<References>.Instance._tutorialManager.SpellAttack2Button));

        // Restores normal time and pulls the camera back and around. MonkeyAttack's OnStateExit
        // sets the camera back to distance 6 and rotation 0.
        Time.timeScale = 1;

         FindObjectOfType<UnityStandardAssets.Utility.SmoothFollowNew>().distance = 12f;
        FindObjectOfType<UnityStandardAssets.Utility.SmoothFollowNew>().RotationY = -180f;
    }

    /// <summary>
    /// Removes 0.005 every 0.1 seconds of scaled time, so a full bar takes 200 steps, about 20
    /// seconds.
    /// </summary>
    IEnumerator FillAttackBar(Image image, GameObject button)
    {
        while (image.fillAmount > 0 && endTimer == false)
        {
            yield return new WaitForSeconds(0.1f);
            image.fillAmount -= 0.005f;
        }
        // The button comes back whether the bar emptied or the shared stop flag ended the loop.
        button.GetComponent<Button>().enabled = true;


        if (endTimer == true)
        {
            image.fillAmount = 0.0f;
            button.GetComponent<Button>().enabled = true;
            endTimer = false;
        }

    }

    public void ResetButtonNotinRange()
    {
        endTimer = true;
        SingletonForScripts<References>.Instance._tutorialManager.EnablePopupNotInRange();
    }


    /// <summary>
    /// Raises the shared attack flag before the grab, which blocks the other guarded attacks.
    /// </summary>
    public void GrabButton()
    {
        Variables.isAttack = true;
        SingletonForScripts<References>.Instance._playerAttackController.GrabAttack();

        // In level 2 the grab finishes the tutorial and saves that result.
        if (UserPrefs.currentLevel.Equals(2) && !UserPrefs.isTutorialFinished)
        {
            SingletonForScripts<References>.Instance._tutorialManager.ManageTutorials(TutorialManager.TutorialState.NONE);
            SingletonForScripts<References>.Instance._tutorialManager.EnableAllButtons(true);
            UserPrefs.isTutorialFinished = true;
            UserPrefs.Save();
        }
    }

    /// <summary>
    /// Clears the shared attack flag that GrabButton raises.
    /// </summary>
    void ResetAttack()
    {
        Variables.isAttack = false;
    }

    public void RefillHealth()
    {
        playerHealthBar.fillAmount = 1;
    }
	void HideLoadingImage()
	{
		MenuManager.loadingCalled = false;
		LoadingImage.SetActive(false);
	}

    public void setEnemyHealth(int currentHealth, int totalHealth)
    {
        // The float cast avoids integer division; 30 of 100 gives 0.3 rather than 0.
        enemyHealthBar.fillAmount = (float)currentHealth / totalHealth;
    }

    public void setEnemyHealth(float currentHealth, float totalHealth)
    {
        enemyHealthBar.fillAmount = currentHealth / totalHealth;
    }

    public void OnPauseClick()
    {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.PAUSEMENU);
    }

    public void updateHealthBar()
    {
        playerHealthBar.fillAmount += healthBarIncreaseFactor;
    }

    public void UpdateHealth(float currentHealth, float maxHealth)
    {
        var localHealth = currentHealth / maxHealth;
        // Only a positive ratio is applied; at zero health or below, the bar keeps its last value.
        if (localHealth > 0)
        {
            playerHealthBar.fillAmount = localHealth;
        }
    }

    public void StopEverything()
    {
        // Cancels every Invoke pending on this component, including HideLoadingImage.
        CancelInvoke();
    }

    public void UpdateHealthEnemy(float currentHealth, float maxHealth)
    {
        enemyHealthBar.fillAmount = currentHealth / maxHealth;
    }

    /// <summary>
    /// Sound and music are muted or unmuted independently, then the gameplay sound set is selected.
    /// </summary>
    void AudioHandler()
    {
        if (UserPrefs.isSound)
        {
            SingeltonBase<SoundManager>.Instance.UnMuteSound();
        }
        else
        {
            SingeltonBase<SoundManager>.Instance.MuteSound();
        }
        if (UserPrefs.isMusic)
        {
            SingeltonBase<SoundManager>.Instance.UnMuteMusic();
        }
        else
        {
            SingeltonBase<SoundManager>.Instance.MuteMusic();
        }
        SingeltonBase<SoundManager>.Instance.setGameLevelSounds(GameManager.SoundState.GAMEPLAYSOUND);
    }

    void ReferrerHandler()
    {
        if(GameObject.FindWithTag("Referrer") != null)
        {
            
        }
    }

    public void setPreyCount()
    {
        if (levelComplete)
        {
            return;
        }

        // Clamps the score to the level target. With a target of 10 and 12 points, the score
        // becomes 10 and the label shows "10/10".
        if(Variables.points > Constants.LevelTargetPoints[UserPrefs.currentLevel])
        {
            Variables.points = Constants.LevelTargetPoints[UserPrefs.currentLevel];
        }

        preyCountLabel.text = Variables.points.ToString() + "/" + Constants.LevelTargetPoints[UserPrefs.currentLevel];
        if (Variables.points >= Constants.LevelTargetPoints[UserPrefs.currentLevel])
        {
            SingletonForScripts<References>.Instance.isLevelEnded = true;
            levelComplete = true;
            DisableEnemy();
			// The HUD is hidden through its CanvasGroup instead of being deactivated. Deactivating
			// the object would stop the InvokeLevelComplete coroutine started below.
			GetComponent<CanvasGroup> ().alpha = 0.0f;
			GetComponent<CanvasGroup> ().interactable = false;
            joystick = GameObject.FindWithTag("Joystick");
            if (joystick)
            {
                joystick.SetActive(false);
            }
            StartCoroutine(InvokeLevelComplete());
            
        }
    }

    IEnumerator InvokeLevelComplete()
    {
        // Waits one second of scaled time before the level-complete screen appears.
        yield return new WaitForSeconds(1.0f);
        SingletonForScripts<References>.Instance.playerAnimator.SetFloat("motion", 0.0f);
        FindObjectOfType<GameOverManager>().LevelComplete();
    }

    public void DisableEnemy()
    {
        // Villains lose their Animator and, if present, their NPCSuperVillian component. The
        // Animator is expected on every villain.
        npc_super_villian = GameObject.FindGameObjectsWithTag("SuperVillian");
        foreach(GameObject villian in npc_super_villian)
        {
            villian.GetComponent<Animator>().enabled = false;
            if (villian.GetComponent<NPCSuperVillian>())
            {
                villian.GetComponent<NPCSuperVillian>().enabled = false;
            }
            
        }
        
        enemy = GameObject.FindGameObjectsWithTag("Enemy");
        foreach (GameObject go in enemy)
        {
            // Only enemies whose name contains that text have their attack flag cleared; any
            // behaviour tree is disabled.
            if (go.GetComponent<Animator>() && go.name.Contains("RockMan-SuperVillian"))
            {
                go.GetComponent<Animator>().SetBool("isAttack", false);
            }
            if (go.GetComponent<BehaviorDesigner.Runtime.BehaviorTree>())
            {
                go.GetComponent<BehaviorDesigner.Runtime.BehaviorTree>().enabled = false;
            }
        }
    }
    
    /// <summary>
    /// Toggles only the cursor and background textures, not the joystick object.
    /// </summary>
    public void ShowHideJoystick(bool value)
    {
        this.Cursor.enabled = value;
        this.BG.enabled = value;
    }
}
