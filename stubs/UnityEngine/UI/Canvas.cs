// Stand-in for part of the Unity engine's UI module: Canvas and CanvasGroup, which only hold values.
namespace UnityEngine
{
	[RequireComponent(typeof(RectTransform))]
	public sealed class Canvas : Behaviour { }

	public sealed class CanvasGroup : Behaviour
	{
		[SerializeField] bool m_BlocksRaycasts = true;

		public bool blocksRaycasts
		{
			get { return m_BlocksRaycasts; }
			set { m_BlocksRaycasts = value; }
		}
	}
}
