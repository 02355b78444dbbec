/*
 * Filters rectangles found in a page by removing large, thin or sparsely filled ones together with
 * short pieces lying against their ends. filterGridLine picks such rectangles and gets their point
 * lists from DetailRectUtil. It traces a short block from each end point of those points. It then
 * filters rectList through RectFilter.filterNotInclude, first against the chosen rectangles and
 * then against parallel rectangles within 5 pixels of the traced pieces. filterGridLine_notFinish
 * only groups tall rectangles into columns and shows them through DebugHelper.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using DllBasicStruct;
using DllDetailRect;
using DllBlockAnalysis;
using DllSplitImage;
using DllDebugHelper;
using DllPointAnalysis;
using DllGetPara;

namespace GridExtensionLineAnalysis
{
    public class GridExtensionLineAnalysis
    {
        /// <summary>
        /// Splits rectangles by height/width ratio into tall (above 3) and wide (below 1/3) lists,
        /// groups the tall ones with RectArrangeLine and displays them; the input list is returned
        /// as it came in.
        /// </summary>
        public static List<Rectangle> filterGridLine_notFinish(Board board, String drListId, List<Rectangle> rectList, List<Rectangle> originRectList,
            string debugBgFileName, bool writePhaseLog, bool writeDetailLog)
        {
            List<Rectangle> verticalRectList = new List<Rectangle>();
            List<Rectangle> horizonRectList = new List<Rectangle>();
            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle rect = rectList[i];
                // Rectangle is a struct, so widening a zero width changes only this local copy,
                // keeping the ratio finite without touching rectList.
                if (rect.Width == 0)
                {
                    rect.Width = 1;
                }
                float ratio = (float)rect.Height / rect.Width;
                // 纵向多线
                if (ratio > 3)
                {
                    verticalRectList.Add(rect);
                }
                if (ratio < 1.0 / 3)
                {
                    horizonRectList.Add(rect);
                }
            }
            string debugDir = GetPara.getDebugDir();
            DebugHelper.ShowRectInGraph(debugBgFileName, verticalRectList, "after", "getVerticalLine", 1, 1, true, false, debugDir);
            Rect.RectArrangeLine arObj = new Rect.RectArrangeLine();
            List<List<Rectangle>> colLines = arObj.arrangeRect(verticalRectList, true);

            DebugHelper.showColRectList(colLines, debugBgFileName);

            return rectList;
        }



        public static List<Rectangle> filterGridLine(Board board, String drListId, List<Rectangle> rectList, List<Rectangle> originRectList,
            string debugBgFileName, bool writePhaseLog, bool writeDetailLog)
        {
            // The detail rectangles for drListId are loaded once here and matched against each
            // candidate in the loop below.
            List<DetailRect> detailRectList = DetailRectUtil.getDetailRectList(drListId);

            board.drawBlockedState();

            List<Rectangle> endPointRectList = new List<Rectangle>();
            List<Rectangle> gridIncludedList = new List<Rectangle>();
            //////////////////// remove included

            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle rect = rectList[i];
                if (rect.Width == 0)
                {
                    rect.Width = 1;
                }
                float ratio = (float)rect.Height / rect.Width;
                // A candidate is thin, with a ratio above 5 or below 0.2 and a side over 150, or
                // has any side over 200. Example: 300×10 has a ratio of 0.033 and qualifies, while
                // 120×120 does not.
                if (((ratio > 5 || ratio < 0.2) && (rect.Width > 150 || rect.Height > 150)) || rect.Width > 200 || rect.Height > 200)
                {
                    DetailRect dr = DetailRectUtil.GetDetailRectByRect(originRectList, detailRectList, rect);
                    List<POS> posList1 = dr.pointList1;

                    // This is the point density of the block's box. For a 300×10 box, 400 points
                    // give 0.13 and mark it sparse, while 600 give exactly 0.2 and do not. A zero
                    // height makes r infinite or NaN, which never passes the test.
                    float r = posList1.Count / (float)rect.Width / rect.Height;
                    if (r < 0.2)
                    {
                        // The copy added here carries a width of 1 when the original width was 0.
                        gridIncludedList.Add(rect);
                        List<Rectangle> subEndPointRectList = getEndPointLineRectList(board, posList1);
                        endPointRectList.AddRange(subEndPointRectList);
                    }
                }
            }

            rectList = Rect.RectFilter.filterNotInclude(rectList, gridIncludedList);

            ////////1123 filter the rect of based on a board
            List<Rectangle> duplicatedRect = new List<Rectangle>();

            // A traced end piece taller than wide collects tall rectangles within 5 pixels beside
            // it; any other piece collects wide rectangles within 5 pixels above or below it.
            for (int i = 0; i < endPointRectList.Count; i++)
            {
                Rectangle rect = endPointRectList[i];
                if (rect.Width < rect.Height)
                {
                    List<Rectangle> subList = getHorizonDistanceRectList(rectList, rect, 5);
                    duplicatedRect.AddRange(subList);
                }
                else
                {
                    List<Rectangle> subList = getVerticalDistanceRectList(rectList, rect, 5);
                    duplicatedRect.AddRange(subList);
                }

            }

            rectList = Rect.RectFilter.filterNotInclude(rectList, duplicatedRect);

            return rectList;
        }


        /// <summary>
        /// Returns tall rectangles, ratio above 2.5, whose horizontal gap to verticalRect is under
        /// distValve where their vertical spans overlap.
        /// </summary>
        public static List<Rectangle> getHorizonDistanceRectList(List<Rectangle> rectList, Rectangle verticalRect, float distValve)
        {
            List<Rectangle> retList = new List<Rectangle>();

            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle rect = rectList[i];
                if (rect.Width == 0)
                {
                    rect.Width = 1;
                }
                float ratio = (float)rect.Height / rect.Width;
                // A zero width counted as 1 lets a zero-width tall rectangle pass the ratio test,
                // and that adjusted copy is the one returned.
                float dist = Rect.RectDistance.calYOverLapRectXDistance(rect, verticalRect);

                if (dist < distValve && ratio > 2.5)
                {
                    retList.Add(rect);
                }
            }

            return retList;
        }


        /// <summary>
        /// The same search turned on its side: wide rectangles, ratio above 3, within
        /// verticalDistValve of horizonRect vertically where their horizontal spans overlap.
        /// </summary>
        public static List<Rectangle> getVerticalDistanceRectList(List<Rectangle> rectList, Rectangle horizonRect, float verticalDistValve)
        {
            List<Rectangle> retList = new List<Rectangle>();

            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle rect = rectList[i];
                if (rect.Height == 0)
                {
                    rect.Height = 1;
                }
                float ratio = (float)rect.Width / rect.Height;
                float dist = Rect.RectDistance.calXOverLapRectYDistance(rect, horizonRect);
                // The ratio threshold here is 3 rather than 2.5, and a zero height counts as 1 in
                // the same way.
                if (dist < verticalDistValve && ratio > 3)
                {
                    retList.Add(rect);
                }
            }
            return retList;
        }

        /// <summary>
        /// Produces one rectangle per end point that PointAnalysis.getEndPoint reports for the
        /// block, so the result may be empty.
        /// </summary>
        public static List<Rectangle> getEndPointLineRectList(Board board, List<POS> blockPointList)
        {
            List<Rectangle> resultList = new List<Rectangle>();
            List<POS> endPointList = PointAnalysis.getEndPoint(board, blockPointList);

            for (int i = 0; i < endPointList.Count; i++)
            {
                POS pos = endPointList[i];
                Rectangle rect = getEndPointLineRect(board, pos);
                resultList.Add(rect);
            }
            return resultList;
        }

        /// <summary>
        /// Grows a block from the end point with getBlock, using arguments 10 and 0 where
        /// GridAnalysis.getGridLine uses 5 and 0, and returns its bounding box; a new BlockAnalysis
        /// is built for each end point.
        /// </summary>
        private static Rectangle getEndPointLineRect(Board board, POS pos)
        {
            BlockAnalysis bk = new BlockAnalysis(board);
            List<POS> blockedList = bk.getBlock(board, pos, 10, 0);
            Rectangle rect = ImageProcess.getBlockRect(blockedList);
            return rect;
        }

    }
}
