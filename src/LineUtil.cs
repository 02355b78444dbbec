/*
 * Selection-sorts Line lists by x or by y. Each step finds the remaining minimum, appends it to a
 * new list and removes it from the input. The input list is therefore empty afterwards and the
 * sorted result is a new list. The cost grows with the square of the list length.
 */
using System.Collections.Generic;
using DllBasicStruct;

namespace DllGridAnalysis
{
    public class LineUtil
    {
        public static List<Line> sortLineListByX(List<Line> lineList)
        {
            List<Line> filterList = new List<Line>();
            while (lineList.Count > 0)
            {   
                // List.Remove drops the first entry equal to the chosen line.
                Line tmpLine = getMinXLine(lineList);
                filterList.Add(tmpLine);
                lineList.Remove(tmpLine);
            }
            return filterList;
        }

        public static List<Line> sortLineListByY(List<Line> lineList)
        {
            List<Line> filterList = new List<Line>();
            while (lineList.Count > 0)
            {
                 Line tmpLine = getMinYLine(lineList);
                filterList.Add(tmpLine);
                lineList.Remove(tmpLine);
            }
            return filterList;
        }

         private static Line getMinYLine(List<Line> lineList)
        {
            
            // Starting from the first element and replacing only on a strictly smaller y keeps the
            // earliest of equal lines, so ties keep input order. The sort loop never calls this
            // with an empty list.
            Line minLine = lineList[0];
            for(int i=0;i<lineList.Count;i++)
            {
                Line tmpLine = lineList[i];
                if (tmpLine.y < minLine.y)
                {
                    minLine = tmpLine;
                }
            }
            return minLine;
        }

        private static Line getMinXLine(List<Line> lineList)
        {

            Line minLine = lineList[0];
            for (int i = 0; i < lineList.Count; i++)
            {
                Line tmpLine = lineList[i];
                if (tmpLine.x < minLine.x)
                {
                    minLine = tmpLine;
                }
            }
            return minLine;
        }
    }
}
