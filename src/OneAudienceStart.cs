/*
 * Fetches a key in Awake and subscribes to the "StartAgeDependentPlugins" broker event only if the
 * key is non-empty; the handler then calls init with it. The static OptOut and SetEmailAddress
 * pass calls on to a shared OneAudienceUnity and discard any exception.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

public class OneAudienceStart : MonoBehaviour {
	
	static OneAudienceUnity oa_Instance = null;
	private string appKey = string.Empty;
	
	/// <summary>
	/// Cached lazily: first any existing OneAudienceUnity in the scene, otherwise a new GameObject
	/// carrying one.
	/// </summary>
	private static OneAudienceUnity Instance {
		get {
			if (oa_Instance == null) {
				oa_Instance = GameObject.FindObjectOfType(typeof(OneAudienceUnity)) as OneAudienceUnity;
				if (oa_Instance == null) {
					GameObject go = new GameObject ("OneAudience");
					oa_Instance = go.AddComponent (typeof(OneAudienceUnity)) as OneAudienceUnity;
				}
			}
			return oa_Instance;
		}
	}
	
	void Awake (){
		appKey = SecureKeys.KeyProvider.GetKey("qJFag607m2705RUhfRRe8366IeEomdk");
		if ((appKey == null) || (appKey.Length == 0)) {
			return;
		}
		// Removing before adding keeps StartPlugin subscribed at most once.
		MessageBroker.RemoveEventListener("StartAgeDependentPlugins", StartPlugin);
		MessageBroker.AddEventListener("StartAgeDependentPlugins", StartPlugin);
		// A null result here leaves the getter to search or create again.
		oa_Instance = GetComponent<OneAudienceUnity>();
	}
	
	void OnDestroy (){
		MessageBroker.RemoveEventListener("StartAgeDependentPlugins", StartPlugin);
	}
	
	public static void OptOut() {
		try {
			OneAudienceStart.Instance.optout();
		} catch {
		}
	}

	public static void SetEmailAddress(string userEmail) {
		try {
			OneAudienceStart.Instance.setEmailAddress(userEmail);
		} catch {
		}
	}
	
	void StartPlugin() {
		if ((appKey == null) || (appKey.Length == 0)) {
			return;
		}
		try {
			OneAudienceStart.Instance.init(appKey);
		} catch {
		}
	}
}
