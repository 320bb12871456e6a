/*
 * Runs on the player selection menu's buttons and reacts according to the name of the object it
 * sits on. Start gives the canvas the main camera and looks up the coin label, stat bar panels,
 * unlock button and lock overlay. It also finds or creates the Referrer object that supplies
 * sprites. SetStats then shows the unlock button and lock overlay only while the selected player
 * is locked, and resets all stat bars. Play is refused for a locked player.
 */
using UnityEngine;

public class PlayerSelectionListener : MonoBehaviour
{

    static bool isDisable = false;
    GameObject moreGamesLabel;
    GameObject levelLabel;
    GameObject coinsLabel;

    GameObject[] lionsArray;

    CanvasGroup unlockCG, lockCG;
    GameObject healthBarPanel, attackBarPanel;
    GameObject wolfPrice, wolfName, wolfDesc;
    GameObject unlockBtn;

    ReferenceScript references;

    void Start()
    {
        gameObject.GetComponent<Canvas>().worldCamera = Camera.main;
        if (name.Equals("btn_Unlock"))
        {
            unlockCG = GetComponent<CanvasGroup>();
            // When this object is the unlock button, it starts hidden and ignores input until
            // SetStats decides its state.
            unlockCG.alpha = 0f;
            unlockCG.interactable = false;
            unlockCG.blocksRaycasts = false;
        }

        coinsLabel = GameObject.FindWithTag("lbl_CoinsSelectionMenu");
        coinsLabel.GetComponent<UnityEngine.UI.Text>().text = UserPrefs.totalCoins.ToString();
        attackBarPanel = GameObject.Find("AttackBarPanel");
        healthBarPanel = GameObject.Find("HealthBarPanel");
        unlockBtn = GameObject.Find("btn_Unlock");
        wolfPrice = GameObject.FindWithTag("lbl_WolfPrice");
        wolfName = GameObject.FindWithTag("WolfName");
        wolfDesc = GameObject.FindWithTag("lbl_WolfDescription");
        // Reuses a scene object tagged Referrer if one is present; otherwise it instantiates the
        // Referrer prefab from Resources.
        if (GameObject.FindWithTag("Referrer") == null)
        {

            GameObject o = Instantiate(Resources.Load("Referrer")) as GameObject;

            references = o.GetComponent<ReferenceScript>();

        }
        else
        {
            references = GameObject.FindWithTag("Referrer").GetComponent<ReferenceScript>();
        }
        // unlockCG ends up as the CanvasGroup of the scene object named btn_Unlock, so SetStats
        // drives that button whichever object runs this script.
        unlockCG = unlockBtn.GetComponent<CanvasGroup>();
        lockCG = GameObject.FindWithTag("lock_SelectionMenu").GetComponent<CanvasGroup>();
        SetStats(UserPrefs.playerID);
    }

    public void BtnOnClick()
    {
        Debug.Log(this);
        if (name.Equals("btn_Play"))
        {
            // Returns without sound, logging or a menu change when playerUnlockArray marks the
            // selected player as locked.
            if (UserPrefs.playerUnlockArray[UserPrefs.playerID] == false) return;
            SingeltonBase<GAManager>.Instance.LogDesignEvent("PlayerSelection:Play");
            // The click sound is requested first, and the sound state is then set to NONE, in that
            // order.
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);

            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.NONE);
            SingeltonBase<MenuManager>.Instance.SwitchNextMenu();
        }
        else if (name.Equals("btn_Back"))
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);

            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.NONE);
            SingeltonBase<MenuManager>.Instance.SwitchPreviousMenu();
        }
        else if (name.Equals("btn_Store"))
        {
            SingeltonBase<GAManager>.Instance.LogDesignEvent("PlayerSelection:Store");
            // The player selection menu is removed before the STORE state is entered.
            Destroy(GameObject.FindWithTag("PlayerSelectionMenu"));
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
        }
        else if (name.Equals("btn_Unlock"))
        {

            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
        }
    }

    void PurchasePackage(int requiredCoins)
    {
    }
    public void SetStats(int index)
    {
        // Both canvas groups share one visibility: hidden and non-blocking for an unlocked player,
        // visible and clickable for a locked one.
        if (UserPrefs.playerUnlockArray[index] == true)
        {
            unlockCG.alpha = 0f;
            unlockCG.interactable = false;
            unlockCG.blocksRaycasts = false;

            lockCG.alpha = 0f;
            lockCG.interactable = false;
            lockCG.blocksRaycasts = false;
        }
        else
        {
            unlockCG.alpha = 1f;
            unlockCG.interactable = true;
            unlockCG.blocksRaycasts = true;

            lockCG.alpha = 1f;
            lockCG.interactable = true;
            lockCG.blocksRaycasts = true;
        }
        // Each panel must hold children named WolfAttackbar_1 to WolfAttackbar_10 and
        // WolfHealthbar_1 to WolfHealthbar_10. All twenty get the sprite keyed "disable".
        for (int i = 1; i <= 10; i++)
        {
            GameObject g = attackBarPanel.transform.Find("WolfAttackbar_" + (i)).gameObject;
            g.GetComponent<UnityEngine.UI.Image>().sprite = references.GetSprite("disable");
        }
        for (int i = 1; i <= 10; i++)
        {
            GameObject g = healthBarPanel.transform.Find("WolfHealthbar_" + (i)).gameObject;
            g.GetComponent<UnityEngine.UI.Image>().sprite = references.GetSprite("disable");

        }

    }

    void UpdateCoins()
    {
        coinsLabel.GetComponent<UnityEngine.UI.Text>().text = UserPrefs.totalCoins.ToString();
    }

    /// <summary>
    /// setBuyPanel and setButtonsStatus both re-run SetStats for the current UserPrefs.playerID.
    /// </summary>
    public void setBuyPanel()
    {
        SetStats(UserPrefs.playerID);
    }

    public void setButtonsStatus()
    {
        SetStats(UserPrefs.playerID);
    }

    public void setTotalCoins()
    {
        UpdateCoins();
    }


}
