// Stand-in for the ads SDK's rewarded-ad component, the one a scene's reward buttons call: no ad is
// played here; Show calls back at once the listener the scene gave it, as a finished view would.
using UnityEngine;
using UnityEngine.Events;

internal sealed class RewardedAd : MonoBehaviour
{
	[SerializeField] internal UnityEvent onRewarded = new UnityEvent();

	internal void Show()
	{
		onRewarded.Invoke();
	}
}
