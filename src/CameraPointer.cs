/*
 * Each frame lays this transform flat (90° about X) and turns it by the pointer's yaw minus the
 * main camera's yaw. For example, a pointer at 120° seen from a camera at 30° gives 90°, so the
 * indicator shows direction relative to the view.
 */
using UnityEngine;

public class CameraPointer : MonoBehaviour
{
  public Transform pointer;
  public Transform playerCamera;
  public Transform cameraPointer;

  private Pointer point;

  void OnEnable()
  {
    cameraPointer.gameObject.SetActive(true);
  }

  void OnDisable()
  {
    cameraPointer.gameObject.SetActive(false);
  }

  void Start()
  {
    point = pointer.GetComponent<Pointer>();
    playerCamera = Camera.main.transform;
  }

  void Update()
  {
    Vector3 eulers = pointer.transform.rotation.eulerAngles;
    eulers.y = eulers.y - playerCamera.rotation.eulerAngles.y;
    eulers.x = 90f;
    transform.rotation = Quaternion.Euler(eulers);
  }
}
