// Stand-in for Unity Standard Assets' FirstPersonController, as the project's edited copy has it
// (with isMoving, isTired and m_SwimSpeed): it walks the player over the ground plane by the
// virtual joystick axes. No gravity, jumping, footsteps or head bob.
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

namespace UnityStandardAssets.Characters.FirstPerson
{
	[RequireComponent(typeof(CharacterController))]
	[RequireComponent(typeof(AudioSource))]
	public class FirstPersonController : MonoBehaviour
	{
		public bool m_IsWalking;
		[SerializeField] internal float m_WalkSpeed = 5f;
		public float m_RunSpeed = 10f;
		public float m_JumpSpeed = 10f;
		public float m_SwimSpeed = 4f;
		public bool m_UseHeadBob = true;
		public bool isMoving;
		public bool isTired;

		/// Moves along the player's own forward and right, flattened to the ground, at the walk
		/// speed when m_IsWalking is set, else the run speed, through the CharacterController; the
		/// height stays as it is.
		void Update()
		{
			float horizontal = CrossPlatformInputManager.GetAxis("Horizontal");
			float vertical = CrossPlatformInputManager.GetAxis("Vertical");
			isMoving = horizontal != 0f || vertical != 0f;
			if (!isMoving) return;
			Vector3 forward = Flat(transform.forward);
			Vector3 right = Flat(transform.right);
			float speed = m_IsWalking ? m_WalkSpeed : m_RunSpeed;
			GetComponent<CharacterController>().Move((forward * vertical + right * horizontal) * (speed * Time.deltaTime));
		}

		/// The camera is never bobbed here, so it always rests where speed 0 would put it.
		public void UpdateCameraPosition(float speed) { }

		static Vector3 Flat(Vector3 v) { return new Vector3(v.x, 0f, v.z).normalized; }
	}
}
