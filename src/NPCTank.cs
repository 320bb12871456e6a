/*
 * Drives an enemy tank that wakes up only while the player is within movementEyeRange. While awake
 * it steers toward the player with a NavMeshAgent each frame and spins its wheels while still away
 * from its destination. Inside the shorter firingEyeRange, and only in the GAMEPLAY state, it
 * fires from every muzzle on a three-second cycle and eases the turret toward the player. When the
 * tank bumps tagged street props, it gives them a rigidbody and an impulse, then untags them so
 * each prop reacts only once. navmeshAgent is cached in Start, which must run before Update calls
 * Movement.
 */
using UnityEngine;

public class NPCTank : MonoBehaviour {
	
	public GameObject bulletEffect;
	public Transform tankTurret;
	public Transform[] firingTransform;
	public Transform[] wheels;
	public float wheelsRotationSpeed = 10f;
	public float tankTurretRotationSpeed = 7f;
	public float movementEyeRange = 20f;
	public float firingEyeRange = 15f;
	
	private NavMeshAgent navmeshAgent;
	private Rigidbody rigidbody;
	/// <summary>
	/// Set to the player the first time the player comes in range and never cleared afterward.
	/// </summary>
	[HideInInspector]  public Transform target;
	private Vector3 difference;
	private Quaternion lookAt;
	/// <summary>
	/// Starts at 0, so the first Fire call goes negative and shoots immediately.
	/// </summary>
	private float firingTime;
	
	// Use this for initialization
	void Start () {
		 navmeshAgent = GetComponent<NavMeshAgent>();
	}
	
	// Update is called once per frame
	void Update () {
		MovingEye();
	}
	
	void MovingEye()
	{
		// Outside this range the tank does nothing, and the agent keeps whatever destination it
		// was last given.
		if(Vector3.Distance(transform.position, SingletonForScripts<References>.Instance.player.position) < movementEyeRange)
		{
			if(!target)
			{
				target = SingletonForScripts<References>.Instance.player;
			}
			Movement();
			FiringEye();
		}
	}
	
	void Movement()
	{
		if(!DestinationReached())
		{
			WheelsRotation();
		}
		
		// The destination is refreshed every frame, so the tank follows a moving player.
		// DestinationReached therefore compares against last frame's player position.
		navmeshAgent.SetDestination(target.position);
	}
	
	bool DestinationReached()
	{
		// Within 1 unit of the destination, the tank counts as arrived and its wheels stop
		// spinning.
		if(Vector3.Distance(navmeshAgent.destination, transform.position) < 1f)
		{
			return true;
		}
		return false;
	}
	
	void WheelsRotation()
	{
		if(wheels.Length < 1)
		{
			return;
		}
		for(int i = 0; i < wheels.Length; i++)
		{
			// Turns each wheel by wheelsRotationSpeed degrees about its local X axis on every
			// call, and there is one call per frame while moving.
			wheels[i].Rotate(wheelsRotationSpeed, 0, 0);
		}
	}
	
	void FiringEye()
	{
		if(Vector3.Distance(transform.position, SingletonForScripts<References>.Instance.player.position) < firingEyeRange)
		{
			if(SingeltonBase<GameManager>.Instance.GetCurrentGameState().Equals(GameManager.GameState.GAMEPLAY))
			{
				Fire();
				TurretRotation();
			}
			else
			{
				Debug.Log("Tanks stopped firing");
			}
		}
	}
	
	void TurretRotation()
	{
		difference = SingletonForScripts<References>.Instance.player.position - tankTurret.position;
		lookAt = Quaternion.LookRotation(difference);
		// Zeroing the x and z components keeps only the turn about the vertical axis, so the
		// turret swings level instead of tilting toward the player.
		lookAt.x = lookAt.z = 0; 
		// Moves a fraction of the remaining angle each frame. At 60 fps, 7/60 ≈ 0.117 of the gap
		// closes per frame, so the turret slows as it nears its aim.
		tankTurret.rotation = Quaternion.Slerp(tankTurret.rotation, lookAt, 
		                                       Time.deltaTime * tankTurretRotationSpeed);
	}
	
