/*
 * Gradient directions: vertical, horizontal and the two diagonals, numbered 0 to 3.
 */
namespace UnityEngine.UI.Extensions
{
	/// <summary>
	/// Gradient directions: vertical, horizontal and the two diagonals, numbered 0 to 3.
	/// </summary>
	public enum GradientDir
	{
		Vertical,
		Horizontal,
		DiagonalLeftToRight,
		DiagonalRightToLeft
	}
}
