/*
 * Scene-wide singleton that holds shared references and carries out the knock-back, ragdoll,
 * vehicle-wreck and grab reactions that other scripts request. Several reactions set the player's
 * isBusy flag and start a coroutine that clears it 1.2 seconds later, then applies the force,
 * sound, effect and score. Objects that have been handled are retagged "Untagged" at once. Ground
 * colliders are gathered in Awake, before other references are filled in Start.
 */
using UnityEngine;
using System.Collections;

public class References : SingletonForScripts<References>
{
    
    [ReadOnlyAttribute]
    public Transform player;
    [ReadOnlyAttribute]
    public Animator playerAnimator;
    [ReadOnlyAttribute]
    public NPCDetectionManager _npcDetectionManager;
    [ReadOnlyAttribute]
    public PlayerController _playerController;
    [ReadOnlyAttribute]
    public PlayerAttackController _playerAttackController;
    [ReadOnlyAttribute]
    public HealthController _playerHealthController;
    [ReadOnlyAttribute]
    public EventHandlerHUD _eventHandlerHUD;
    [ReadOnlyAttribute]
    public UnityStandardAssets.Utility.SmoothFollowNew smooth_follow;
    [ReadOnlyAttribute]
    public PointsManager _pointsmanager;
    [ReadOnlyAttribute]
    public TutorialManager _tutorialManager;
    [ReadOnlyAttribute]
    public bool isLevelEnded =false;
    [HideInInspector]
    public Collider[] all_ground_colliders;
    public LayerMask humanAILayerMask;
    public GameObject lightningEffect;
    public EasyMobileJoystick Joystick;
    public GameObject sparks;
    /// <summary>
    /// Filled in Awake together with all_ground_colliders; both hold the same objects in the same
    /// order.
    /// </summary>
    GameObject[] all_ground_tag_gameobjects;

    GameObject tempEnemy;
    /// <summary>
    /// Write index into all_ground_colliders; it starts at 0 and is only advanced by
    /// GetAllColliderOfTagGround.
    /// </summary>
    int counter = 0;

    void Awake()
    {
        // Runs in Awake so the collider array exists before any Start method reads it.
        GetAllColliderOfTagGround();
    }

    void Start()
    {
        smooth_follow = Camera.main.GetComponent<UnityStandardAssets.Utility.SmoothFollowNew>();
        _pointsmanager = GetComponent<PointsManager>();
        _tutorialManager = FindObjectOfType<TutorialManager>();
        _eventHandlerHUD = GameObject.FindWithTag("Hud").GetComponent<EventHandlerHUD>();
        // Asks the ads singleton to load an ad when the scene starts.
        SingeltonBase<AdsManager>.Instance.RequestForAd();
    }

    void GetAllColliderOfTagGround()
    {
        // The array is built from objects tagged "Road"; an object on that tag without a Collider
        // leaves a null slot.
        all_ground_tag_gameobjects = GameObject.FindGameObjectsWithTag("Road");
        all_ground_colliders = new Collider[all_ground_tag_gameobjects.Length];
        foreach(GameObject go in all_ground_tag_gameobjects)
        {
            all_ground_colliders[counter] = go.GetComponent<Collider>();
            counter++;
        }
    }

    //Collision interaction from prop
    public void ApplyCollisionEffectProps(Collider collide,string propName, int soundID, int force, Transform Objecttransform, string effectPath, bool addScore)
    {
        player.gameObject.GetComponent<PlayerController>().isBusy = true;
        // The coroutine receives every argument, so the force is applied 1.2 seconds after this
        // call.
        StartCoroutine(ForceDelay(collide,propName,soundID,force,Objecttransform,effectPath,addScore));
        // Retagged immediately rather than after the delay, so during the wait the object no
        // longer matches the tag it had.
        collide.gameObject.tag = "Untagged";
    }

    IEnumerator ForceDelay(Collider collide,string propName, int soundID, int force, Transform Objecttransform, string effectPath, bool addScore)
    {
        yield return new WaitForSeconds(1.2f);
        // The player is released before the effect, so the busy period is exactly the 1.2 second
        // wait.
        player.gameObject.GetComponent<PlayerController>().isBusy = false;
        // The effect is spawned at Objecttransform and destroyed 2 seconds later.
        Destroy(Instantiate(Resources.Load(effectPath),Objecttransform.position,Quaternion.identity),2);
        SingeltonBase<SoundManager>.Instance.playOtherSound(soundID);
        // A mass of 0.5 is applied only if a Rigidbody has to be added; an existing body keeps its
        // mass.
        AttachRigidbody(collide, 0.5f);
        // The impulse is Objecttransform.forward times force; for example, force 10 with forward
        // (0,0,1) pushes by (0,0,10).
        collide.gameObject.GetComponent<Rigidbody>().AddForce(Objecttransform.forward*force, ForceMode.Impulse);
        if(addScore)
        {
            _pointsmanager.updateScore(propName);
        }
    }

