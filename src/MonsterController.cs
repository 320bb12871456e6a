/*
 * Reads the tagged joystick every physics step and moves this object with it. The vertical stick
 * axis moves the Rigidbody along its own forward direction. The horizontal axis turns it about the
 * vertical axis. Awake must find an object tagged "Joystick" or the later reads fail.
 */
using UnityEngine;

public class MonsterController : MonoBehaviour
{
    public EasyMobileJoystick joystick;

    protected CharacterController controller;
    protected GameObject playerObject;
    protected Transform playerTransform;
    protected Rigidbody playerRigidbody;
    protected PlayerAnimation playerAnimation;
    protected PlayerHealth playerHealth;
    NPCDetector detector;

    float turnSpeed = 65.0f;
    float Gravity = 200.0f;
    float moveSpeed = 1.0f;
    float x;
    float y;

    GameObject manager;

    void Awake()
    {
        detector = FindObjectOfType<NPCDetector>();
        playerObject = gameObject;
        playerTransform = transform;
        playerRigidbody = GetComponent<Rigidbody>();
        playerAnimation = new PlayerAnimation(GetComponent<Animator>());
        playerHealth = new PlayerHealth(20);
        controller = GetComponent<CharacterController>();
        joystick = GameObject.FindWithTag("Joystick").GetComponent<EasyMobileJoystick>();
    }

    void FixedUpdate()
    {
        // Input is read first so that movement and rotation in the same step use the current stick
        // values.
        UserInput();
        PlayerMovement();
        PlayerRotation();
    }

    private void UserInput()
    {
        x = joystick.position.x;
        y = joystick.position.y;
    }

    private void PlayerMovement()
    {
        // moveSpeed is 1, so a stick y of 0.5 moves the body 0.5 units forward each physics step.
        playerRigidbody.MovePosition(transform.position + transform.forward * y * moveSpeed);
    }

    private void PlayerRotation()
    {
        transform.Rotate(0, x, 0);
    }
}
