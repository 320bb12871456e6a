/*
 * Pushes a projectile along the direction it faced when spawned. When it hits an object tagged
 * "Enemy", it kills that enemy through whichever death component the enemy carries, adds score and
 * removes both objects. Awake caches the rigidbody, finds the PointsManager on the object tagged
 * "Manager" and schedules SelfDestruct after five seconds.
 */
using UnityEngine;

public class Bullet_Player : MonoBehaviour
{
	public float speed;
	public float damageAmount = 5f;
	public float selfDestructTime = 5f;
	
	private PointsManager pointsManager;
	private GameObject manager;
	
	private Rigidbody m_Rigidbody;
	private Transform m_Transform;
	
	/// <summary>
	/// Direction the force is applied in. Awake sets it from the spawn rotation, and setAngle can
	/// replace it later.
	/// </summary>
	private Vector3 forwardPos;
	
	
	
	void Awake ()
	{
		m_Rigidbody = GetComponent< Rigidbody > ();
		m_Transform = transform;
		
		manager = GameObject.FindWithTag("Manager");
		pointsManager = manager.GetComponent<PointsManager>();
		
		setAngle(transform.forward);
		// Forces the lifetime back to 5 seconds, so any value set in the inspector is overwritten
		// before Invoke reads it.
		selfDestructTime = 5f;
		Invoke ("SelfDestruct", selfDestructTime);
	}
	
	public void setAngle(Vector3 point)
	{
		forwardPos = point;
	}
	
	void FixedUpdate ()
	{
		// Adds force on every physics step without limiting speed, so the bullet keeps
		// accelerating until it hits something or SelfDestruct runs.
		m_Rigidbody.AddForce (forwardPos * 100);
	}
	
	void OnCollisionEnter (Collision collision)
	{
		destroyObject(collision);
	}
	
	public void destroyObject(Collision collision)
	{
		if (collision.gameObject.CompareTag ("Enemy")) 
		{
			// Removing the tag first means a second bullet hitting the same enemy fails the tag
			// check, so the enemy is not killed or scored twice.
			collision.gameObject.tag = "Untagged";
			
			if(collision.gameObject.GetComponent<RagdollSetter>())
			{
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.ALIENDEATH2);
				if(collision.transform.Find("Floating_Alien_Effect"))
				{
					collision.transform.Find("Floating_Alien_Effect").gameObject.SetActive(false);
				}
				
				if(collision.transform.Find("Fire_Alien_Effect"))
				{
					collision.transform.Find("Fire_Alien_Effect").gameObject.SetActive(false);
				}
				
				collision.gameObject.GetComponent<RagdollSetter>().Kill();
			}
			else if(collision.gameObject.GetComponent<NPCAnimationController>())
			{
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.ALIENDEATH1);
				
				if(collision.gameObject.GetComponent<Rigidbody>())
					{
						collision.gameObject.GetComponent<Rigidbody>().isKinematic = false;
						collision.gameObject.GetComponent<Rigidbody>().AddForce(-transform.forward *30, ForceMode.Impulse);
					}
				if(collision.transform.Find("Floating_Alien_Effect"))
				{
					collision.transform.Find("Floating_Alien_Effect").gameObject.SetActive(false);
				}
				
				if(collision.transform.Find("Fire_Alien_Effect"))
				{
					collision.transform.Find("Fire_Alien_Effect").gameObject.SetActive (false);
				}
				collision.gameObject.GetComponent<NPCAnimationController>().disableAI();
				collision.gameObject.GetComponent<NPCAnimationController>().playDeathAnimation();
			}
			
			pointsManager.updateScore("human");
			
			// The enemy object stays for 6 seconds so its ragdoll or death animation can play. The
			// bullet is destroyed only on an enemy hit, so after hitting anything else it keeps
			// flying until SelfDestruct.
			Destroy (collision.gameObject, 6f);
			Destroy (gameObject);
		}
	}
	
	void SelfDestruct ()
	{
		Destroy (gameObject);
	}
}
