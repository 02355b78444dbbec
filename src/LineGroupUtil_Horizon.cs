/*
 * Groups horizontal Line objects. canCombine_HorizonLine decides whether a line joins a group by
 * comparing it with the group's members. genAverageLine collapses a finished group into one
 * representative line. The private helpers give the smallest x offset and the smallest width
 * difference between the candidate and any member.
 */
using System;
using System.Collections.Generic;
using DllBasicStruct;
using System.Drawing;

namespace DllGridAnalysis
{
    /// <summary>
    /// 横线线联组工具类
    /// </summary>
    public class LineGroupUtil_Horizon
    {
        /// <summary>
        /// Averages x, y and width over the group and returns a line of height 1. Example: lines at
        /// x 10 and 14 with widths 100 and 110 give x 12 and width 105. An empty group makes each
        /// sum 0/0, which is NaN in float arithmetic.
        /// </summary>
        public static Line genAverageLine(List<Line> groupLine)
        {
            float x = 0;
            float y = 0;
            float width = 0;
            for (int i = 0; i < groupLine.Count; i++)
            {
                x += groupLine[i].x;
                y += groupLine[i].y;
                width += groupLine[i].width;
            }
            x /= groupLine.Count;
            y /= groupLine.Count;
            width /= groupLine.Count;

            Line line = new Line(new RectangleF(x, y, width, 1));
            return line;
        }
        public static bool canCombine_HorizonLine(List<Line> lineGroup, Line line, int distanceValve, int lengthDiffValve, int xCoordDiffValve)
        { 
           
              // An empty group accepts any line, so the first candidate always starts a group.
              if(lineGroup.Count == 0)
              {
                  return true;
              }
              else
              {
                  Line lastLine = lineGroup[lineGroup.Count - 1];
                  // The vertical gap is measured only against the last line added, while the
                  // length and x tests take the best match over the whole group. All three must be
                  // strictly below their thresholds. Example: last y 100, candidate y 103 and
                  // distanceValve 5 pass the gap test.
                  double distance = Math.Abs((lastLine.y - line.y));
                  double lengthDiff = calLengthDiff_HorizonLine(lineGroup, line);
                double xCoordDiff = calXCoordDiff_HorizonLine(lineGroup, line);
                if (distance < distanceValve  && lengthDiff < lengthDiffValve && xCoordDiff < xCoordDiffValve )
                  {
                      return true;
                  }
                  else
                  {
                      return false;
                  }
              }
        }
        private static double calXCoordDiff_HorizonLine(List<Line> lineGroup, Line line)
        {
            // 100000 is the starting minimum and is returned unchanged only for an empty group,
            // which canCombine_HorizonLine never passes in.
            double minXCoord = 100000;
            for (int i = 0; i < lineGroup.Count; i++)
            {
                Line tmpLine = lineGroup[i];
                double dist = Math.Abs(tmpLine.x - line.x);
                if (dist < minXCoord)
                {
                    minXCoord = dist;
                }

            }
            return minXCoord;
        }
      
        private static double calLengthDiff_HorizonLine(List<Line> lineGroup, Line line)
        {
            double minLengthDiff = 100000;
            for (int i = 0; i < lineGroup.Count; i++)
            {
                Line tmpLine = lineGroup[i];
                double diff = calLengthDiff_horizonLine(line, tmpLine);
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
        private static double calLengthDiff_horizonLine(Line line1, Line line2)
        {
            return Math.Abs(line2.width - line1.width);
        }
    }
}
