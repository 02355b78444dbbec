/*
 * Finds where horizontal and vertical Line objects meet, returning each crossing as a GaPoint that
 * keeps references to both lines that formed it.
 */
using System.Collections.Generic;
using DllBasicStruct;

namespace DllGridAnalysis
{
    public class GaPointUtil
    {
        /// <summary>
        /// Tests every horizontal line against every vertical line, so n horizontal and m vertical
        /// lines give at most n×m points, grouped by horizontal line; pairs that do not cross are
        /// skipped.
        /// </summary>
        public static List<GaPoint> getCrossPoint(List<Line> horizonLineList, List<Line> verticalLineList)
        {
            List<GaPoint> pointList = new List<GaPoint>();

            for (int i = 0; i < horizonLineList.Count; i++)
            {
                Line horizontalLine = horizonLineList[i];
                for (int j = 0; j < verticalLineList.Count; j++)
                {
                    Line verticalLine = verticalLineList[j];
                    GaPoint p = getCrossPoint(horizontalLine, verticalLine);

                    if (p != null)
                        pointList.Add(p);
                }
            }
            return pointList;
        }

        /// <summary>
        /// The candidate crossing takes x from the vertical line and y from the horizontal one, and
        /// both range checks include their end points. Example: a horizontal line at x=10,
        /// width=100, y=50 and a vertical line at x=40, y=0, height=80 give (40,50); a vertical
        /// line at x=115 gives null.
        /// </summary>
        public static GaPoint getCrossPoint(Line horizonLine, Line verticalLine)
        {
            float x = verticalLine.x;
            float y = horizonLine.y;
            bool isXOut = false;
            bool isYOut = false;
            if (x < horizonLine.x || x > horizonLine.x + horizonLine.width)
            {
                isXOut = true;
            }

            if (y < verticalLine.y || y > verticalLine.y + verticalLine.height)
            {
                isYOut = true;
            }

            if (isXOut || isYOut)
            {
                return null;
            }

            // Casting to int truncates the float coordinates.
            GaPoint n = new GaPoint((int)x, (int)y);
            n.horizonLine = horizonLine;
            n.verticalLine = verticalLine;
            return n;
        }
    }
}
