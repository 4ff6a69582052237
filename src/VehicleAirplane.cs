/*
 * Flies a plane the player boards by walking into its trigger. FixedUpdate checks for ground under
 * the wheel and applies either flight or ground handling from the cross-platform axes. Update
 * keeps the player fixed to the seat while aboard. SetInCarFalse gives the player back their
 * components and starts a five-second timer that blocks boarding until it runs out. The player and
 * exit button are found by object name in Awake.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.Characters.FirstPerson;

public class VehicleAirplane : MonoBehaviour
{
    /// <summary>
    /// Seconds left before boarding is allowed again, held at exactly 0 when idle.
    /// </summary>
    public float timer;
    public bool inAirplane;
    public bool inAir;
    public float speed, speedRot;
    public Transform wheel;
    public Transform playerPlace;

    private Rigidbody rb;
    private Transform playerTransform;
    private GameObject btn;
    private float lerpSpeed;
    private Vector3 vdown = new Vector3(0, -1, 0);

    private float h;
    private float v;
    private float throttle;
    private float acct;
    private float thrust;
    private float qe;


    /// <summary>
    /// Turns the player's audio, gravity, head bob and controller back on. It hides the exit button
    /// by scaling it to zero and levels the player to yaw only.
    /// </summary>
    public void SetInCarFalse()
    {
        timer = 5;
        inAirplane = false;
        playerTransform.GetComponent<AudioSource>().enabled = true;
        playerTransform.GetComponent<Rigidbody>().useGravity = true;
        playerTransform.GetComponent<FirstPersonController>().m_UseHeadBob = true;
        playerTransform.GetComponent<CharacterController>().enabled = true;
        btn.transform.localScale = new Vector3(0, 0, 0);
        playerTransform.rotation = Quaternion.Euler(0, playerTransform.rotation.eulerAngles.y, 0);
    }

    private void Awake()
    {
        lerpSpeed = Vehicle.LERP_SPEED;
        btn = GameObject.Find("ButtonExitFromVehicle");
        playerTransform = GameObject.Find("FPSController").transform;
        rb = GetComponent<Rigidbody>();
    }

    private void OnTriggerEnter(Collider col)
    {
        // The test for exactly 0 works because Update sets the timer to 0 once it runs out.
        if (col.CompareTag("Player") && timer == 0)
        {
            inAirplane = true;
            playerTransform.GetComponent<CharacterController>().enabled = false;
            playerTransform.GetComponent<AudioSource>().enabled = false;
            playerTransform.GetComponent<Rigidbody>().useGravity = false;
            playerTransform.GetComponent<FirstPersonController>().m_UseHeadBob = false;
            btn.transform.localScale = new Vector3(1, 1, 1);
            playerTransform.rotation = Quaternion.Euler(playerTransform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, playerTransform.rotation.eulerAngles.z);
        }
    }

    private void FixedUpdate()
    {
        h = CrossPlatformInputManager.GetAxis("Horizontal");
        v = CrossPlatformInputManager.GetAxis("Vertical");
        throttle = 0;
        qe = 0;
        
        // A ray of length 1 straight down from the wheel decides ground or air on each physics
        // step.
        if (Physics.Raycast(wheel.position, -wheel.up, 1))
        {
            inAir = false;
        }
        else
        {
            inAir = true;
        }

        if (inAirplane)
        {
            //AIR
            if (inAir)
            {
                // Drag is higher in the air than on the ground.
                rb.drag = 3f;

                // Pitch follows the vertical axis, for example with speedRot 14 and full input it
                // turns 10.5 degrees per second. Input under 0.1 is a dead zone.
                if (Mathf.Abs(v) > 0.1f)
                   transform.Rotate(speedRot * v * 0.75f * Time.fixedDeltaTime, 0, 0);
                
                // Roll follows the horizontal axis at twice speedRot, opposite in sign to the
                // input.
                if(Mathf.Abs(h) > 0.1f)
                    transform.Rotate(0, 0, speedRot * h * -2 * Time.fixedDeltaTime);

                if (Mathf.Abs(qe) > 0.1f)
                    transform.Rotate(0, speedRot * qe * 0.8f * Time.fixedDeltaTime, 0);

                if (Mathf.Abs(throttle) > 0.1f)
                {
                    thrust += Time.fixedDeltaTime;

                    // thrust is kept within 0..5. At 5 the thrust term equals speed, added to the
                    // constant 0.5 x speed cruise force, for 1.5 x speed in total.
                    if (thrust > 5f) { thrust = 5; }
                    rb.AddForce(transform.up * thrust / 4.5f);
                    transform.Rotate(speedRot * -0.011f * Time.fixedDeltaTime, 0, 0);
                }
                else
                {
                    // Thrust falls by a quarter unit per second, so from 5 it takes 20 seconds to
                    // reach 0.
                    thrust -= Time.fixedDeltaTime * 0.25f;
                    if (thrust < 0f) { thrust = 0f; }
                }

                // This constant forward push keeps the plane moving even with no thrust.
                rb.AddForce(transform.forward * speed * 0.5f);

                rb.AddForce(transform.forward * speed * thrust / 5f);
                

            }
            //GROUND
            else
            {
                rb.drag = 2.5f;

                // On the ground pitch is applied as torque, so physics works it out against the
                // wheels and body.
                if (Mathf.Abs(v) > 0.1f)
                    rb.AddTorque(transform.right * speedRot * v * 0.002f);

                if (Mathf.Abs(h) > 0.1f)
                {
                    // Steering is scaled by the squared speed, so a stopped plane cannot turn. For
                    // example, at 5 m/s with speedRot 14 and full input it yaws 14 degrees per
                    // second.
                    transform.Rotate(0, speedRot * h * 0.04f * rb.velocity.sqrMagnitude * Time.fixedDeltaTime, 0);
                }

                if (Mathf.Abs(throttle) > 0.1f)
                {
                    thrust += Time.fixedDeltaTime;

                    if (thrust > 5f) { thrust = 5; }
                    rb.AddForce(transform.up * rb.velocity.sqrMagnitude * 0.15f * throttle);
                    
                    rb.AddTorque(transform.right * speedRot * -0.07f);

                }
                else
                {
                    thrust -= Time.fixedDeltaTime * 0.25f;
                    if (thrust < 0f) { thrust = 0f; }
                }

                // On the ground only the thrust term pushes forward, with no constant cruise
                // force.
                rb.AddForce(transform.forward * speed * thrust / 5f);

                
            }
        }
    }

    void Update()
    {
        if (timer > 0)
            timer -= Time.deltaTime;
        else
            timer = 0;

        if (inAirplane)
        {
            // The blend factor is play time times LERP_SPEED, so it grows through the session, and
            // from 400 seconds on the seat rotation is copied outright.
            playerTransform.rotation = Quaternion.Lerp(playerTransform.rotation, playerPlace.rotation, Time.time * lerpSpeed);
            // Position is copied each frame, so the player moves with the plane.
            playerTransform.position = playerPlace.position;
        }
    }
}
