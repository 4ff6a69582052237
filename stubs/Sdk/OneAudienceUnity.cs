// Stand-in for the OneAudience SDK's Unity component (OneAudienceUnity). Nothing is sent anywhere:
// it keeps the app key, the opt-out and the e-mail address it is given.
using UnityEngine;

public class OneAudienceUnity : MonoBehaviour
{
	internal string m_AppKey;
	internal bool m_OptedOut;
	internal string m_EmailAddress;

	public void init(string appKey) { m_AppKey = appKey; }

	public void optout() { m_OptedOut = true; }

	public void setEmailAddress(string emailAddress) { m_EmailAddress = emailAddress; }
}
