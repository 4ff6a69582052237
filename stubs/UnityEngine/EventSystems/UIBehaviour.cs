// Stand-in for part of the Unity engine's UnityEngine.EventSystems: UIBehaviour, the base of the UI components.
namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
		/// Active in the hierarchy and enabled, as Unity's IsActive().
		internal bool IsActive()
		{
			return enabled && gameObject.activeInHierarchy;
		}
	}
}
