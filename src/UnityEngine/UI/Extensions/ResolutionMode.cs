namespace UnityEngine.UI.Extensions
{
    /// <summary>
    /// None is 0, so an unset field splits only at the given points.
    /// </summary>
    public enum ResolutionMode
    {
        None,                           // the number of split points is solely determined by the number of points given
        PerSegment,                     // each segment of the bezier curve will be split into number of given points
        PerLine,                        // the length of the curve will be considered in determining the number of split points
    }
}
