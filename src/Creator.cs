/*
 * Places a preview copy (ghost) of a buildable piece and commits it to the real object held in
 * obj. Each frame Update shows or hides the confirm and cancel buttons, canBuild recolours the
 * ghost, and UpdateObj snaps the ghost to a grid and onto the ground beneath it. UpdateObj2 starts
 * a session by copying mesh, scale, rotation and offsets from the chosen piece and adding a
 * trigger box; the trigger callbacks then switch canbuild and FloorBuild as the ghost touches
 * floor slots or water. The obj and objtype fields must be assigned by the caller, since
 * UpdateObj2 reads only its argument. CreateObj, CancelCreate and DeleteNonBuildOnject all end in
 * CloseCreator, which hides the ghost and returns to the Fists state.
 */
using UnityEngine;
using UnityEngine.UI;

public class Creator : MonoBehaviour
{
    [Header("References")]
    public AudioSource soundBuild;
    public GameObject btnCreator;
    public GameObject btnCreatorCancel;
    public GameObject horizontalSlider;
    public GameObject verticalSlider;
    public CreatorCollider creatorCollider;



    [Header("other")]
    public float fbGridSize;
    public ItemType objtype;
    public GameObject obj;
    public Transform target;
    public Material On;
    public Material Of;
    public Material Out;

    private float gridStep;
    private MeshFilter meshFilter;
    private MeshRenderer meshRenderer;
    private Slider hSlide;
    private Slider vSlide;
    public Vector3 offsetPosition;
    public Vector3 offsetRotation;
    public Vector3 offsetScale;
    public ItemType type;
    public bool canbuild;
    private Vector3 closerObj;
    public bool findparent;
    public buildMode buildMode;
    public bool FloorBuild;
    public bool buildNow;
	public LayerMask lms;

    private GameController gc;

    int tmpk;


    /// <summary>
    /// A zero scale hides the ghost until a session starts; UpdateObj2 gives it the piece's scale.
    /// </summary>
    private void Awake()
    {
        gc = GameController.Instance;

        transform.localScale = Vector3.zero;
        btnCreator.SetActive(false);
        horizontalSlider.SetActive(false);
        verticalSlider.SetActive(false);

        gridStep = fbGridSize * 2;

        meshFilter = GetComponent<MeshFilter>();
        meshRenderer = GetComponent<MeshRenderer>();
        hSlide = horizontalSlider.GetComponent<Slider>();
        vSlide = verticalSlider.GetComponent<Slider>();

		// Fists means no session is active, and Update keeps both buttons hidden while it holds.
		objtype = ItemType.Fists;
    }

	private bool IsBoat (ItemType type) {
		return type == ItemType.Boat;
	}
    /// <summary>
    /// Yaw is the slider value times 12 degrees plus offsetRotation.y, so a slider value of 5 gives
    /// 60 degrees plus the offset. Each axis is rounded to the nearest multiple of gridStep: with
    /// fbGridSize 0.5 the step is 1, and a target x of 2.6 snaps to 3.
    /// </summary>
    void UpdateObj(ItemType it, Transform tr, int gridMultiplier = 2)
    {
        gridStep = fbGridSize * gridMultiplier;
        tr.eulerAngles = new Vector3(offsetRotation.x, hSlide.value * 12 + offsetRotation.y, offsetRotation.z);
        tr.position = new Vector3(Mathf.Round(target.position.x / gridStep) * gridStep, Mathf.Round(target.position.y / gridStep) * gridStep, Mathf.Round(target.position.z / gridStep) * gridStep);

		if (IsBoat(objtype)) { 
			// A boat at or below height 0 is pinned at -0.1 and returns early, so buildNow keeps
			// its previous value and the collider sizes are not refreshed.
			if (tr.position.y <= 0) {
				tr.position = new Vector3 (tr.position.x, -0.1f, tr.position.z);
				return;
			}
		}

        if (buildMode != buildMode.OnlyFloorCraft)
        {
            RaycastHit hit;
            // The ray starts 10 units above the snapped point so that it hits the surface under
            // the ghost even when that point is slightly below ground.
            if (Physics.Raycast(tr.position + Vector3.up * 10f, Vector3.down, out hit))
            {
				// Layer 4 is Unity's built-in Water layer: non-boat pieces over water are marked
				// not buildable and shown with the Of material.
				if (hit.collider.gameObject.layer == 4 && !IsBoat(objtype))
                {
                    buildNow = false;
                    meshRenderer.material = Of;
                    return;
                }


                tr.localPosition = new Vector3(tr.localPosition.x, hit.point.y, tr.localPosition.z);
            }
            // The offset is added after snapping, so the piece sits off-grid by exactly
            // offsetPosition. OnlyFloorCraft skips both the raycast and the offset.
            tr.position += offsetPosition;
        }

        buildNow = true;

        // The overlap collider is resized every frame from the ghost's current render bounds and
        // rotation.
        creatorCollider.UpdateSizes(meshRenderer.bounds, transform.rotation);
    }

