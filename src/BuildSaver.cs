/*
 * Keeps a list of placed items, each an item type with an optional scene object, and persists it
 * to PlayerPrefs under keys made of "bd", the list index and one letter per field. SaveAllBuilds
 * writes each entry's type, position, Euler rotation and PositiveCounter coeffReward, plus the
 * entry count as "currentNum". LoadAllBuilds reads those keys back, instantiates prefabs through
 * ItemsSetup and re-registers them via AddBuild. Cleared entries stay in the list typed as Fists,
 * so later indices do not shift. Update runs the load once, shortly after start.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuildSaver : MonoBehaviour {

	private static BuildSaver _instance;

	public static BuildSaver Instance
	{
		get 
		{
			if(_instance == null) 
			{
				// Looked up only while the cached value is null; FindObjectOfType returns null
				// when no BuildSaver exists in the scene.
				_instance = GameObject.FindObjectOfType<BuildSaver>();
			}
			
			return _instance;
		}
	}

	public List<Build>builds=new List<Build>();
	/// <summary>
	/// Goes up by one with each entry AddBuild appends; it is saved as the number of indices
	/// LoadAllBuilds reads.
	/// </summary>
	public int currentNum=0;
	int updateCount;
	GameObject g;
	public void AddBuild(ItemType it){
		Build b=new Build();
		currentNum++;
		b.name = it.ToString();
		b.it=it;
		builds.Add(b);
	}

	public void AddBuild(ItemType it, Transform tr){
		Build b=new Build();
		currentNum++;
		b.name = it.ToString();
		b.it=it;
		b.G_O=tr.gameObject;
		builds.Add(b);
	}
	/// <summary>
	/// Marks rather than removes matching entries, so saving writes only their type key and loading
	/// adds an entry with no object.
	/// </summary>
	public void ClearBuild(GameObject target2destroy){
		for(int i=0;i< builds.Count; i++){
			if(builds[i].G_O==target2destroy){
				builds[i].it= ItemType.Fists;
			}
		}
	}

	public void ClearAllBuilds(){
		for(int i=0; i< builds.Count; i++){
			PlayerPrefs.DeleteKey("bd"+i+"t");
			if(builds[i].it!=ItemType.Fists){
				PlayerPrefs.DeleteKey("bd"+i+"x");
				PlayerPrefs.DeleteKey("bd"+i+"y");
				PlayerPrefs.DeleteKey("bd"+i+"z");
				PlayerPrefs.DeleteKey("bd"+i+"a");
				PlayerPrefs.DeleteKey("bd"+i+"b");
				PlayerPrefs.DeleteKey("bd"+i+"c");
				PlayerPrefs.DeleteKey("bd"+i+"p");
			}
		}
	}


	public void SaveAllBuilds(){
		for(int i=0; i< builds.Count; i++){
			PlayerPrefs.SetString("bd"+i+"t",builds[i].it.ToString());
			if(builds[i].it!=ItemType.Fists){
				
				PlayerPrefs.SetFloat("bd"+i+"x",builds[i].G_O.transform.position.x);
				PlayerPrefs.SetFloat("bd"+i+"y",builds[i].G_O.transform.position.y);
				PlayerPrefs.SetFloat("bd"+i+"z",builds[i].G_O.transform.position.z);
				
				PlayerPrefs.SetFloat("bd"+i+"a",builds[i].G_O.transform.rotation.eulerAngles.x);
				PlayerPrefs.SetFloat("bd"+i+"b",builds[i].G_O.transform.rotation.eulerAngles.y);
				PlayerPrefs.SetFloat("bd"+i+"c",builds[i].G_O.transform.rotation.eulerAngles.z);
				PlayerPrefs.SetFloat("bd"+i+"p",builds[i].G_O.GetComponent<PositiveCounter>().coeffReward);
			}
		}
		StartCoroutine(GameController.Instance.offsave());
		PlayerPrefs.SetInt("currentNum",currentNum);
	}

	public void LoadAllBuilds(){
		builds=new List<Build>();
		
		currentNum = 0;
		
		// i holds the saved count, and AddBuild counts currentNum up again for each build loaded.
		for (int i=PlayerPrefs.GetInt("currentNum",0),j=0; j < i; j++) {
			// An index without a type key adds no entry, so later builds land at lower indices
			// after loading.
			if(PlayerPrefs.HasKey("bd"+j+"t")){
				if(PlayerPrefs.GetString("bd"+j+"t")!=ItemType.Fists.ToString())
				{
					GameObject g= Instantiate(ItemsSetup.Instance.GetPrefab(PlayerPrefs.GetString("bd"+j+"t")), new Vector3(
						PlayerPrefs.GetFloat("bd"+j+"x"),
						PlayerPrefs.GetFloat("bd"+j+"y"),
						PlayerPrefs.GetFloat("bd"+j+"z")), 
						            Quaternion.Euler(new Vector3(
						PlayerPrefs.GetFloat("bd"+j+"a"),
						PlayerPrefs.GetFloat("bd"+j+"b"),
						PlayerPrefs.GetFloat("bd"+j+"c"))));
					AddBuild(ItemsSetup.Instance.GetType(PlayerPrefs.GetString("bd"+j+"t")), g.transform);
					// Falls back to 1 when the coefficient key was never saved.
					g.GetComponent<PositiveCounter>().coeffReward=PlayerPrefs.GetFloat("bd"+j+"p",1);

					
				}
				else{
					AddBuild(ItemsSetup.Instance.GetType(PlayerPrefs.GetString("bd"+j+"t")));
				}
			}
		}
	}
	void Update () {
	
		// Counts frames so builds are recreated on the eleventh Update, a few frames after start;
		// setting updateCount to 20 stops any later load.
		if(updateCount<10){
			updateCount++;
		}
		else if(updateCount==10){
			updateCount=20;
			LoadAllBuilds();
		}
	}
}
