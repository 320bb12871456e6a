/*
 * Controls the player character on top of the Player base class. Update navigates only while the
 * player is not busy, attacking or past the level's end. Health is the fill amount of a UI image:
 * damage lowers it, every fifth hit briefly freezes the player, and a hit at or below 0.2 ends the
 * level. Landing on a ground-tagged surface restores the HUD, joystick and follow camera. Shared
 * state comes from the static Variables flags and the References singleton's animator.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : Player {

	public int noOfHits;
	[SerializeField]
	private ParticleSystem RightFootPrint;

	[SerializeField]
	private ParticleSystem LeftFootPrint;

	private float leftPrintRotationOffset;
	private float rightPrintRotationOffset;

	public bool isBusy;
	bool isjumpLanding;
	bool isAttack;
	bool isHit;
	public bool isJump;

	GameObject Joystick;
	GameObject collided;

	ParticleSystem jumpLandingCrack;

	GameObject healthBar;

	void Start () {

		playerRigidbody = GetComponent<Rigidbody> ();
		Joystick = GameObject.FindWithTag ("Joystick");

		isJump = false;
		noOfHits = 0;
		isHit = false;

		// Looked up by name; if it is absent, setHealth and regenerateHealth return without
		// effect.
		healthBar = GameObject.Find ("bar_PlayerHealthFill");
		isBusy = false;
		isjumpLanding = false;
		isAttack = false;


		InitializeComponents();
	}

	void ResetUpdate()
	{
		GameObject.FindWithTag ("Hud").GetComponent<CanvasGroup> ().alpha = 1;
		// The follow camera is re-enabled 2 s later in DisableJumpCamera, not immediately.
		Invoke ("DisableJumpCamera", 2f);
		// FindWithTag only returns active objects, so the reference cached in Start is what lets a
		// hidden joystick be reactivated here.
		if (!Joystick)
		{
			Joystick = GameObject.FindWithTag("Joystick");
		}
		Joystick.SetActive (true);

		InitializeJoystick();
	}

	void DisableJumpCamera()
	{
		SingletonForScripts<References>.Instance.smooth_follow.enabled = true;
		if (isjumpLanding) {
			SingletonForScripts<References>.Instance.smooth_follow.distance = 5.5f;
		}
	}

	// Update is called once per frame
	void Update () {
		
		// isHit is set on every fifth hit and cleared by ResetHitState 1 s later; until then the
		// player neither moves nor has its animator touched.
		if (isHit) {
			return;
		}

		if (!isBusy && !Variables.isAttack && !Variables.isLevelComplete && !Variables.isLevelFail) {

			NavigatePlayer ();
		
		} else if (Variables.isLevelComplete || Variables.isLevelFail) {
			SingletonForScripts<References>.Instance.playerAnimator.SetBool ("isRun", false);
			SingletonForScripts<References>.Instance.playerAnimator.SetFloat ("RunSpeed", 0);
		}
	}
	public void RunningEffect()
	{

	}
	public void ResetGrab()
	{
		Variables.isAttack = false;
	}
	public void playAttackSound ()
	{
		SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.PLAYERATTACKSOUND);
	}
	public void CarHit()
	{
		isBusy = true;
		// Blocks navigation for 0.3 s; RunImmediatelyAfterHit can clear isBusy sooner.
		Invoke ("ResetIdle", 0.3f);
	
	}
	void ResetIdle()
	{
		isBusy = false;
	}
	void ResetAllStates()
	{
		SingletonForScripts<References>.Instance.playerAnimator.SetBool ("getHit", false);
		SingletonForScripts<References>.Instance.playerAnimator.SetBool ("isWalkBack", false);
		SingletonForScripts<References>.Instance.playerAnimator.SetBool ("isRun", false);
		SingletonForScripts<References>.Instance.playerAnimator.SetBool ("isDie", false);
		SingletonForScripts<References>.Instance.playerAnimator.SetBool ("isAttack", false);
		SingletonForScripts<References>.Instance.playerAnimator.SetBool ("isIdle", false);
		SingletonForScripts<References>.Instance.playerAnimator.ResetTrigger ("isJumpAndLand");	
		SingletonForScripts<References>.Instance.playerAnimator.ResetTrigger ("onGround");	
	}
	void ResetHit()
	{
		SingletonForScripts<References>.Instance.playerAnimator.ResetTrigger ("hit");	
	}

	public void setHealth(float damage)
	{
		if (!healthBar || Variables.isLevelComplete) {
			return;
		}
		// Example: fill 0.5 with damage 0.1 becomes 0.4 and counts one hit. At 0.25 the same hit
		// leaves 0.15, so the next hit takes the else branch: fill is set to 0, the death trigger
		// fires and the level fails.
		if (healthBar.GetComponent<Image> ().fillAmount > 0.2f) {
			healthBar.GetComponent<Image> ().fillAmount = healthBar.GetComponent<Image> ().fillAmount - damage;
			noOfHits = noOfHits + 1;
			// On the fifth counted hit, all animator states are reset and the hit trigger fires
			// only when not attacking and "motion" is 0. Update is then frozen for 1 s and the
			// counter restarts.
			if (noOfHits == 5) {
				ResetAllStates ();
				if ((!Variables.isAttack) && SingletonForScripts<References>.Instance.playerAnimator.GetFloat("motion") == 0) {
					SingletonForScripts<References>.Instance.playerAnimator.SetTrigger ("hit");
				}
				isHit = true;
				Invoke ("ResetHitState", 1);
				noOfHits = 0;
			}
		} else {
			healthBar.GetComponent<Image> ().fillAmount = 0;
			SingletonForScripts<References>.Instance.playerAnimator.SetTrigger ("death");
			Camera.main.GetComponent<GameOverManager> ().LevelFail ();
		}
	}
	void ResetHitState()
	{
		ResetHit ();
		isHit = false;

	}

	public void playHitAnimation()
	{
		HitAnimation ();
	}
	public void regenerateHealth(float regenHealth)
	{
		if (!healthBar) {
			return;
		}
		// Image clamps fillAmount to 0..1, so a large regen value only fills the bar.
		if (healthBar.GetComponent<Image> ().fillAmount < 1) {
			healthBar.GetComponent<Image> ().fillAmount = healthBar.GetComponent<Image> ().fillAmount + regenHealth;
		}
	}
	void PlayAttackSound ()
	{
		if (UserPrefs.isSound) {
			SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.PLAYERATTACKSOUND);
		}
	} 

	void PlayEatSound ()
	{
		if (UserPrefs.isSound) {
			SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.PLAYEREATSOUND);
		}
	} 

	public void LeaveRightFootPrint()
	{
	}
	public void LeaveLeftFootPrint()
	{
	}
	public void LeaveHandPrint()
	{

	}
	public void RoarSound()
	{
		SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.LAUGH_SOUND);
	}

	void OnCollisionEnter(Collision other)
	{
		// Landing ends the jump: it restores the HUD, joystick and camera, sets the ground
		// animator states, re-enables the inherited controller and plays sound 8.
		if (other.gameObject.CompareTag ("Road") || other.gameObject.CompareTag ("Ground") || other.gameObject.CompareTag ("SideWalk")) {
			ResetUpdate ();
			isJump = false;
			SingletonForScripts<References>.Instance.playerAnimator.SetTrigger ("onGround");
			SingletonForScripts<References>.Instance.playerAnimator.SetBool ("isIdle",true);
			controller.enabled = true;

			SingeltonBase<SoundManager>.Instance.playOtherSound (8);

		}  else if(!other.gameObject.isStatic){
			Physics.IgnoreCollision(gameObject.GetComponent<BoxCollider>(), other.collider);
		}
	}

	public void RunImmediatelyAfterHit()
	{
		// When y is outside -0.1..0.1, isBusy is cleared before the CarHit timer would do it.
		if (y > 0.1f || y < -0.1f) {
			isBusy = false;
		}
	}
	void OnTriggerEnter(Collider other)
	{
		// The tutorial trigger acts only in level 0 and is deactivated, so it fires once.
		if (other.CompareTag ("Tutorial") && UserPrefs.currentLevel.Equals (0)) {
			other.gameObject.SetActive (false);
			SingletonForScripts<References>.Instance._tutorialManager.ManageTutorials (TutorialManager.TutorialState.SIMPLE_ATTACK_TUTORIAL);
		}
	}

	void OnTriggerExit(Collider other)
	{
	}
	public void MonsterRoarSound()
	{
	}

}
