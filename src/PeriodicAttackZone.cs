/*
 * Damages the player periodically while they stay in this trigger: entering arms a countdown,
 * Update subtracts frame time and applies damage when it goes negative, then rearms it, and
 * exiting disarms it.
 */
using UnityEngine;

public class PeriodicAttackZone : MonoBehaviour
{
	public float damage = 2f;
	public float period = 0.5f;
	private float attackTime = 0;

	private void Update()
	{
		// A non-positive attackTime means disarmed, which is also the starting state.
		if (attackTime > 0)
		{
			attackTime = attackTime - Time.deltaTime;
			if (attackTime < 0)
			{
				GameController.Instance.playerData.ChangeHealth(-damage, true, true, "area");
				attackTime = period;
			}
		}
	}

	private void OnTriggerEnter(Collider coll)
	{
		if (coll.tag == "Player")
		{
			// With period 0.5, the first hit lands about 0.25 s after entry, then roughly every
			// 0.5 s.
			attackTime = period / 2;
		}
	}

	private void OnTriggerExit(Collider coll)
	{
		if (coll.tag == "Player")
		{
			attackTime = -1;
		}
	}
}
