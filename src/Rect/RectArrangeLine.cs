using System.Collections.Generic;
using System.Drawing;

namespace Rect
{
    public class RectArrangeLine
    {
        /// <summary>
        /// Puts each rectangle into the first group whose x span (column) or y span (not column)
        /// so far it overlaps, else into a new group.
        /// </summary>
        public List<List<Rectangle>> arrangeRect(List<Rectangle> rectList, bool column)
        {
            List<List<Rectangle>> groupList = new List<List<Rectangle>>();
            List<Rectangle> spanList = new List<Rectangle>();
            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle rect = rectList[i];
                int j = 0;
                while (j < groupList.Count && !isOverlap(spanList[j], rect, column))
                {
                    j++;
                }
                if (j == groupList.Count)
                {
                    groupList.Add(new List<Rectangle>());
                    spanList.Add(rect);
                }
                groupList[j].Add(rect);
                spanList[j] = Rectangle.Union(spanList[j], rect);
            }
            return groupList;
        }

        private static bool isOverlap(Rectangle span, Rectangle rect, bool column)
        {
            if (column)
            {
                return rect.X < span.Right && span.X < rect.Right;
            }
            return rect.Y < span.Bottom && span.Y < rect.Bottom;
        }
    }
}
