/*
 * Drives the first level's tutorial hints. On level 0 with the tutorial unfinished, it shows the
 * joystick hint and hides the attack buttons. On level 0 after that, it hides all the hints.
 * ManageTutorials shows at most one hint for its state and always hides the chase hint. The
 * not-in-range popup hides itself two seconds after it appears.
 */
using UnityEngine;

public class TutorialManager : MonoBehaviour
{
    public enum TutorialState
    {
        NONE,
        JOYSTICK_TUTORIAL,
        SIMPLE_ATTACK_TUTORIAL
    }

    public TutorialState currentTutorialState;
    public GameObject SquashAttackButton;
    public GameObject StompAttackButton;
    public GameObject SpellAttack1Button;
    public GameObject SpellAttack2Button;
    public GameObject joystickHint;
    public GameObject simpleAttackHint;
    public GameObject chaseHint;
    public GameObject notInRangeHint;

    // TutorialTrigger hides the level hints in its Awake, so this waits for Start.
    void Start()
    {
        // Other levels leave the hints and buttons as they are.
        if (UserPrefs.currentLevel == 0 && !UserPrefs.isTutorialFinished)
        {
            ManageTutorials(TutorialState.JOYSTICK_TUTORIAL);
            EnableAllButtons(false);
        }
        else if (UserPrefs.currentLevel == 0)
        {
            ManageTutorials(TutorialState.NONE);
        }
    }

    public void ManageTutorials(TutorialState state)
    {
        currentTutorialState = state;
        joystickHint.SetActive(state == TutorialState.JOYSTICK_TUTORIAL);
        simpleAttackHint.SetActive(state == TutorialState.SIMPLE_ATTACK_TUTORIAL);
        chaseHint.SetActive(false);
    }

    public void EnableAllButtons(bool value)
    {
        SquashAttackButton.SetActive(value);
        StompAttackButton.SetActive(value);
        SpellAttack1Button.SetActive(value);
        SpellAttack2Button.SetActive(value);
    }

    public void EnablePopupNotInRange()
    {
        notInRangeHint.SetActive(true);
        // Invoke counts scaled time, so while Time.timeScale is 0 the popup stays up.
        Invoke("HidePopupNotInRange", 2f);
    }

    void HidePopupNotInRange()
    {
        notInRangeHint.SetActive(false);
    }
}
