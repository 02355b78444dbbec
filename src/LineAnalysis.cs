/*
 * Decides whether a line piece and a rectangle lie on one straight line, merges them into their
 * common bounding box, and filters rectangles by size. GridAnalysis.combineLine calls canCombine
 * and combineLine for each candidate pair, and GridAnalysis.getGridLine calls filterLine after the
 * centre-line step.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using DllMath;
using DllBasicStruct;

namespace DllGridAnalysis
{
    public class LineAnalysis
    {
        /// <summary>
        /// Keeps rectangles whose width plus height lies strictly between min and max; for
        /// zero-thickness lines this works as a length filter.
        /// </summary>
        public static List<Rectangle> filterLine(List<Rectangle> rectList, float min, float max)
        {
            List<Rectangle> filteredList = new List<Rectangle>();

            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle rect = rectList[i];
                if (rect.Width + rect.Height > min && rect.Width + rect.Height < max)
                {
                    filteredList.Add(rect);
                }
            }

            return filteredList;
        }

        /// <summary>
        /// Rejects in this order: a gap over 20% of either piece's length, a slope angle difference
        /// over 0.1 radian, a gap over valve, and a merged box whose angle lies strictly between
        /// two bounds just above 0 and just below a right angle. The small constants added to
        /// widths only avoid division by zero. Example: a merged 210×0 box gives atan 0 and passes,
        /// while a 100×20 box gives about 0.197 and is rejected.
        /// </summary>
        public static bool canCombine(Line line, Rectangle rect1, double valve)
        {
            float dist = (float)Rect.RectDistance.calDistance(line.rect, rect1);
            float ratio1 = Math.Abs(rect1.Height / (rect1.Width + 0.00031415926F));
            float ratio2 = Math.Abs(line.rect.Height / (line.rect.Width + 0.0031415925F));
            float length1 = QtMath.getLength(rect1);
            float length2 = QtMath.getLength(line.rect);
            float p1 = dist / length1;
            float p2 = dist / length2;
            if (p1 > 0.2 || p2 > 0.2)
            {
                return false;
            }
            // Both slopes are non-negative, so only the steepness of each piece is compared, not
            // its direction.
            double l1 = Math.Abs(Math.Atan(ratio1));
            double l2 = Math.Abs(Math.Atan(ratio2));
            if (Math.Abs(l1 - l2) > 0.1)
            {
                return false;
            }

            if (dist > valve)
            {
                return false;
            }
            Line newLine = combineLine(line, rect1);

            float r = newLine.rect.Height / (newLine.rect.Width + 0.12345F);

            float atan = (float)Math.Atan(r);
            if (atan > 0.052359838F && atan < 1.5184354F)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The result spans from the smaller left and top edges to the larger right and bottom
        /// edges of both inputs, and comes back as a new Line.
        /// </summary>
        public static Line combineLine(Line line, Rectangle rect)
        {
            Line newLine = new Line(rect);
            float newX = getMin(line.x, newLine.x);
            float newY = getMin(line.y, newLine.y);


            float newX2 = getMax(line.x + line.width, newLine.x + newLine.width);
            float newY2 = getMax(line.y + line.height, newLine.y + newLine.height);
            line = new Line(newX, newY, newX2, newY2);
            return line;
        }

        private static float getMin(float x1, float x2)
        {
            return x1 < x2 ? x1 : x2;
        }

        private static float getMax(float x1, float x2)
        {
            return x1 > x2 ? x1 : x2;
        }

        private static int getMin(int x1, int x2)
        {
            return x1 < x2 ? x1 : x2;
        }

        private static int getMax(int x1, int x2)
        {
            return x1 > x2 ? x1 : x2;
        }
    }
}