    /// <summary>
    /// Overload with an explicit push direction. It acts at once, with no delay and no busy flag,
    /// and retags only after the force has been applied.
    /// </summary>
    public void ApplyCollisionEffectProps(Collider collide, string propName, int soundID, int force, Transform Objecttransform, string effectPath,Vector3 direction, bool addScore)
    {
        Destroy(Instantiate(Resources.Load(effectPath), Objecttransform.position, Quaternion.identity), 2);
        SingeltonBase<SoundManager>.Instance.playOtherSound(soundID);
        AttachRigidbody(collide, 0.5f);
        collide.gameObject.GetComponent<Rigidbody>().AddForce(direction * force, ForceMode.Impulse);
        if (addScore)
        {
            _pointsmanager.updateScore(propName);
        }
        collide.gameObject.tag = "Untagged";
    }
    //Collision interaction from enemy
    public void ApplyCollisionEffectEnemy(Collider collide, Vector3 direction, bool addScore)
    {
        // The player stays busy until ForceDelayEnemy resumes 1.2 seconds later.
        player.gameObject.GetComponent<PlayerController>().isBusy = true;
        // Shooting, navigation and the behaviour tree are switched off now, so the NPC stops
        // acting during the wait before it is knocked down.
        if (collide.gameObject.GetComponent<BehaviorDesigner.Runtime.Tactical.Shootable>())
        {
            collide.gameObject.GetComponent<BehaviorDesigner.Runtime.Tactical.Shootable>().enabled = false;
        }
        if (collide.gameObject.GetComponent<UnityEngine.NavMeshAgent>())
        {
            collide.gameObject.GetComponent<UnityEngine.NavMeshAgent>().enabled = false;
        }
        if (collide.gameObject.GetComponent<BehaviorDesigner.Runtime.BehaviorTree>())
        {
            collide.gameObject.GetComponent<BehaviorDesigner.Runtime.BehaviorTree>().enabled = false;
        }
        StartCoroutine(ForceDelayEnemy(collide, direction, addScore));
        collide.gameObject.tag = "Untagged";
    }

