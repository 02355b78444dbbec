using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Rect
{
    /// <summary>
    /// Stable ascending sorts into new lists.
    /// </summary>
    public class RectSort
    {
        public static List<Rectangle> sortByY_Ascend(List<Rectangle> rectList)
        {
            return rectList.OrderBy(rect => rect.Y).ToList();
        }

        public static List<Rectangle> sortByX_Ascend(List<Rectangle> rectList)
        {
            return rectList.OrderBy(rect => rect.X).ToList();
        }
    }
}
