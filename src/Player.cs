/*
 * Turns joystick input into player turning, animation and sound. Each NavigatePlayer call reads
 * the joystick axes into x and y. The vertical axis y picks the animator "motion" value, a
 * move-speed tier and the background volume, and the horizontal axis x rotates the player about Y.
 * Both axes are forced to zero once the level's target points are reached and during some tutorial
 * states. InitializeComponents must run before HitAnimation, since it creates playerAnimation.
 */
using UnityEngine;

public class Player : MonoBehaviour {
	
	#region instance members
	#region protected
	protected CharacterController controller;
	protected GameObject playerObject;
	protected Transform playerTransform;
	protected Rigidbody playerRigidbody;
	protected PlayerAnimation playerAnimation;
	protected PlayerHealth playerHealth;
	#endregion protected
	#region private
	
	private Vector3 moveDirection;
	private Vector3 restrictedRotationY;
	
	private bool isRotationStart = false;
	/// <summary>
	/// Degrees per second at full sideways deflection. For example, x = 0.5 turns 32.5 degrees per
	/// second.
	/// </summary>
	private float turnSpeed  = 65.0F;
	private float Gravity    = 200.0F;
	private float moveSpeed  = 3.0F;
	
	private Vector3 eulerAngles;
	private int randomIdle = 0;
	#endregion
	#region serialize
	/// <summary>
	/// The most recent joystick axes, each expected in -1 to 1, after the tutorial and level-end
	/// overrides are applied.
	/// </summary>
	[ReadOnlyAttribute]
	public float x,y;
	#endregion serialize
	
	#endregion
	
	public void InitializeJoystick()
	{
		x = y = 0;
	}
	
	public void InitializeComponents()
	{
		playerObject = this.gameObject;
		playerTransform = transform;
		playerRigidbody = GetComponent<Rigidbody>();
		playerAnimation = new PlayerAnimation(GetComponent<Animator>()); 
		// Health is created with a value of 20 each time components are initialized.
		playerHealth = new PlayerHealth(20);
		controller = GetComponent<CharacterController> ();
	}

	public void IntializeParamters (float speed) {
		turnSpeed = 65.0f;
	}
	
	public void NavigatePlayer()
	{
		// The target is looked up by the current level index. Once the points reach it, the run
		// sound stops and the check below zeroes both axes, so the player stops responding to
		// input.
		if (Variables.points >= Constants.LevelTargetPoints [UserPrefs.currentLevel]) 
		{
			SingeltonBase<SoundManager>.Instance.stopRunSound();
		}
		
		if (Variables.points < Constants.LevelTargetPoints [UserPrefs.currentLevel])
		{
			x = SingletonForScripts<References>.Instance.Joystick.position.x; // Gets the position of the joystick in Horizontal axis (-1 to 1)
			y = SingletonForScripts<References>.Instance.Joystick.position.y; // Gets the position of the joystick in Vertical axis (-1 to 1)
		}
		
		if (Variables.points >= Constants.LevelTargetPoints [UserPrefs.currentLevel])
		{
			x = y = 0 ;
		}
		
		if (!UserPrefs.isTutorialFinished) {
			// During the joystick tutorial, turning is blocked. Any forward or backward push ends
			// the tutorial and enables the TrafficAI on the first object tagged "TrafficCar".
			if(SingletonForScripts<References>.Instance._tutorialManager.currentTutorialState.Equals(TutorialManager.TutorialState.JOYSTICK_TUTORIAL))
			{
				x = 0 ;
				if(y != 0)
				{
					SingletonForScripts<References>.Instance._tutorialManager.ManageTutorials(TutorialManager.TutorialState.NONE);
					GameObject.FindWithTag("TrafficCar").GetComponent<TrafficAI>().enabled = true;
				}
			}
			
			if(SingletonForScripts<References>.Instance._tutorialManager.currentTutorialState.Equals(TutorialManager.TutorialState.SIMPLE_ATTACK_TUTORIAL))
			{
				x = y = 0 ;
			}
		}

		// Any vertical input clears the camera's fight-sequence flag.
		if(y != 0)
		{
			SingletonForScripts<References>.Instance.smooth_follow.isFightSequence = false;
		}
		
		// Forward input has three tiers. Above 0.2 and below 0.4 gives a walk with the run sound
		// off and volume 0.71. From 0.4 up to 0.8 sets moveSpeed to 4, and 0.8 or more sets it to
		// 12. For example, y = 0.5 takes the middle tier.
		if (y > 0.2f) 
		{  
			if( y > 0.1f && y < 0.4f)
			{
				SingeltonBase<SoundManager>.Instance.stopRunSound();
				SingeltonBase<SoundManager>.Instance.BackgroundSoundSource.volume = 0.71f;
				SingletonForScripts<References>.Instance.playerAnimator.SetFloat("motion", 1f);
			}
			else if(y >= 0.4f && y <0.8f)
			{
				if(SingletonForScripts<References>.Instance.playerAnimator.GetCurrentAnimatorStateInfo(0).IsName("MovementBlendTree"))
				{
					SingeltonBase<SoundManager>.Instance.BackgroundSoundSource.volume = 0.45f; 
				}
				SingletonForScripts<References>.Instance.playerAnimator.SetFloat("motion", 1f);
				moveSpeed = 4;
			}
			else
			{
				if(SingletonForScripts<References>.Instance.playerAnimator.GetCurrentAnimatorStateInfo(0).IsName("MovementBlendTree"))
				{
					SingeltonBase<SoundManager>.Instance.BackgroundSoundSource.volume = 0.45f;
				}
				SingletonForScripts<References>.Instance.playerAnimator.SetFloat("motion", 1f);
				moveSpeed = 12; 
			}    
		}
		else if (y < -0.2f) 
		{  
			moveSpeed = 3; 
			SingletonForScripts<References>.Instance.playerAnimator.SetFloat("motion", -1f);
			SingeltonBase<SoundManager>.Instance.BackgroundSoundSource.volume = 0.45f;
		}
		else if (y == 0f)
		{
			SingletonForScripts<References>.Instance.playerAnimator.SetFloat("motion", 0f);
			SingeltonBase<SoundManager>.Instance.stopRunSound();
		}
		
		// A small dead zone ignores joystick jitter. The turn is scaled by deltaTime, so it does
		// not depend on frame rate.
		if(x > 0.01f || x < -0.01f)
		{
			transform.Rotate(0, x * turnSpeed * Time.deltaTime, 0);
		}
	}
	
	public void GetHit(int damage, int hitTrigger)
	{
		GetComponent<Animator>().applyRootMotion = true;
	}
	
	public void HitAnimation()
	{
		playerAnimation.GetHitAnimation();
	}
	
	private void restartGamePlay()
	{
		Application.LoadLevel("Gameplay");
	}
	
	protected void startRotaion()
	{
		isRotationStart = true;
	}
	
	private void SetRandomIdle()
	{
		// The integer Random.Range excludes its upper bound, so randomIdle is 0, 1 or 2.
		randomIdle = Random.Range(0, 3);
		
		if(randomIdle == 0)
		{
			SingletonForScripts<References>.Instance.playerAnimator.SetInteger("Idle", 0);
		}
		if(randomIdle == 1)
		{
			SingletonForScripts<References>.Instance.playerAnimator.SetInteger("Idle", 1);
		}
		if(randomIdle == 2)
		{
			SingletonForScripts<References>.Instance.playerAnimator.SetInteger("Idle", 2);
		}
	}
}