    public void FindAllFloor()
    {
        // Accessing meshFilter.mesh gives an instanced copy whose name gets " Instance" appended,
        // so slot mesh names are compared with that suffix added. A slot is shown and made
        // hittable only if one of its meshes matches; otherwise it is hidden. Entries before a
        // match disable it briefly, but the match re-enables it before the loop breaks.
        CreatorMeshPlace[] cmp = FindObjectsOfType<CreatorMeshPlace>();
        for (int i = 0; i < cmp.Length; i++)
        {
            for (int k = 0; k < cmp[i].meshes.Length; k++)
            {
                if (cmp[i].meshes[k].name + " Instance" == meshFilter.mesh.name)
                {
                    cmp[i].GetComponent<MeshRenderer>().enabled = true;
                    cmp[i].GetComponent<BoxCollider>().enabled = true;
                    break; // перебор останавливается, когда нашлась соответствующая доска строительства
                }
                else
                {
                    cmp[i].GetComponent<BoxCollider>().enabled = false;
                    cmp[i].GetComponent<MeshRenderer>().enabled = false;
                }
            }
        } 
    }

    /// <summary>
    /// On means free to place, Out means placeable but outside a good zone or inside a bad one
    /// (CreateObj applies a penalty in that same case), and Of means blocked by an overlap or by
    /// canbuild.
    /// </summary>
    public void canBuild()
    {
        if (buildNow)
        {
            if (canbuild)
            {
                if (creatorCollider.list.Count == 0)
                {
                    meshRenderer.material = On;

                    if (!creatorCollider.inGood || creatorCollider.inBad)
                    {
                        meshRenderer.material = Out;
                    }
                    btnCreator.SetActive(true);
                    btnCreatorCancel.SetActive(true);
                }
                else
                {
                    meshRenderer.material = Of;
                    btnCreator.SetActive(false);
                }
            }
            else
            {
                meshRenderer.material = Of;
            }
        }
        else
        {
            btnCreator.SetActive(false);
        }
    }

    /// <summary>
    /// Each call adds a trigger BoxCollider, and CloseCreator destroys it, so calls must be paired
    /// with CloseCreator. The piece must carry ReferenceOnMeshFilter and PositiveCounter, because
    /// both are read without null checks.
    /// </summary>
    public void UpdateObj2(GameObject obj, buildMode bMode)
    {
        GetComponent<MeshRenderer>().enabled = true;
        buildMode = bMode;
        this.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        this.gameObject.GetComponent<BoxCollider>().size = new Vector3(1.1f, 1.1f, 1.1f);
        meshFilter.mesh = obj.GetComponent<ReferenceOnMeshFilter>().Mesh.sharedMesh;
        transform.localScale = obj.transform.localScale;
        transform.rotation = obj.transform.rotation;
        offsetPosition = obj.GetComponent<ReferenceOnMeshFilter>().offsetPosition;
        offsetRotation = obj.GetComponent<ReferenceOnMeshFilter>().offsetRotation;
        offsetScale = obj.GetComponent<ReferenceOnMeshFilter>().offsetScale;
        FindAllFloor();


        if (obj.GetComponentInChildren<SetOff>())
        {
            // The piece's SetOff object stays hidden during placement; CreateObj shows it again.
            obj.GetComponentInChildren<SetOff>().setObject.SetActive(false);
        }

        if (obj.GetComponent<PositiveCounter>().isBuilt)
        {
            obj.GetComponent<PositiveCounter>().isBuilt = false;
        }

        // Floor-only pieces start blocked until OnTriggerEnter finds a slot, and boats start
        // blocked until they touch water. This reads the objtype field, so objtype must be set
        // before the call.
        if (buildMode == buildMode.OnlyFloorCraft)
        {
            canbuild = false;
        }
        else
        {
            canbuild = true;
			if (IsBoat(objtype)) {
				canbuild = false;
			}
        }

    }

