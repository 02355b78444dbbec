using System.Collections.Generic;
using System.Drawing;

namespace Rect
{
    public class RectCombine
    {
        /// <summary>
        /// The box around all the rectangles of a list that is not empty.
        /// </summary>
        public static Rectangle combineRect(List<Rectangle> rectList)
        {
            Rectangle rect = rectList[0];
            for (int i = 1; i < rectList.Count; i++)
            {
                rect = Rectangle.Union(rect, rectList[i]);
            }
            return rect;
        }
    }
}
