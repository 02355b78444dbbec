using System.Collections.Generic;
using System.Drawing;

namespace Rect
{
    public class RectStatistic
    {
        public static float getTotalHeight(List<Rectangle> rectList)
        {
            float totalHeight = 0;
            for (int i = 0; i < rectList.Count; i++)
            {
                totalHeight += rectList[i].Height;
            }
            return totalHeight;
        }

        public static float getTotalWidth(List<Rectangle> rectList)
        {
            float totalWidth = 0;
            for (int i = 0; i < rectList.Count; i++)
            {
                totalWidth += rectList[i].Width;
            }
            return totalWidth;
        }
    }
}
