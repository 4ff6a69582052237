/*
 * Object collection choice: All is 0, Volume is 1 and Children is 2.
 */
namespace UnityEngine.AI
{
    public enum CollectObjects
    {
        All = 0,
        Volume = 1,
        Children = 2,
    }
}
