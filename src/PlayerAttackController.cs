/*
 * Runs the player's attacks: it scans for tagged targets, applies damage through the shared
 * detection manager and spawns effects and sounds. Several public entry points are named as
 * animation events. CheckAttack and TwinAttackStart choose a target, store it in CurrrentCollider,
 * stop its AI and movement, and set the animator's "attack" integer. Later calls such as
 * KillEnemy, GrabAttack and LateUpdate act on that stored collider, so a scan has to run before
 * them. Variables.isAttack is raised when a target is picked and cleared by several finishing
 * events. Shared state is reached through References.Instance and the singleton managers.
 */
using UnityEngine;
using UnityStandardAssets.Utility;

public class PlayerAttackController : MonoBehaviour
{
	public GameObject EnemyPlacement;
	public GameObject Mouth;
	public GameObject GrabPosition;
	public GameObject Hand;
	public Transform Head;
	public GameObject WinEffectObj;

	[Header("Effects References")]
    public GameObject AtEffect;
	public GameObject FaceAttackEffect;
	public GameObject simpleStompHitOnGroundEffect;
	public GameObject waveEffect;
	public GameObject cracks;
	public GameObject meteorRainMobileEffect;
	public GameObject meteorRainMobileEffectTarget;
	public GameObject effectForSpell1Attack;
	public GameObject effectForSpell2Attack;
	public GameObject Spell2AttackTarget;
	public GameObject punchJumpStompEffect;
	public GameObject punchJumpStompEffect2;
	public GameObject[] squashEffects;
	public GameObject TrailEffect;

	[Header("Transform References")]
	public Transform playerPlevis;
	/// <summary>
	/// Holds the results of the most recent overlap query. Each scan overwrites it.
	/// </summary>
	private Collider[] allColliders;
    /// <summary>
    /// The target picked by the last scan. It is null after CheckAttack finds nothing. KillEnemy,
    /// LateUpdate and GrabAttack read it.
    /// </summary>
    private Collider CurrrentCollider;
    public GameObject FireEffect;
    public GameObject[] hit_effects;
    public Transform player_hit_Effect_position;
    public GameObject attackPoint;

    public GameObject FirePoint;
    /// <summary>
    /// Set by the box scans when a target is locked. While it is true, LateUpdate keeps aiming the
    /// head and FirePoint at the target. ThrowBall clears it.
    /// </summary>
    private bool turn = false;
    /// <summary>
    /// The enemy held during a grab. GrabAttack sets it, GrabAttackAnimationEvent retags it, and
    /// ChangeGrabPositionHuman parents it and then clears it.
    /// </summary>
    GameObject grabObject;

	void Start()
	{

    }

	/// <summary>
	/// Branches on the "attack" value that CheckAttack chose. Value 2 damages the stored target
	/// directly by tag. Value 3 passes a KILL attack to the detection manager and never reads
	/// CurrrentCollider. Any other value only plays the hand effect.
	/// </summary>
	public void KillEnemy()
	{
        if (References.Instance.playerAnimator.GetInteger("attack") == 2)
        {
            // A SuperVillian takes 50 damage and is flagged GotHit. A random hit effect is shown
            // for 0.3 s. The early return skips both the isAttack reset and AttackEffect for this
            // case.
            if (CurrrentCollider.gameObject.CompareTag("SuperVillian"))
            {
                CurrrentCollider.gameObject.GetComponent<NPCSuperVillian>().ReduceHeath(50);
                CurrrentCollider.gameObject.GetComponent<Animator>().SetBool("GotHit", true);
                // Random.Range with int arguments excludes the upper bound, so the index stays
                // within 0 to Length-1.
                int randIndex = Random.Range(0, References.Instance._playerAttackController.hit_effects.Length);
                Destroy(Instantiate(References.Instance._playerAttackController.hit_effects[randIndex], References.Instance._playerAttackController.player_hit_Effect_position.position, Quaternion.identity), 0.3f);
                return;
            }
            else if (CurrrentCollider.gameObject.CompareTag("Robot"))
            {
                // A Robot falls through to the tag checks below. None of them match it, so it only
                // reaches the isAttack reset.
                CurrrentCollider.gameObject.GetComponent<EnemyHealthController>().ReduceHealthEnemy(50);
            }

            if (CurrrentCollider.CompareTag("TrafficCar"))
            {
                AttackTarget();
                Instantiate(Resources.Load("Effects/Effect7"), References.Instance.player.position, Quaternion.identity);
            }

            if (CurrrentCollider.CompareTag("Enemy"))
            {
                AttackTarget();
                Instantiate(Resources.Load("Effects/Effect7"), References.Instance.player.position, Quaternion.identity);
            }

            Variables.isAttack = false;
        }
        else if (References.Instance.playerAnimator.GetInteger("attack") == 3)
        {
            References.Instance._npcDetectionManager.AttackTarget(Constants.AttackType.KILL);
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.PUNCHSOUND);
        }

