/*
 * Runs one scene-wide particle effect that follows the current weapon. ChangeWeaponTo turns
 * emission on just for enchanted weapons. For those, it emits from the weapon model's mesh while
 * parented to that model.
 */
using UnityEngine;

public class MagicWeaponParticles : MonoBehaviour 
{
	static private MagicWeaponParticles _instance;
	private ParticleSystem ps;
	public static MagicWeaponParticles Instance
	{
		get{
			if (_instance == null) {
				_instance = FindObjectOfType<MagicWeaponParticles> ();
			}
			return _instance;
		}

	}

    public void ChangeWeaponTo(Weapon w) {

        if (!ps) {
			ps = GetComponent<ParticleSystem> ();
		}
		ParticleSystem.EmissionModule em = ps.emission;
		em.enabled = w.isEnchanted;
        if (w.isEnchanted)
        {

            MeshFilter filter = w.weaponModelObject.GetComponentInChildren<MeshFilter>();
            Mesh mesh;
            if (!filter) {
                // Falls back to a skinned mesh when the model has no MeshFilter child.
                mesh = w.weaponModelObject.GetComponentInChildren<SkinnedMeshRenderer>().sharedMesh;
            } else {
                mesh = filter.mesh;
            }

            ParticleSystem.ShapeModule sh = ps.shape;
            sh.mesh = mesh;
            // Pre-simulating 100 seconds makes the effect appear already running rather than
            // starting from empty.
            ps.Simulate(100);
            // Parenting with zeroed local transform makes the emitter share the model's position,
            // rotation and scale.
            this.transform.SetParent(w.weaponModelObject.transform);
            this.transform.localPosition = Vector3.zero;
            this.transform.localRotation = Quaternion.identity;
            this.transform.localScale = Vector3.one;

        }
        this.gameObject.SetActive(false);
        this.gameObject.SetActive(true);

    }
}
