namespace UnityEngine.UI.Extensions
{
    /// <summary>
    /// Auto is 0, so an unset field uses Auto.
    /// </summary>
    public enum NavigationMode
    {
        Auto,                           // navigation split into given number of points evenly
        Manual,                         // navigation split into given number of points and moving to the next point at given frame step
    }
}