    IEnumerator ForceDelayEnemy(Collider collide, Vector3 direction, bool addScore)
    {
        yield return new WaitForSeconds(1.2f);
        player.gameObject.GetComponent<PlayerController>().isBusy = false;
        if (addScore)
        {
            // Always scores under "human", whatever the object is.
            References.Instance._pointsmanager.updateScore("human");
        }

        // A case-sensitive check on the object name picks which death sound plays.
        if (collide.gameObject.name.Contains("Female"))
        {
            SingeltonBase<SoundManager>.Instance.DeathSounds("female");
        }
        else
        {
            SingeltonBase<SoundManager>.Instance.DeathSounds("male");
        }
        
        // A RagdollObjectRefrence component takes over the whole death; otherwise the object is
        // knocked down by physics and its Animator.
        if(collide.gameObject.GetComponent<RagdollObjectRefrence>())
        {
            collide.gameObject.GetComponent<RagdollObjectRefrence>().ActivateRagdoll(direction);
        }
        else
        {
            if (collide.gameObject.GetComponent<BehaviorDesigner.Runtime.Tactical.Shootable>())
            {
                collide.gameObject.GetComponent<BehaviorDesigner.Runtime.Tactical.Shootable>().enabled = false;
            }
            if (collide.gameObject.GetComponent<UnityEngine.NavMeshAgent>())
            {
                collide.gameObject.GetComponent<UnityEngine.NavMeshAgent>().enabled = false;
            }
            if (collide.gameObject.GetComponent<BehaviorDesigner.Runtime.BehaviorTree>())
            {
                collide.gameObject.GetComponent<BehaviorDesigner.Runtime.BehaviorTree>().enabled = false;
            }
            if (collide.gameObject.GetComponent<Rigidbody>())
            {
                collide.gameObject.GetComponent<Rigidbody>().isKinematic = false;
                // Push of direction × 2, plus a spin about the player's right axis × 3, both as
                // impulses.
                collide.gameObject.GetComponent<Rigidbody>().AddForce(direction * 2, ForceMode.Impulse);

                collide.gameObject.GetComponent<Rigidbody>().AddTorque(SingletonForScripts<References>.Instance.player.right * 3, ForceMode.Impulse);
            }
            if (collide.gameObject.GetComponentInChildren<ParticleSystem>())
            {
                // Only the first ParticleSystem found in the hierarchy is deactivated.
                collide.gameObject.GetComponentInChildren<ParticleSystem>().gameObject.SetActive(false);
            }

            // Needs an Animator on the object; the Die flag plays the death animation on top of
            // the physics push.
            collide.gameObject.GetComponent<Animator>().SetBool("Die",true);
        }
        
    }
    //Collision interaction from vehicle
    public void ApplyCollisionEffectVehicle(Collider collide, Vector3 direction,bool addScore)
    {
        // Sound ID 5 is played for every vehicle hit.
        SingeltonBase<SoundManager>.Instance.playOtherSound(5);
        if (!collide.gameObject.GetComponent<Rigidbody>())
        {
            collide.gameObject.AddComponent<Rigidbody>();
        }
        // Runs after the Rigidbody is ensured, so the resized collider is in place before the body
        // starts to move.
        ResetColliderValues(collide);
        collide.GetComponent<Rigidbody>().isKinematic = false;
        // Three impulses: up × 3 and direction × 5 as forces, plus torque about the car's right
        // axis × 5, which lift, push and flip it.
        collide.GetComponent<Rigidbody>().AddForce(collide.transform.up*3, ForceMode.Impulse);
        collide.GetComponent<Rigidbody>().AddTorque(collide.transform.right * 5, ForceMode.Impulse);
        collide.GetComponent<Rigidbody>().AddForce(direction * 5, ForceMode.Impulse);
        if(collide.GetComponent<TrafficAI>())
        {
            // TrafficAI and the NavMeshAgent are turned off so they stop steering the car while
            // physics moves it.
            collide.GetComponent<TrafficAI>().active = false;
        }
        if (collide.GetComponent<UnityEngine.NavMeshAgent>())
        {
            collide.GetComponent<UnityEngine.NavMeshAgent>().enabled = false;
        }
        if (addScore)
        {
            _pointsmanager.updateScore("car");
        }
        // The wreck goes through timed stages and is removed about 12 seconds later.
        StartCoroutine(DestroyCar(collide));
    }
    //Grab interaction from enemy
    public void ApplyGrabEffect(Collider collide, GameObject parent, bool addScore)
    {
        if (addScore)
        {
            References.Instance._pointsmanager.updateScore("human");
        }
        if (collide.gameObject.name.Contains("Female"))
        {
            SingeltonBase<SoundManager>.Instance.DeathSounds("female");
        }
        else
        {
            SingeltonBase<SoundManager>.Instance.DeathSounds("male");
        }
        if (collide.gameObject.GetComponent<BehaviorDesigner.Runtime.Tactical.Shootable>())
        {
            collide.gameObject.GetComponent<BehaviorDesigner.Runtime.Tactical.Shootable>().enabled = false;
        }
        if (collide.gameObject.GetComponent<UnityEngine.NavMeshAgent>())
        {
            collide.gameObject.GetComponent<UnityEngine.NavMeshAgent>().enabled = false;
        }
        if (collide.gameObject.GetComponent<BehaviorDesigner.Runtime.BehaviorTree>())
        {
            collide.gameObject.GetComponent<BehaviorDesigner.Runtime.BehaviorTree>().enabled = false;
        }
        // The NPC is attached to the grabbing parent at its origin, so it follows the grab from
        // then on.
        collide.gameObject.transform.SetParent(parent.transform);
        collide.gameObject.transform.localPosition = new Vector3(0f,0f,0f);
        collide.gameObject.GetComponent<Animator>().SetBool("Grab", true);
        // tempEnemy holds only the most recent grabbed object; each pending initMaleParts call
        // reads it when it runs.
        tempEnemy = collide.gameObject;
        // The effect fires at 2 seconds and the object is destroyed at 2.5 seconds, so it still
        // exists when the effect reads its position.
        Invoke("initMaleParts", 2f);
        Destroy(collide.gameObject,2.5f);
    }

    void initMaleParts()
    {
        Destroy(Instantiate(Resources.Load("Effects/MaleParts"), tempEnemy.transform.position, Quaternion.identity), 2f);
    }