	void Fire()
	{
		firingTime -= Time.deltaTime;
		// After a volley the timer resets to 3. At 60 fps it drops below zero after about 180
		// frames, and the next volley fires one bullet per firingTransform.
		if(firingTime < 0f)
		{
			firingTime = 3f;
			for(int i = 0; i < firingTransform.Length; i++)
			{
				Instantiate(bulletEffect,
				            firingTransform[i].position,
				            firingTransform[i].rotation);
			}
		}
	}	
	
	void OnCollisionEnter(Collision collide)
	{
		// Each case untags the prop afterward, so later contacts fall through to the default case
		// and do nothing.
		switch(collide.gameObject.tag)
		{
		case "Bench":
			AttachRigidbody(collide);
			collide.gameObject.GetComponent<Rigidbody>().AddForce(transform.forward * 10f, ForceMode.Impulse); //Benches
			collide.gameObject.tag = "Untagged";
			break;
		case "Fences":
			AttachRigidbody(collide);	
			collide.gameObject.GetComponent<Rigidbody>().AddForce(transform.forward * 10f, ForceMode.Impulse); //Fences
			collide.gameObject.tag = "Untagged";
			break;
		case "Lights":
			// Spawns the sparks at the tank's position, not the pole's, and removes them after 2
			// seconds.
			Destroy (Instantiate(Resources.Load("Effects/Sparks"), transform.position, Quaternion.identity), 2f);
			AttachRigidbody(collide, 0.5f);
			collide.gameObject.GetComponent<Rigidbody>().AddForce(transform.forward * 10f, ForceMode.Impulse); //Light Poles
			collide.gameObject.tag = "Untagged";
			break;
		case "TrashCans":
			// No rigidbody is added here, so trash cans must already have one.
			collide.gameObject.GetComponent<Rigidbody>().AddForce(transform.forward * 4f, ForceMode.Impulse); //Trash Cans
			collide.gameObject.tag = "Untagged";
			break;
		case "MailBox":
			AttachRigidbody(collide);	 //MailBox
			collide.gameObject.tag = "Untagged";
			break;
		case "StreetPhone":
			collide.gameObject.tag = "Untagged";	//Phone
			break;
		case "Hydrant":
			Destroy(Instantiate(Resources.Load("Effects/HydrantWaterEffect"), transform.position, Quaternion.identity), 10f);  //hydrant
			collide.gameObject.tag = "Untagged";
			break;
		case "Tree":
			AttachRigidbody(collide, 0.5f);
			collide.gameObject.GetComponent<Rigidbody>().AddForce(transform.forward * 8f, ForceMode.Impulse); //Trees
			collide.gameObject.tag = "Untagged";
			break;
		default:
			break;
		}
	}
	/// <summary>
	/// Adds a default rigidbody only when none exists. An existing body is left exactly as it was.
	/// </summary>
	private void AttachRigidbody(Collision collide)
	{
		if(!collide.gameObject.GetComponent<Rigidbody>())
		{
			collide.gameObject.AddComponent<Rigidbody>();
		}
	}
	/// <summary>
	/// The mass is applied only to a newly added body. If a rigidbody already exists, its mass is
	/// untouched.
	/// </summary>
	private void AttachRigidbody(Collision collide, float mass)
	{
		if(!collide.gameObject.GetComponent<Rigidbody>())
		{
			collide.gameObject.AddComponent<Rigidbody>();
			Rigidbody rigidbody = collide.gameObject.GetComponent<Rigidbody>();
			rigidbody.mass = mass;
		}
	}
	/// <summary>
	/// Same as the two-argument form, but also sets drag on a newly added body.
	/// </summary>
	private void AttachRigidbody(Collision collide, float mass, float drag)
	{
		if(!collide.gameObject.GetComponent<Rigidbody>())
		{
			collide.gameObject.AddComponent<Rigidbody>();
			Rigidbody rigidbody = collide.gameObject.GetComponent<Rigidbody>();
			rigidbody.mass = mass;
			rigidbody.drag = drag;
		}
	}
}
