using System;
using System.Drawing;

namespace Rect
{
    public class RectDistance
    {
        /// <summary>
        /// The straight gap between the two boxes, 0 when they touch or overlap.
        /// </summary>
        public static double calDistance(Rectangle rect1, Rectangle rect2)
        {
            double xGap = calGap(rect1.X, rect1.Right, rect2.X, rect2.Right);
            double yGap = calGap(rect1.Y, rect1.Bottom, rect2.Y, rect2.Bottom);
            return Math.Sqrt(xGap * xGap + yGap * yGap);
        }

        /// <summary>
        /// The x gap when the y spans overlap, else float.MaxValue.
        /// </summary>
        public static float calYOverLapRectXDistance(Rectangle rect1, Rectangle rect2)
        {
            if (rect1.Y < rect2.Bottom && rect2.Y < rect1.Bottom)
            {
                return calGap(rect1.X, rect1.Right, rect2.X, rect2.Right);
            }
            return float.MaxValue;
        }

        /// <summary>
        /// The y gap when the x spans overlap, else float.MaxValue.
        /// </summary>
        public static float calXOverLapRectYDistance(Rectangle rect1, Rectangle rect2)
        {
            if (rect1.X < rect2.Right && rect2.X < rect1.Right)
            {
                return calGap(rect1.Y, rect1.Bottom, rect2.Y, rect2.Bottom);
            }
            return float.MaxValue;
        }

        private static int calGap(int begin1, int end1, int begin2, int end2)
        {
            return Math.Max(0, Math.Max(begin1, begin2) - Math.Min(end1, end2));
        }
    }
}
