/*
 * Mirrors the horizontal grouping helpers for vertical lines. canCombine_Vertical tests a
 * candidate against a growing group, and genAverageLine reduces the finished group to one line.
 * Here the gap is measured in x, length means height, and alignment is compared on y.
 */
using System;
using System.Collections.Generic;
using DllBasicStruct;
using System.Drawing;

namespace DllGridAnalysis
{
    public class LineGroupUtil_Vertical
    {
        /// <summary>
        /// Returns a line of width 1 at the mean x and y, with the mean height. Example: heights 80
        /// and 90 at y 10 and 20 give height 85 at y 15. An empty group gives NaN values from 0/0.
        /// </summary>
        public static Line genAverageLine(List<Line> groupLine)
        {
            float x = 0;
            float y = 0;
            float height = 0;
            for (int i = 0; i < groupLine.Count; i++)
            {
                x += groupLine[i].x;
                y += groupLine[i].y;
                height += groupLine[i].height;
            }
            x /= groupLine.Count;
            y /= groupLine.Count;
            height /= groupLine.Count;

            Line line = new Line(new RectangleF(x, y, 1, height));
            return line;
        }

        /// <summary>
        /// 能否合并垂直线
        /// </summary>
        /// <param name="lineGroup"></param>
        /// <param name="line"></param>
        /// <param name="distanceValve"></param>
        /// <param name="lengthDiffValve"></param>
        /// <param name="yCoordDiffValve"></param>
        /// <returns></returns>
        public static bool canCombine_Vertical(List<Line> lineGroup, Line line, int distanceValve, int lengthDiffValve, int yCoordDiffValve)
        {

            // The first line offered always starts a group.
            if (lineGroup.Count == 0)
            {
                return true;
            }
            else
            {
                Line lastLine = lineGroup[lineGroup.Count - 1];
                // Only the most recently added line is compared on x, so insertion order affects
                // grouping.
                double distance = Math.Abs((lastLine.x - line.x));
                // The length and y tests use the closest member of the whole group, unlike the x
                // gap. Each test is strict, so a difference equal to its threshold rejects the
                // line.
                double lengthDiff = calLengthDiff_Vertical(lineGroup, line);
                double yCoordDiff = calYCoordDiff_Vertical(lineGroup, line);
                if (distance < distanceValve  && lengthDiff < lengthDiffValve && yCoordDiff < yCoordDiffValve)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// 计算Y坐标的差值
        /// </summary>
        /// <param name="lineGroup"></param>
        /// <param name="line"></param>
        /// <returns></returns>
        private static double calYCoordDiff_Vertical(List<Line> lineGroup, Line line)
        {
            // Starts high so that the first member always lowers it. Only an empty group returns
            // 100000, and canCombine_Vertical returns before calling with one.
            double minYCoord = 100000;
            for(int i = 0;i<lineGroup.Count;i++)
            {
                Line tmpLine = lineGroup[i];
                double dist = Math.Abs(tmpLine.y - line.y);
                if (dist < minYCoord)
                {
                    minYCoord = dist;
                }

            }
            return minYCoord;
        }

        /// <summary>
        /// 计算长度的差值
        /// </summary>
        /// <param name="lineGroup"></param>
        /// <param name="line"></param>
        /// <returns></returns>
        private static double calLengthDiff_Vertical(List<Line> lineGroup,Line line)
        {
             // Calls the two-Line overload of the same name, chosen by argument types, for each
             // member and keeps the smallest difference.
             double minLengthDiff = 100000;
            for(int i = 0;i<lineGroup.Count;i++)
            {
                Line tmpLine = lineGroup[i];
                double diff = calLengthDiff_Vertical(line, tmpLine);
                if (diff < minLengthDiff)
                {
                    minLengthDiff = diff;
                }
            }
            return minLengthDiff;
        }

       
        /// <summary>
        /// 计算线的长度差值
        /// </summary>
        /// <param name="line1"></param>
        /// <param name="line2"></param>
        /// <returns></returns>
        private static double calLengthDiff_Vertical(Line line1, Line line2)
        {
            return Math.Abs(line2.height - line1.height);
        }
    }
}
