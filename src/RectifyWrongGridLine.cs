/*
 * Finds grid rectangles that touch dense columns of content rectangles. getColRectList arranges
 * the content rects into columns, merges each column and keeps only the large, well-filled ones.
 * getNoGridRectFromGridList writes those columns to a debug image. It then returns each grid rect
 * that rectInRectList finds touching one of the columns.
 */
using System.Collections.Generic;
using System.Drawing;
using Rect;
using GridExtensionLineAnalysis;
using DllDebugHelper;
using DllGetPara;

namespace DllGridAnalysis
{
    public class RectifyWrongGridLine
    {
        /// <summary>
        /// 从线矩形集中判断是否利用箱子内要大于某个箱子，如果有，则认为是线矩形，予以纠正
        /// </summary>
        /// <param name="list"></param>
        public static List<Rectangle> getNoGridRectFromGridList(List<Rectangle> gridList, List<Rectangle> rectList, string debug_bg_filename)
        {
            List<Rectangle> colRectList = getColRectList(rectList); //抽象到列上

            string debugDir = GetPara.getDebugDir();
            DebugHelper.ShowRectInGraph(debug_bg_filename, colRectList, "after", "getColRectList", 1, 1, true,false, debugDir);
            

            List<Rectangle> noGridRectList = new List<Rectangle>();
            for (int i = 0; i < gridList.Count; i++)
            {
                Rectangle gridRect = gridList[i];
                // Each grid rect is added at most once and gridList order is preserved.
                if (rectInRectList(gridRect, colRectList))
                {
                    noGridRectList.Add(gridRect);
                }
            }
            return noGridRectList;
        }

        public static List<Rectangle> getColRectList(List<Rectangle> rectList)
        {
            RectArrangeForSizeEstimate arr = new RectArrangeForSizeEstimate();
            List<List<Rectangle>> colList = arr.arrangeRect(rectList, true);
            List<Rectangle> colRectList = new List<Rectangle>();
            for (int i = 0; i < colList.Count; i++)
            {
                Rectangle rect = RectCombine.combineRect(colList[i]);
                // A column survives only with more than 10 rects and a merged size over 15 pixels
                // in both width and height; a column of exactly 10 rects is dropped.
                if (colList[i].Count > 10 && rect.Width>15 && rect.Height>15)
                {
                    colRectList.Add(rect);
                }

            }
            return colRectList;
        }
        public static bool rectInRectList(Rectangle rect, List<Rectangle> rectList)
        {
            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle tmpRect = rectList[i];
                double dist = RectDistance.calDistance(rect, tmpRect);
                // Only an exact distance of 0 from RectDistance.calDistance counts as a match, and
                // the first match ends the search.
                if (dist == 0)
                {
                    return true;
                }
            }
            return false;
        }

    }
}
