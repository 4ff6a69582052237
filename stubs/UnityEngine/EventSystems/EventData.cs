// Stand-in for part of the Unity engine's UnityEngine.EventSystems: the data a UI event carries to its handlers.
namespace UnityEngine.EventSystems
{
	public abstract class AbstractEventData
	{
		internal AbstractEventData() { }
	}

	public class BaseEventData : AbstractEventData
	{
		internal BaseEventData() { }
	}

	public class PointerEventData : BaseEventData
	{
		/// Screen position of the pointer (a screen-space overlay canvas uses it as world position).
		public Vector2 position { get; set; }

		internal PointerEventData(Vector2 position) { this.position = position; }
	}
}
