// Stand-in for the OneAudience SDK's Unity component (OneAudienceUnity). Nothing is sent anywhere:
// it keeps the app key it is started with.
using UnityEngine;

public class OneAudienceUnity : MonoBehaviour
{
	internal string m_AppKey;

	public void init(string appKey) { m_AppKey = appKey; }

	public void optout() { }

	public void setEmailAddress(string emailAddress) { }
}
