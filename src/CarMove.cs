/*
 * Drives a car along a route of waypoints, which are the children of PointsParent taken in
 * hierarchy order. Update moves it toward TargetPosition at the car's own height until StopCar is
 * set. Entering a trigger tagged "Waypoint" advances index and retargets, and passing the last
 * point stops the car. When the player collides with it, a fire effect loaded in Start is spawned
 * and attached to the car, and the car is pushed upward and along the player's facing.
 */
using UnityEngine;

public class CarMove : MonoBehaviour {

	private GameObject[] Points;
    public GameObject PointsParent;
	private Vector3 TargetPosition;
	[HideInInspector]
	public bool StopCar;
	GameObject playerObject;
	Transform playerTransform;
	GameObject carObject;
	GameObject carEffect;
	Transform carTransform;
	public int index = 0;
	GameObject carEffectObject;



	void Awake () {
		GetPoints();
		// The target keeps the car's own y, so the car moves only in the horizontal plane.
		// PointsParent needs more than index children here, or the array access throws.
		TargetPosition = new Vector3(Points[index].transform.position.x, transform.position.y, Points[index].transform.position.z);
	}
	
	void GetPoints () {

        // Child order in the hierarchy is the route order, so reordering children changes the
        // path.
        Points = new GameObject[PointsParent.transform.childCount];

        for(int i = 0; i < PointsParent.transform.childCount; i++)
        {
            Points[i] = PointsParent.transform.GetChild(i).gameObject;
        }
	
	}
    void Start()
    {
		carEffect = Resources.Load ("Effects/Fire2") as GameObject;

    }

	void Update () {

		if(!StopCar){
			// MoveTowards never overshoots the target and covers 10 units per second; at a 0.02 s
			// frame that is a 0.2 unit step.
			transform.position = Vector3.MoveTowards(transform.position, TargetPosition, Time.deltaTime * 10);
		}
		
	}

	void AssignTarget () {
		index++;
		// With 3 points, index goes 1, 2, 3; at 3 StopCar is set and TargetPosition stays on point
		// 2, where the car halts.
		if(index >= Points.Length){
			StopCar = true;
		}
		if(index < Points.Length){
			TargetPosition = new Vector3(Points[index].transform.position.x, transform.position.y, Points[index].transform.position.z);
		}

	}
	void OnTriggerEnter(Collider col){

		if(col.gameObject.CompareTag("Waypoint")){
			AssignTarget();
		}

	}

    void OnCollisionEnter(Collision collide)
    {

        if(collide.gameObject.CompareTag("Player"))
        {
        
       
      
            carObject = this.gameObject;
            carTransform = carObject.transform;
            playerObject = collide.gameObject;
            playerTransform = playerObject.transform;
		// carEffect is assigned in Start, so this relies on Start having run before the first
		// collision.
		carEffectObject = Instantiate (carEffect);
		carEffectObject.transform.position = carObject.transform.position;
		carEffectObject.transform.parent = carObject.transform;

		// Uses the default force mode with 180 along the car's up axis plus 120 along the player's
		// forward axis.
		carObject.GetComponent<Rigidbody> ().AddForce (carTransform.up * 180f + playerTransform.forward * 120f);

        }    
    }

}
