/*
 * Base behaviour for vehicles the player sits in. Enter turns off the player's own physics and
 * controller, turns the player to the vehicle's heading and places them in the seat. Exit reverses
 * this at the exit point. While inside, Update reads movement input into a field that subclasses
 * turn into forces, and keeps the player on the seat. Start takes the player from GameController,
 * so Enter and Exit need Start to have run.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.Characters.FirstPerson;

public class Vehicle : MonoBehaviour
{
    /// <summary>
    /// Shared blend rate, also read by VehicleAirplane.
    /// </summary>
    public const float LERP_SPEED = 0.0025f;

    [Header("References")]
    public GameObject enterButton;
    public GameObject exitButton;
    public Transform inVehiclePosition;
    [Tooltip("position on exit")]
    public Transform outVehiclePosition;
    [Header("Stats")]
    public bool inVehicle;

    protected Rigidbody rbVehicle;
    protected Transform player;
    protected Vector2 movement;

    public float speed = 8;
    public float speedRot = 14;

    public virtual void Enter()
    {
        enterButton.SetActive(false);
        exitButton.SetActive(true);
        GameController.Instance.ShowJumpButton(false);
        GameController.Instance.playerController.fps.UpdateCameraPosition(0);

        inVehicle = true;
        player.GetComponent<Rigidbody>().useGravity = false;
        player.GetComponent<CharacterController>().enabled = false;
        player.GetComponent<FirstPersonController>().enabled = false;
        // Only the yaw is taken from the vehicle, and the player's pitch and roll stay.
        player.rotation = Quaternion.Euler(player.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, player.rotation.eulerAngles.z);
        player.position = inVehiclePosition.position;
    }

    public virtual void Exit()
    {
        enterButton.SetActive(true);
        exitButton.SetActive(false);
        GameController.Instance.ShowJumpButton(true);
        GameController.Instance.playerController.fps.UpdateCameraPosition(0);

        inVehicle = false;
        // The player is moved out before the character controller is turned back on.
        player.position = outVehiclePosition.position;
        player.GetComponent<Rigidbody>().useGravity = true;
        player.GetComponent<CharacterController>().enabled = true;
        player.GetComponent<FirstPersonController>().enabled = true;

    }

    public virtual void SetPlayerTransform()
    {
        player.position = inVehiclePosition.position;
    }

    void Start()
    {
        player = GameController.Instance.playerTransform;
        rbVehicle = GetComponent<Rigidbody>();
    }

    void Update()
    {
        if (inVehicle)
        {
            // Keyboard and on-screen input are added together, so each axis can reach 2 when both
            // are used.
            float y = Input.GetAxis("Vertical") + CrossPlatformInputManager.GetAxis("Vertical");
            float x = Input.GetAxis("Horizontal") + CrossPlatformInputManager.GetAxis("Horizontal");
            movement = new Vector2(x, y);

            // Virtual so a subclass can seat the player differently each frame.
            SetPlayerTransform();
        }
    }
}
