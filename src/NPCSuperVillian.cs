/*
 * Enemy driven by its distance to the player each frame. Between the attack and movement ranges it
 * runs toward the player with a NavMeshAgent. Inside the attack range it attacks every three
 * seconds and keeps the HUD enemy bar shown and updated; after leaving that range it hides the bar
 * once. Health is a float, and at zero or below it scores points by tag and switches to a ragdoll.
 */
using UnityEngine;

public class NPCSuperVillian : MonoBehaviour {

    /// <summary>
    /// With the defaults, the enemy chases from 100 units down to 4 units and attacks below 4.
    /// </summary>
    public float movementEyeRange = 100;
    public float AttackEyeRange = 4;
    public float health = 100;
    /// <summary>
    /// Taken from the inspector health in Start and used as the denominator for the HUD bar.
    /// </summary>
    float totalHealth;
    NavMeshAgent navmeshAgent;
    Animator animator;
    Rigidbody rigidbody;
    HealthController player_health_controller;
    RagdollObjectRefrence ragdoll_object_reference;
    [HideInInspector]
    public Transform target;
    Transform hit_effect_transform;
    Vector3 difference;
    Quaternion lookAt;
    float attack_time;
    int random_number;
    public GameObject[] hit_effects;
    /// <summary>
    /// Lets the bar be hidden once after the player leaves attack range, instead of every frame.
    /// </summary>
    bool disableHealthBarOnce;

    // Use this for initialization
    void Start () {
        totalHealth = health;
        disableHealthBarOnce = false;
        navmeshAgent = GetComponent<NavMeshAgent>();
        animator = GetComponent<Animator>();
        ragdoll_object_reference = GetComponent<RagdollObjectRefrence>();
        hit_effect_transform = transform.FindChild("hit_effect_transform");
    }
	
	// Update is called once per frame
	void Update () {
        MovingEye();
        AttackEye();
	}

    private void MovingEye()
    {
        // Both comparisons are strict, so at exactly the attack range neither chasing nor
        // attacking runs.
        if (Vector3.Distance(transform.position, SingletonForScripts<References>.Instance.player.position) < movementEyeRange && Vector3.Distance(transform.position, SingletonForScripts<References>.Instance.player.position) > AttackEyeRange)
        {
            // The target is set once and then kept.
            if(!target)
            {
                target = SingletonForScripts<References>.Instance.player;
            }
            Movement();
        }
    }

    private void Movement()
    {
        // The run flag is set even while the agent is inactive.
        animator.SetBool("isRun", true);
        if (!navmeshAgent.isActiveAndEnabled)
        {
            return;
        }
        navmeshAgent.SetDestination(target.position);
    }

    bool DestinationReached()
    {
        // Treats any point within one unit of the agent's destination as reached.
        if(Vector3.Distance(navmeshAgent.destination, transform.position) < 1.0f)
        {
            return true;
        }

        return false;
    }

    private void AttackEye()
    {
        if(Vector3.Distance(transform.position, SingletonForScripts<References>.Instance.player.position) < AttackEyeRange)
        {
            this.Attack();
            if (SingletonForScripts<References>.Instance._eventHandlerHUD)
            {
                disableHealthBarOnce = false;
                SingletonForScripts<References>.Instance._eventHandlerHUD.enemy_health_bar.SetActive(true);
                SingletonForScripts<References>.Instance._eventHandlerHUD.UpdateHealthEnemy(health, totalHealth);
            }
            
        }
        else if (SingletonForScripts<References>.Instance._eventHandlerHUD && !disableHealthBarOnce)
        {
            SingletonForScripts<References>.Instance._eventHandlerHUD.enemy_health_bar.SetActive(false);
            disableHealthBarOnce = true;
        }
    }

    private void Attack()
    {
        // attack_time starts at 0, so the first frame in range attacks at once. After that it
        // counts down only while the player stays in range.
        attack_time -= Time.deltaTime;
        if (attack_time < 0)
        {
            transform.LookAt(SingletonForScripts<References>.Instance.player.position);
            SingletonForScripts<References>.Instance.smooth_follow.isFightSequence = true;
            if (!player_health_controller)
            {
                player_health_controller = SingletonForScripts<References>.Instance.player.GetComponent<HealthController>();
            }
            player_health_controller.ReducePlayerHealth();
            // The player loses health at the start of the attack animation, then waits three
            // seconds before the next attack.
            attack_time = 3.0f;
            animator.SetBool("isAttack", true);
            // The integer Random.Range gives 0, 1 or 2, passed to the animator as a float.
            random_number = Random.Range(0, 3);
            animator.SetFloat("AttackFactor", random_number);
        }
    }

    public void PlayerGotHitAnimAndDecreaseHealth()
    {
        // The hit reaction and effect appear only when the player is not attacking; the health
        // loss below happens either way.
        if (!Variables.isAttack)
        {
            SingeltonBase<SoundManager>.Instance.playHumanSound(1);
            SingletonForScripts<References>.Instance.playerAnimator.SetTrigger("hit");
            random_number = Random.Range(0, hit_effects.Length);
            // The spawned effect is destroyed after 0.3 seconds.
            Destroy(Instantiate(hit_effects[random_number], hit_effect_transform.position, Quaternion.identity), 0.3f);
        }
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.PUNCHSOUND);
        if (SingletonForScripts<References>.Instance.player.GetComponent<HealthController>())
        {
            // A controller cached by Attack is reused; otherwise it is taken from the player.
            if (!player_health_controller)
            {
                player_health_controller = SingletonForScripts<References>.Instance.player.GetComponent<HealthController>();
            }
            player_health_controller.ReducePlayerHealth();
        }
        // A car-type health controller is reduced as well if the player has one, with its own hit
        // effect.
        if (SingletonForScripts<References>.Instance.player.GetComponent<HealthControllerCar>())
        {
            SingletonForScripts<References>.Instance.player.GetComponent<HealthControllerCar>().ReducePlayerHealth();
            random_number = Random.Range(0, hit_effects.Length);
            Destroy(Instantiate(hit_effects[random_number], hit_effect_transform.position, Quaternion.identity), 0.3f);
        }

    }

    public void ReduceHeath(float decrementFactor) {
        health -= decrementFactor;
        // Zero counts as dead, as in NPCHealth.
        if(health <= 0)
        {
            // On death: hides the enemy bar, awards points by this object's tag and activates the
            // ragdoll.
            SingletonForScripts<References>.Instance._eventHandlerHUD.enemy_health_bar.SetActive(false);
            SingletonForScripts<References>.Instance._pointsmanager.updateScoreTagBased(transform.tag);
            ragdoll_object_reference.ActivateRagdoll();
        }
    }
}
