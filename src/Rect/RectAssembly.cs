using System.Collections.Generic;
using System.Drawing;

namespace Rect
{
    public class RectAssembly
    {
        /// <summary>
        /// Keeps the first copy of each rectangle, in order, in a new list.
        /// </summary>
        public static List<Rectangle> removeRepeatRectList(List<Rectangle> rectList)
        {
            List<Rectangle> list = new List<Rectangle>();
            HashSet<Rectangle> seenSet = new HashSet<Rectangle>();
            for (int i = 0; i < rectList.Count; i++)
            {
                if (seenSet.Add(rectList[i]))
                {
                    list.Add(rectList[i]);
                }
            }
            return list;
        }

        /// <summary>
        /// Removes one rectangle equal to rect, when there is one, from the list it returns.
        /// </summary>
        public static List<Rectangle> checkExistAndRemoveRect(List<Rectangle> rectList, Rectangle rect)
        {
            rectList.Remove(rect);
            return rectList;
        }
    }
}
