using System.Collections.Generic;
using System.Drawing;

namespace Rect
{
    public class RectFilter
    {
        /// <summary>
        /// Keeps the rectangles with min &lt;= Width &lt;= max.
        /// </summary>
        public static List<Rectangle> filterWidth(List<Rectangle> rectList, int min, int max)
        {
            List<Rectangle> list = new List<Rectangle>();
            for (int i = 0; i < rectList.Count; i++)
            {
                if (rectList[i].Width >= min && rectList[i].Width <= max)
                {
                    list.Add(rectList[i]);
                }
            }
            return list;
        }

        public static List<Rectangle> filterHeight(List<Rectangle> rectList, int min, int max)
        {
            List<Rectangle> list = new List<Rectangle>();
            for (int i = 0; i < rectList.Count; i++)
            {
                if (rectList[i].Height >= min && rectList[i].Height <= max)
                {
                    list.Add(rectList[i]);
                }
            }
            return list;
        }

        /// <summary>
        /// Keeps the rectangles that equal none of excludedList.
        /// </summary>
        public static List<Rectangle> filterNotInclude(List<Rectangle> rectList, List<Rectangle> excludedList)
        {
            List<Rectangle> list = new List<Rectangle>();
            for (int i = 0; i < rectList.Count; i++)
            {
                if (!excludedList.Contains(rectList[i]))
                {
                    list.Add(rectList[i]);
                }
            }
            return list;
        }
    }
}
