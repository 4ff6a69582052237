/*
 * Drivable car. A Player-tagged collider entering the trigger while timer is 0 seats the player:
 * player audio, gravity and head bob are turned off, the exit button is shown by scaling it to 1,
 * and the player's yaw is matched to the car. While seated, Update pins the player to playerPlace.
 * FixedUpdate pushes and turns the car from input axes, but only when a 1-unit raycast below the
 * wheel hits ground. SetInCarFalse reverses the seating and blocks re-entry for 5 seconds.
 */
using UnityEngine;

using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.Characters.FirstPerson;
public class VehicleCar : MonoBehaviour
{
    public float timer;
    public bool inCar;
    public bool inAir;
    public float speed;
    public float speedRot;
    public Transform wheel;//чтоб знать в воздухе ли мы
    
    public Transform playerPlace;
    private Rigidbody rb;
    private Transform playerTransform;
    private GameObject btn;
    private float lerpSpeed;
    private float h;
    private float v;
    private Vector3 vdown = new Vector3(0, -1, 0);
    public void SetInCarFalse() {
        // Update counts this down to exactly 0, and only then can OnTriggerEnter seat the player
        // again.
        timer = 5;
        inCar = false;
        playerTransform.GetComponent<AudioSource>().enabled = true;
        playerTransform.GetComponent<Rigidbody>().useGravity = true;
        playerTransform.GetComponent<FirstPersonController>().m_UseHeadBob = true;
        btn.transform.localScale = new Vector3(0f,0f,0f);
        // Keeps only the yaw, so the player stands upright after leaving.
        playerTransform.rotation = Quaternion.Euler(0f, playerTransform.rotation.eulerAngles.y, 0f);

    }
    void Awake() {
        lerpSpeed = Vehicle.LERP_SPEED;
        // Both objects are looked up by name and must exist in the scene when Awake runs.
        btn = GameObject.Find("ButtonExitFromVehicle");
        playerTransform = GameObject.Find("FPSController").transform;
        rb = GetComponent<Rigidbody>();




    }
    void OnTriggerEnter(Collider col)
    {if (col.CompareTag("Player"))
        {
            // Works with exact equality because Update clamps the timer to 0 once it runs out.
            if (timer == 0)
            {
                inCar = true;
                playerTransform.GetComponent<AudioSource>().enabled = false;
                playerTransform.GetComponent<Rigidbody>().useGravity = false;
                playerTransform.GetComponent<FirstPersonController>().m_UseHeadBob = false;
                btn.transform.localScale = new Vector3(1f, 1f, 1f);
                playerTransform.rotation = Quaternion.Euler(playerTransform.rotation.eulerAngles.x,
                    transform.rotation.eulerAngles.y,
                    playerTransform.rotation.eulerAngles.z);

            }

        }
    }
    private void FixedUpdate()
    {
        h = CrossPlatformInputManager.GetAxis("Horizontal");
        v = CrossPlatformInputManager.GetAxis("Vertical");
        if (Physics.Raycast(wheel.position, -wheel.up, 1))
        {
            inAir = false;
        }
        else
        {
            inAir = true;
        }
        if (inCar && !inAir) {
            // Input within ±0.1 is ignored. Reverse is scaled to 70%, so v = -1 pushes with -0.7 ×
            // speed.
            if (Mathf.Abs(v) > 0.1){
                if (v<0) {
                    v *= 0.7f;
                }
             rb.AddForce(transform.forward * speed* v);
            
            }
            if (Mathf.Abs(h) > 0.1) {
                // Torque scales with v as well as h, so the car does not turn while standing, and
                // steering flips in reverse, e.g. h = 1 with v = -0.7 gives -0.7 × speedRot.
                rb.AddTorque (transform.up*speedRot*h*v);
            }


        }

    }
 void Update() {
        if (timer > 0) {
            timer -= Time.deltaTime;
        }
        else {
            timer = 0;
        }
        if (inCar) {
            // Lerp clamps its factor at 1, so once Time.time × lerpSpeed reaches 1 the seat
            // rotation is copied outright.
            playerTransform.rotation = Quaternion.Lerp(playerTransform.rotation, playerPlace.rotation, Time.time*lerpSpeed);
            playerTransform.position = playerPlace.position;

        }
    
    
    }
}
