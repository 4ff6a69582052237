namespace UnityEngine.UI.Extensions
{
	/// <summary>
	/// Gradient mode choice: Global is 0 and Local is 1.
	/// </summary>
	public enum GradientMode
	{
		Global,
		Local
	}
}
