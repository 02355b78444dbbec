namespace Rect
{
    /// <summary>
    /// RectArrangeLine under the name the size estimate uses.
    /// </summary>
    public class RectArrangeForSizeEstimate : RectArrangeLine
    {
    }
}
