/*
 * Handles an arrow's flight and impact. The arrow waits under a holder object until Shoot aims it,
 * detaches it, destroys the holder and hands it to physics. A later collision with anything but
 * the player, after a short grace period, damages an Animal-tagged bot by a random amount. The
 * arrow then reparents to what it hit and freezes, and Update counts destroyTimer down to remove
 * it.
 */
using System.Linq;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

public class Arrow : MonoBehaviour {

	public int damage = 20;  
	public Collider coll;
	public Rigidbody rbody;
	public ConstantForce force;
	public GameObject parentObject;

	public bool hasHit;
	public float destroyTimer = 10;

	public Vector3 targetPosition;

	/// <summary>
	/// Seconds after Awake during which collisions are ignored, counted down every frame in Update.
	/// </summary>
	private float hitDelay;


	void Awake(){
		hitDelay = 0.3f;
		coll = GetComponent<Collider>();
		rbody = GetComponent<Rigidbody>();
		force = GetComponent<ConstantForce>();
		// Awake needs a parent here; that parent is the holder destroyed in Shoot.
		parentObject = transform.parent.gameObject;
	}

	void Update(){
		hitDelay -= Time.deltaTime;
	
		if (hasHit) {
			
			destroyTimer -= Time.deltaTime;
			if (destroyTimer <= 0) {

				Destroy (gameObject);
			}
		}
	}

	public void Shoot(){
		Transform cam = Camera.main.transform;
		RaycastHit[] hits = Physics.RaycastAll(cam.position, cam.forward, 500);
		// Aims at the nearest hit that is not the player; the RaycastAll order is not sorted by
		// distance.
		var target = hits.OrderBy(h => Vector3.Distance(cam.position, h.point)).FirstOrDefault(h => !h.collider.GetComponent<FirstPersonController>());
		if (target.collider != null)
		{
			// Turning the parent turns the arrow with it before detaching, so transform.forward
			// below points at the hit.
			transform.parent.LookAt(target.point);
			Debug.DrawLine(cam.position, target.point, Color.red, 2.0f);
		}
		transform.parent = null;
		transform.position += transform.forward * 0.1f;
		Destroy(parentObject);
		coll.enabled = true;
		force.enabled = true;
		rbody.isKinematic = false;
		rbody.interpolation = RigidbodyInterpolation.Interpolate;
	}

	public void OnCollisionEnter(Collision other){
		print (other.gameObject.name);
		if(hitDelay<0){
			if (!other.collider.GetComponent<FirstPersonController> ()) {
				if (other.gameObject.tag == "Animal") {
					// отнимаем энергию
					BotController bc = other.gameObject.GetComponent<BotController> ();
					if (bc != null) {
						// Damage is drawn between 80% and 100% of damage: with 20, between 16 and
						// 20.
						bc.GetHit (Random.Range (damage * 0.8f, damage));

						// делаем стрелу дочерней для тела у бота
						BotController bc2 = other.gameObject.GetComponent<BotController> ();
						if (bc2 != null && bc2.gameObject != null) {
							this.transform.parent = bc2.gameObject.transform;
						} else {
							this.transform.parent = other.transform;
						}
					}


				} else {
					this.transform.parent = other.transform;
				}




				// Disabling collider and force and making the body kinematic keep the arrow stuck
				// to its new parent; hasHit starts the removal countdown.
				this.hasHit = true;
				this.coll.enabled = false;
				this.force.enabled = false;
				this.rbody.velocity = Vector3.zero;
				this.rbody.isKinematic = true;
			}
		}
	}

}