    private void Update()
    {
        if (objtype == ItemType.Fists || objtype == ItemType.Fists)
        {
            FloorBuild = false;
            btnCreator.SetActive(false);
            btnCreatorCancel.SetActive(false);
        }
        else if (creatorCollider.list.Count == 0)
        {
            // Buttons appear only when nothing overlaps the ghost. canBuild runs afterwards, so
            // its decision overrides this one.
            btnCreator.SetActive(true);
            btnCreatorCancel.SetActive(true);
        }
        else
        {
            btnCreator.SetActive(false);
            btnCreatorCancel.SetActive(false);
        }

		// A floor-only piece cannot be confirmed until it has snapped into a slot.
		if (buildMode == buildMode.OnlyFloorCraft && !FloorBuild) {
			btnCreator.SetActive (false);
		}

        canBuild();
        if (obj)
        {
            UpdateObj(objtype, transform);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (buildMode != buildMode.None)
        {
            // Touching a slot moves the real piece onto the slot's pose and hides the ghost, so
            // the player sees the piece already in place.
            if (other.gameObject.GetComponent<CreatorMeshPlace>())
            {
                canbuild = true;
                FloorBuild = true;

                obj.transform.position = other.gameObject.transform.position;
                obj.transform.rotation = other.gameObject.transform.rotation;
                btnCreator.SetActive(true);//определяет кнопку построения
                GetComponent<MeshRenderer>().enabled = false;
            }
        }

		if (IsBoat(objtype)) {
			// For boats, water allows placement and any other layer blocks it, except the Player
			// layer, which leaves canbuild unchanged.
			if (other.gameObject.layer == LayerMask.NameToLayer("Water"))
				canbuild = true;
			else if (other.gameObject.layer != LayerMask.NameToLayer("Player")) {
				canbuild = false;
			}
		}
    }

    private void OnTriggerExit(Collider other)
    {
		if (IsBoat (objtype)) {
			Debug.Log ("- " + other.name);
			// A boat leaving water is blocked, and the method returns before the slot handling
			// below runs.
			if (other.gameObject.layer == LayerMask.NameToLayer ("Water")) {
				canbuild = false;
				return;
			}
		}

        if (buildMode != buildMode.None)
        {
            if (other.gameObject.GetComponent<CreatorMeshPlace>())
            {
                // Leaving a slot sends the real piece back to the world origin and shows the ghost
                // again.
                obj.transform.position = new Vector3(0, 0, 0);
                canbuild = false;
                FloorBuild = false;
                GetComponent<MeshRenderer>().enabled = true;
                
            }

            // In Normal mode any exit, including leaving a slot, sets canbuild back to true.
            if (buildMode == buildMode.Normal)
            {
                canbuild = true;
            }
        }
    }

    public void CreateObj()
    {
		if (!canbuild)
			return;
        // Проверка для дерева
		GameObject[] tree = GameObject.FindGameObjectsWithTag ("Tree");
		for (int i = 0; i < tree.Length; i++) {
			if (tree [i].layer == 8) {
				if (tree [i] == obj) {
					continue;
				}
				if (Vector3.Distance (transform.position - offsetPosition, tree [i].transform.position) < 0.1f) {
					return;
				}
			}
			
		}

        soundBuild.Play();

        if (obj.GetComponent<PositiveCounter>())
        {
            obj.GetComponent<PositiveCounter>().isBuilt = true;
            obj.GetComponent<PositiveCounter>().AddNum(1);

            if (!creatorCollider.inGood || creatorCollider.inBad)
            {
                obj.GetComponent<PositiveCounter>().SetPenalty();
            }

            obj.GetComponent<PositiveCounter>().BuildMe();
        }

        buildNow = false;

        if (obj.GetComponentInChildren<SetOff>())
        {
            obj.GetComponentInChildren<SetOff>().setObject.SetActive(true);
        }

        // For free placement the piece takes the ghost's pose; floor pieces were already moved by
        // OnTriggerEnter. The scale is assigned twice, and the final value is offsetScale.
        if (buildMode != buildMode.OnlyFloorCraft && !FloorBuild)
        {
            obj.transform.rotation = transform.rotation;
            obj.transform.position = transform.position;
            obj.transform.localScale = transform.localScale;
            obj.transform.localScale = offsetScale;
        }

        GameController.Instance.ConsumeItem(objtype);
        // The item is consumed and the build recorded with the final transform before CloseCreator
        // clears objtype.
        GameController.Instance.buildsaver.AddBuild(objtype, obj.transform);
        if (obj.GetComponent<ReferenceOnMeshFilter>().activateOnBuild)
        {
            obj.GetComponent<ReferenceOnMeshFilter>().activateOnBuild.SetActive(true);
        }
        if (obj.GetComponent<ReferenceOnMeshFilter>().activateOnBuild2)
        {
            obj.GetComponent<ReferenceOnMeshFilter>().activateOnBuild2.SetActive(true);
        }
		MonoSingleton<AnalyticsPack.Analytics>.Instance.events.SurvivalBuild ((int)objtype);
		CloseCreator();
    }

    public void CancelCreate()
	{
		Destroy(obj);
		CloseCreator();
	}

	/// <summary>
	/// Resets the session so the next UpdateObj2 starts clean. Destroy removes the trigger box at
	/// the end of the frame, not immediately.
	/// </summary>
	private void CloseCreator()
	{
		transform.localScale = Vector3.zero;
		buildMode = buildMode.None;
		buildNow = false;
		btnCreator.SetActive(false);
		btnCreatorCancel.SetActive(false);
		horizontalSlider.SetActive(false);
		verticalSlider.SetActive(false);
		offsetPosition = Vector3.zero;
		offsetRotation = Vector3.zero;
		offsetScale = Vector3.zero;
		objtype = ItemType.Fists;
		meshFilter.mesh = null;
		FindAllFloor();


		canbuild = false;
        Destroy(gameObject.GetComponent<BoxCollider>());
    }

    /// <summary>
    /// In free mode the piece is kept and only the session closes. In floor mode the piece is
    /// destroyed only while the confirm button is visible.
    /// </summary>
    public void DeleteNonBuildOnject()
    {
        if (buildMode != buildMode.OnlyFloorCraft && !FloorBuild)
        {
            objtype = ItemType.Fists;
        }
        else
        {
            if (btnCreator.activeInHierarchy)
            {
                Destroy(obj);
            }
            objtype = ItemType.Fists;
        }
        CloseCreator();
    }
}
