// Stand-in for Unity Standard Assets' BlurOptimized image effect: a component on the camera that
// the intro removes when it ends. Nothing is drawn, so it holds no settings.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class BlurOptimized : MonoBehaviour
	{
	}
}
