/*
 * Bobs a fish up and down on a sine wave and turns it around whenever its distance from the
 * starting point reaches the limit. The distance check runs every sixth frame, and isFar allows
 * only one turn per excursion.
 */
using UnityEngine;

public class BotSimpleFish : MonoBehaviour
{
	public float upPosition;
	public float coefPos;
	public float maxDistanceFromStartPoint = 40;
	public float speed = 1;
	private Vector3 startPoint;
	private Vector3 direction;
	private float distanceFromStartPoint;
	private bool isFar = false;
	const int STEPS_DELAY = 5;
	int stepCounter = 0; // счетчик на то чтобы выполнения функции была не каждый шаг а через определенное количество шагов
	public bool isInstance = false;
	void Start()
	{
		// The inspector values for speed and distance are overwritten here, with the limit set to
		// 8 units.
		startPoint = this.transform.position;
		direction = Vector3.forward;
		direction = Vector3.right;
		speed = 1;
		maxDistanceFromStartPoint = 8;
		upPosition = UnityEngine.Random.Range(0, 1.5f);
		coefPos = UnityEngine.Random.Range(1.1f, 2.2f);
		this.transform.Rotate(Vector3.up, UnityEngine.Random.Range(150 + 10, 200));
	}

	void Update()
	{
		stepCounter++;
		if (stepCounter > STEPS_DELAY)
		{
			stepCounter = 0;
			distanceFromStartPoint = (this.transform.position - startPoint).magnitude;
			if (!(distanceFromStartPoint < maxDistanceFromStartPoint))
			{
				// isFar stays true until the fish comes back inside, so it turns once per
				// excursion and not on every check.
				if (isFar == false)
				{
					this.transform.Rotate(Vector3.up, UnityEngine.Random.Range(150 + 10, 200));
					isFar = true;
				}
			}
			else
				isFar = false;
		}
		if (isInstance == true)
		{
			// Instanced fish oscillate around -2 instead of a random height. coefPos sets both
			// frequency and amplitude, so 1.5 gives a range from -3.5 to -0.5.
			this.transform.localPosition = new Vector3(transform.localPosition.x, -2 + (Mathf.Sin(Time.fixedTime * coefPos) * coefPos), transform.localPosition.z);
		}
		else
		{
			this.transform.localPosition = new Vector3(transform.localPosition.x, upPosition + (Mathf.Sin(Time.fixedTime * coefPos) * coefPos), transform.localPosition.z);
		}
	}
}