        AttackEffect();
    }

    public void ThrowBall()
    {
        // The projectile starts at the mouth but takes FirePoint's rotation, which LateUpdate aims
        // at the target while turn is set. It is destroyed after 4 s.
        GameObject projectile = Instantiate(Resources.Load("Effects/Fireball1"), Mouth.transform.position, FirePoint.transform.rotation) as GameObject;
        Instantiate(Resources.Load("Effects/FireBallLayser"), Mouth.transform.position, FirePoint.transform.rotation);
        Destroy(projectile, 4);
        // Clearing turn stops LateUpdate from steering the head after the shot.
        turn = false;
    }

    /// <summary>
    /// LateUpdate runs after the Animator has posed the bones, so the head rotation written here
    /// overrides the animated pose for this frame.
    /// </summary>
    private void LateUpdate()
    {
        if(turn)
        {
            if (CurrrentCollider != null)
            {
                if (CurrrentCollider.CompareTag("Enemy") || CurrrentCollider.CompareTag("TrafficCar")  || CurrrentCollider.CompareTag("SuperVillian"))
                {
                    Vector3 relativePos = CurrrentCollider.gameObject.transform.position - Head.position;
                    Quaternion rotation = Quaternion.LookRotation(relativePos);

                    // The world-space look rotation's Euler angles are written into the head's
                    // local angles with the axes permuted: local x gets the negated z angle, y is
                    // kept, and local z gets the x angle.
                    Head.localEulerAngles = new Vector3(-rotation.eulerAngles.z, rotation.eulerAngles.y, rotation.eulerAngles.x);
                    FirePoint.transform.LookAt(CurrrentCollider.gameObject.transform);
                }
            }
        }
    }

    public void HitEnemy()
    {
        // HitEnemy and GrabEnemy differ only in the attack type passed to the detection manager.
        // Both play the punch sound.
        References.Instance._npcDetectionManager.AttackTarget(Constants.AttackType.HIT);
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.PUNCHSOUND);
    }

    public void GrabEnemy()
    {
        References.Instance._npcDetectionManager.AttackTarget(Constants.AttackType.Grab);
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.PUNCHSOUND);
    }

    public void Spell2AttackEffect()
	{
		GameObject effectSpell = Instantiate(effectForSpell2Attack, transform.position, effectForSpell2Attack.transform.rotation);
		// The spawned spell homes in on Spell2AttackTarget through its EffectSettings target.
		effectSpell.GetComponent<EffectSettings>().Target = Spell2AttackTarget;
        Variables.isAttack = false;
    }
	public void AttackEffect()
	{
        GameObject atEffect = Instantiate(AtEffect,Hand.transform.position, AtEffect.transform.rotation);
        // The effect is parented to the hand and zeroed locally so it follows the hand, and it is
        // removed after 1.5 s.
        atEffect.transform.SetParent(Hand.transform);
        atEffect.transform.localPosition = Vector3.zero;
        Destroy(atEffect, 1.5f);
	}
	private void CrackEffect()
	{
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.STOMPSOUND);

        // Cracks spawn 1.5 units along the player's up axis, with the prefab's own rotation.
        Vector3 position = transform.position +(transform.up * 1.5f);
		Instantiate(cracks, position, cracks.transform.rotation);
	}
	private void ThunderStormEffect()
	{
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.THUNDERSOUND);

		Instantiate(References.Instance.lightningEffect, References.Instance.player.position, References.Instance.lightningEffect.transform.rotation);
	}

	void FireRainEffect()
	{
		// No position is given, so the rain spawns at the prefab's stored position and is aimed at
		// the fixed target object.
		GameObject myTargetRainObj = Instantiate(meteorRainMobileEffect);
		myTargetRainObj.GetComponent<EffectSettings>().Target = meteorRainMobileEffectTarget;
	}

	public void playFightIdleEffect()
	{
    }

	/// <summary>
	/// CurrrentCollider must be set before this runs. A car that has a TrafficAI is stopped and
	/// gets superattack 3. An Enemy is stored in grabObject, its box collider, wandering and
	/// navigation are turned off so it neither moves nor collides, and it gets superattack 2.
	/// </summary>
	public void GrabAttack()
    {
        if ((CurrrentCollider.CompareTag("TrafficCar")) && ( CurrrentCollider.GetComponent<TrafficAI>()))
        {
            References.Instance.playerAnimator.SetInteger("superattack", 3);
            CurrrentCollider.GetComponent<TrafficAI>().active = false;
        }

        if (CurrrentCollider.CompareTag("Enemy"))
        {
            grabObject = CurrrentCollider.gameObject;
            if (grabObject.GetComponent<BoxCollider>())
                grabObject.GetComponent<BoxCollider>().enabled = false;
            if (grabObject.GetComponent<WanderingAI>())
                grabObject.GetComponent<WanderingAI>().enabled = false;
            if (grabObject.GetComponent<NavMeshAgent>())
                grabObject.GetComponent<NavMeshAgent>().enabled = false;
            References.Instance.playerAnimator.SetInteger("superattack", 2);
        }
    }

    void SelectAttack()
    {
        References.Instance.playerAnimator.SetInteger("superattack", 2);
    }

    void playLaughSound()
    {
        SingeltonBase<SoundManager>.Instance.playOtherSound(13);
    }
    public void playHornSound()
    {
        SingeltonBase<SoundManager>.Instance.playOtherSound(12);
    }
    public void GrabAttackAnimationEvent()
    {
        if(grabObject != null)
        {
            // The grab effect attaches the held collider to the mouth. Retagging it "Untagged"
            // removes it from every tag test in this class, so later scans skip it.
            References.Instance.ApplyGrabEffect(grabObject.GetComponent<Collider>(), Mouth, true);
            grabObject.tag = "Untagged";
        }
    }

    /// <summary>
    /// Only works after GrabAttack stored an Enemy, because grabObject is null otherwise. Clearing
    /// grabObject afterwards makes a repeated GrabAttackAnimationEvent do nothing.
    /// </summary>
    public void ChangeGrabPositionHuman()
    {
        grabObject.transform.SetParent(GrabPosition.transform);
        grabObject.transform.localPosition = Vector3.zero;
        grabObject = null;
    }

    void grabCalloutInvoke()
    {
        References.Instance._eventHandlerHUD.GrabCallOut.SetActive(false);
    }

   public void CameraShakeOnStompAttack()
    {
        // The duration is set before the camera's ObjectShake is enabled, so the shake starts with
        // 0.2 s.
        Camera.main.GetComponent<ObjectShake>().shakeDuration = 0.2f;
        Camera.main.GetComponent<ObjectShake>().enabled = true;
    }
    /// <summary>
    /// A single stomp call applies STOMP damage, cracks, lightning with thunder, and a camera
    /// shake.
    /// </summary>
    public void SimpleStomp()
	{
        AttackTarget();
        CrackEffect();
		ThunderStormEffect();
		CameraShakeOnStompAttack();
	}

	void ApplyEffect()
	{
		AttackTarget();
	}

	public void FaceStomp()
	{
		SingeltonBase<SoundManager>.Instance.playPlayerSound(1);
		FaceAttackEffect.SetActive(true);

		// Invoke looks methods up by name string, so renaming HideFaceStomp or ApplyEffect
		// silently stops these calls. Damage lands after 1 s and the effect hides after 2 s.
		Invoke("HideFaceStomp", 2f);
        Invoke("ApplyEffect", 1f);
	}

	void HideFaceStomp()
	{
		FaceAttackEffect.SetActive(false);
	}

	public void JumpStompAnimationEvent1()
	{
		FireRainEffect();
	}

	public void JumpStompAnimationEvent2()
	{
		CrackEffect();
		AttackTarget();
		CameraShakeOnStompAttack();
	}

	public void PunchJumpStompAttackEffect()
	{
		punchJumpStompEffect.SetActive(true);
	}
	/// <summary>
	/// Follows PunchJumpStompAttackEffect: it swaps the first effect for the second and restores
	/// the time scale that TimeScaleAnimationEvent halved. It then hides the second effect 5 s
	/// later and clears the HUD flag.
	/// </summary>
	public void PunchJumpStompAttack()
	{
		AttackTarget();
		punchJumpStompEffect.SetActive(false);
		punchJumpStompEffect2.SetActive(true);
		Time.timeScale = 1;
		Invoke("DisableJumpPunchEffect", 5);
		References.Instance._eventHandlerHUD.jumpPunchStompAttack = false;

	}

	void DisableJumpPunchEffect()
	{
		punchJumpStompEffect2.SetActive(false);
	}

	public void TimeScaleAnimationEvent()
	{
		// Halves game speed until PunchJumpStompAttack sets it back to 1.
		Time.timeScale = .5f;
	}

	/// <summary>
	/// The shared STOMP damage call used by the stomp, face, jump and win routines.
	/// </summary>
	void AttackTarget()
	{
		References.Instance._npcDetectionManager.AttackTarget(Constants.AttackType.STOMP);
	}

    public void AdvancedStomp()
    {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.STOMPSOUND);

        // The crack spawns 4 units ahead of the player and is destroyed after 10 s.
        Destroy(Instantiate(Resources.Load("Effects/Electric-Crack"), transform.position + transform.forward * 4, Quaternion.identity), 10f);
    }

    public void OnFireEffect()
    {
    }

    public void OffFireEffect()
    {
    }

    public void startEffect()
    {

    }


    public void WinEffect()
    {
        AttackTarget();
        CrackEffect();
        WinEffectObj.SetActive(true);
    }

    public void endEffect()
    {
        // endEffect and TwinAttackEnd only clear isAttack and have no other effect.
        Variables.isAttack = false;
    }

    public void TwinAttackStart()
    {
        // OverlapBox takes half extents and no rotation here, so the box is world-aligned, 30 by 2
        // by 30 units, around attackPoint. The first Enemy, TrafficCar or SuperVillian in the
        // results is taken.
        allColliders = Physics.OverlapBox(attackPoint.transform.position, new Vector3(15, 1, 15));
        foreach (Collider item in allColliders)
        {
            if (item.CompareTag("Enemy") || item.CompareTag("TrafficCar") || item.CompareTag("SuperVillian"))
            {
                CurrrentCollider = item;
                Variables.isAttack = true;

                turn = true;
                if (CurrrentCollider.GetComponent<NPCSuperVillian>())
                    CurrrentCollider.GetComponent<NPCSuperVillian>().enabled = false;
                if (CurrrentCollider.GetComponent<BehaviorDesigner.Runtime.BehaviorTree>())
                    CurrrentCollider.GetComponent<BehaviorDesigner.Runtime.BehaviorTree>().enabled = false;
                if (CurrrentCollider.GetComponent<NPCRobotMovement>())
                    CurrrentCollider.GetComponent<NPCRobotMovement>().enabled = false;
                if (CurrrentCollider.GetComponent<NavMeshAgent>())
                    CurrrentCollider.GetComponent<NavMeshAgent>().enabled = false;
                if (CurrrentCollider.GetComponent<WanderingAI>())
                    CurrrentCollider.GetComponent<WanderingAI>().enabled = false;
                if (CurrrentCollider.GetComponent<TrafficAI>())
                    CurrrentCollider.GetComponent<TrafficAI>().active = false;
                // The clone is given the target and the follow camera switches to the clone's
                // "EmptyBody" child. The method then returns, so only one clone spawns.
                GameObject obj = Instantiate(Resources.Load("Effects/LionClone"), transform.position, transform.rotation) as GameObject;
                obj.GetComponent<TwinLionAttack>().target = item.transform;
                FindObjectOfType<SmoothFollowNew>().target = obj.transform.FindChild("EmptyBody");
                return;
            }
        }

        // Reached only when no tagged collider was in the box.
        FindObjectOfType<EventHandlerHUD>().ResetButtonNotinRange();
    }

    public void TwinAttackEnd()
    {
        Variables.isAttack = false;
    }

    public void CheckAttack()
    {
        // First pass: a 2-unit sphere around the player. The first matching collider in result
        // order wins, and unmatched colliders are skipped. CurrrentCollider is reset so the
        // fallback below can tell whether anything was found.
        allColliders = Physics.OverlapSphere(transform.position, 2f);
        CurrrentCollider = null; 
        foreach (Collider item in allColliders)
        {    
            if (item.gameObject.CompareTag("SuperVillian"))
            {
                Variables.isAttack = true;
                CurrrentCollider = item;
                References.Instance.playerAnimator.SetInteger("attack", 3);
                break;
            }
            else if (item.gameObject.CompareTag("Robot"))
            {
                Variables.isAttack = true;
                CurrrentCollider = item;

                References.Instance.playerAnimator.SetInteger("attack", 3);
                break;
            }
            if (item.CompareTag("TrafficCar"))
            {
                Variables.isAttack = true;
                CurrrentCollider = item;
                if (CurrrentCollider.GetComponent<TrafficAI>())
                    CurrrentCollider.GetComponent<TrafficAI>().active = false;

                // Int bounds 0 and 2 give 0 or 1, so a car gets attack 2 or 3 with equal chance.
                int randomAttack = Random.Range(0, 2);

                if (randomAttack == 0)
                {
                    References.Instance.playerAnimator.SetInteger("attack", 2);
                }

                else
                {
                    References.Instance.playerAnimator.SetInteger("attack", 3);
                }
                break;
            }
            if (item.CompareTag("Enemy"))
            {
                Variables.isAttack = true;
                // Values 0 to 2: 0 gives attack 3, while 1 and 2 give attack 2, so attack 2 is
                // twice as likely.
                int randAnimNum = Random.Range(0, 3);
                if (randAnimNum == 0)
                {
                    CurrrentCollider = item;
                    if (CurrrentCollider.GetComponent<WanderingAI>())
                        CurrrentCollider.GetComponent<WanderingAI>().enabled = false;
                    if (CurrrentCollider.GetComponent<NavMeshAgent>())
                        CurrrentCollider.GetComponent<NavMeshAgent>().enabled = false;
                    References.Instance.playerAnimator.SetInteger("attack", 3);
                }
                else if (randAnimNum == 1)
                {
                    CurrrentCollider = item;
                    if (CurrrentCollider.GetComponent<WanderingAI>())
                        CurrrentCollider.GetComponent<WanderingAI>().enabled = false;
                    if (CurrrentCollider.GetComponent<NavMeshAgent>())
                        CurrrentCollider.GetComponent<NavMeshAgent>().enabled = false;
                    References.Instance.playerAnimator.SetInteger("attack", 2);
                }
                else
                {
                    CurrrentCollider = item;
                    if (CurrrentCollider.GetComponent<WanderingAI>())
                        CurrrentCollider.GetComponent<WanderingAI>().enabled = false;
                    if (CurrrentCollider.GetComponent<NavMeshAgent>())
                        CurrrentCollider.GetComponent<NavMeshAgent>().enabled = false;
                    References.Instance.playerAnimator.SetInteger("attack", 2);
                }
                break;
            }
        }
        // Fallback when the sphere found nothing. A world-aligned box of 16 by 2 by 30 units
        // around attackPoint locks the first Enemy, TrafficCar or SuperVillian, stops its AI, sets
        // turn and picks attack 1. Robots are not matched here.
        if (CurrrentCollider == null)
        {
            allColliders = Physics.OverlapBox(attackPoint.transform.position, new Vector3(8, 1, 15));
            foreach (Collider item in allColliders)
            {
                if (item.CompareTag("Enemy") || item.CompareTag("TrafficCar") || item.CompareTag("SuperVillian"))
                {
                    CurrrentCollider = item;
                    Variables.isAttack = true;

                    turn = true;
                    if (CurrrentCollider.GetComponent<NPCSuperVillian>())
                        CurrrentCollider.GetComponent<NPCSuperVillian>().enabled = false;
                    if (CurrrentCollider.GetComponent<BehaviorDesigner.Runtime.BehaviorTree>())
                        CurrrentCollider.GetComponent<BehaviorDesigner.Runtime.BehaviorTree>().enabled = false;
                    if (CurrrentCollider.GetComponent<NPCRobotMovement>())
                        CurrrentCollider.GetComponent<NPCRobotMovement>().enabled = false;
                    if (CurrrentCollider.GetComponent<NavMeshAgent>())
                        CurrrentCollider.GetComponent<NavMeshAgent>().enabled = false;
                    if (CurrrentCollider.GetComponent<WanderingAI>())
                        CurrrentCollider.GetComponent<WanderingAI>().enabled = false;
                    if (CurrrentCollider.GetComponent<TrafficAI>())
                        CurrrentCollider.GetComponent<TrafficAI>().active = false;

                    References.Instance.playerAnimator.SetInteger("attack", 1);
                    return;
                }
            }
            // With no target, attack 3 is set while CurrrentCollider stays null and isAttack stays
            // unchanged.
            References.Instance.playerAnimator.SetInteger("attack", 3);
        }

    }

	public void TrailEffectStart()
	{
		TrailEffect.SetActive(true);
	}
	public void TrailEffectEnd()
	{
		TrailEffect.SetActive(false);
        Variables.isAttack = false;
        // The parent object must carry a PlayerController. Its busy flag is released together with
        // isAttack.
        transform.parent.GetComponent<PlayerController>().isBusy = false;

    }
	public void PlayWinSound()
	{
		SingeltonBase<SoundManager>.Instance.playPlayerSound(1);
	}
}
