/*
 * Internal tween target: checks validity, applies a progress percentage and finishes, and exposes
 * its duration and time-scale flag.
 */
namespace UnityEngine.UI.Extensions.Tweens
{
	internal interface ITweenValue
	{
		bool ValidTarget();
		void TweenValue(float floatPercentage);
		void Finished();

		bool ignoreTimeScale { get; }
		float duration { get; }
	}
}
