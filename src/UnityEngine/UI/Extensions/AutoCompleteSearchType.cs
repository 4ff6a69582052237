/*
 * Search strategy for autocomplete matching: array sort or Linq.
 */
namespace UnityEngine.UI.Extensions
{
	public enum AutoCompleteSearchType
	{
		ArraySort,
		Linq,
	}
}