    /// <summary>
    /// Adds a temporary BoxCollider to read the size and center Unity gives a new box. If the
    /// object's own collider is exactly a BoxCollider, those values are copied onto it; the
    /// temporary box is then removed.
    /// </summary>
    void ResetColliderValues(Collider collide)
    {
        BoxCollider boxcollider = collide.gameObject.AddComponent<BoxCollider>();
        Vector3 tempsize = boxcollider.size;
        Vector3 tempcenter = boxcollider.center;
        // An exact type match, so subclasses and other collider types are left unchanged.
        if(collide.GetType()==typeof(BoxCollider))
        {
            BoxCollider col = (BoxCollider)collide;
            col.center = tempcenter;
            col.size = tempsize;
        }
        Destroy(boxcollider);
    }

    /// <summary>
    /// Wrecks a car in three 4-second stages: it explodes and its parts get physics, then
    /// collisions are switched off, then the object is destroyed. Each stage first checks that the
    /// collider still exists, because the car may have been destroyed elsewhere in the meantime.
    /// </summary>
    IEnumerator DestroyCar(Collider col)
    {
        yield return new WaitForSeconds(4);
        if (!col)
        {
            yield break;
        }
        Instantiate(Resources.Load("Effects/Explosion"), col.transform.position, Quaternion.identity);
        for (int i = 0; i < col.gameObject.transform.childCount; i++)
        {
            // A BoxCollider is added only to children that were given a new Rigidbody; children
            // that already had a body are left as they are.
            if (!col.transform.GetChild(i).gameObject.GetComponent<Rigidbody>())
            {
                col.transform.GetChild(i).gameObject.AddComponent<Rigidbody>();
                if(!col.transform.GetChild(i).gameObject.GetComponent<BoxCollider>())
                {
                    col.transform.GetChild(i).gameObject.AddComponent<BoxCollider>();
                }
            }
        }
        yield return new WaitForSeconds(4);
        if(!col)
        {
            yield break;
        }
        // Turning off the car's collider and its children's box colliders lets the wreck fall
        // through the ground before it is destroyed.
        col.enabled = false;
        for(int i=0;i<col.gameObject.transform.childCount;i++)
        {
            if(col.transform.GetChild(i).gameObject.GetComponent<BoxCollider>())
            {
                col.transform.GetChild(i).gameObject.GetComponent<BoxCollider>().enabled = false;
            }
        }
        yield return new WaitForSeconds(4);
        if (col)
        {
            Destroy(col.gameObject);
        }
    }

    void AttachRigidbody(Collider collide)
    {
        if (!collide.gameObject.GetComponent<Rigidbody>())
        {
            collide.gameObject.AddComponent<Rigidbody>();
        }
    }

    /// <summary>
    /// Mass is applied only when a Rigidbody is created here.
    /// </summary>
    void AttachRigidbody(Collider collide,float mass)
    {
        if (!collide.gameObject.GetComponent<Rigidbody>())
        {
            collide.gameObject.AddComponent<Rigidbody>();
            Rigidbody temp = collide.gameObject.GetComponent<Rigidbody>();
            temp.mass = mass;
        }
    }
    /// <summary>
    /// Mass and drag are set only on a newly added Rigidbody.
    /// </summary>
    void AttachRigidbody(Collider collide, float mass, float drag)
    {
        if (!collide.gameObject.GetComponent<Rigidbody>())
        {
            collide.gameObject.AddComponent<Rigidbody>();
            Rigidbody temp = collide.gameObject.GetComponent<Rigidbody>();
            temp.mass = mass;
            temp.drag = drag;
        }
    }

    /// <summary>
    /// Same as the Collider overloads, reached through the hit's gameObject.
    /// </summary>
    void AttachRigidbody(ControllerColliderHit collide)
    {
        if (!collide.gameObject.GetComponent<Rigidbody>())
        {
            collide.gameObject.AddComponent<Rigidbody>();
        }
    }

    void AttachRigidbody(ControllerColliderHit collide, float mass)
    {
        if (!collide.gameObject.GetComponent<Rigidbody>())
        {
            collide.gameObject.AddComponent<Rigidbody>();
            Rigidbody temp = collide.gameObject.GetComponent<Rigidbody>();
            temp.mass = mass;
        }
    }

    void AttachRigidbody(ControllerColliderHit collide, float mass, float drag)
    {
        if (!collide.gameObject.GetComponent<Rigidbody>())
        {
            collide.gameObject.AddComponent<Rigidbody>();
            Rigidbody temp = collide.gameObject.GetComponent<Rigidbody>();
            temp.mass = mass;
            temp.drag = drag;
        }
    }
}
