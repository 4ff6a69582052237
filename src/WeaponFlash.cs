using UnityEngine;

/// <summary>
/// Muzzle flash that fades its light and tint alpha to zero over flashTime.
/// </summary>
[RequireComponent(typeof(MeshRenderer))]
public class WeaponFlash : MonoBehaviour
{
	public float flashTime = 0.1f;

    private Light lightObject;
    private float lightIntensity;
    private Material material;
    private Color materialColor;
    private float startTime;
    private bool isShow;


	/// <summary>
	/// Stores the starting light intensity the first time it is enabled and hides the flash each
	/// time it is enabled; a Light component is required.
	/// </summary>
	void OnEnable() 
	{
		lightObject = GetComponent<Light>();
		if (lightIntensity == 0) lightIntensity = lightObject.intensity;
		lightObject.intensity = 0;

		material = GetComponent<MeshRenderer>().material;
		materialColor = material.GetColor("_TintColor");
		materialColor.a = 0;
		material.SetColor("_TintColor", materialColor);
	}

	public void Show()
	{
		lightObject.intensity = lightIntensity;		

		materialColor.a = 1.0f;
		material.SetColor("_TintColor", materialColor);

		startTime = Time.time;
		isShow = true;
	}

	void Update () 
	{
		if(isShow){

			// t goes from 0 to 1 over flashTime. Example: 0.05 s into a 0.1 s flash gives half
			// brightness.
			float t = (Time.time - startTime) / flashTime;

			materialColor.a = 1.0f - t;
			lightObject.intensity = lightIntensity * (1.0f - t);

			material.SetColor("_TintColor", materialColor);
			if(t >= 1.0f)
			{
				isShow = false;
			}
		}	
	}
}
