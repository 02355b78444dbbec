/*
 * Turns scattered line-shaped rectangles into grid lines and then into cell rectangles.
 * classifyHorizonLine and classifyVerticalLine repeatedly take a seed of the right shape from a
 * shrinking pool. They gather the rects that GridExtensionLineAnalysis reports within a distance
 * of that seed, then drop the gathered group from the pool. The public get...GridLineGroup methods
 * keep only the groups whose total width or height passes a threshold. getAllLineList merges each
 * group into one rectangle, and getSpaceList crosses merged horizontal and vertical lines into
 * cells.
 */
using System;
using System.Collections.Generic;
using Rect;
using System.Drawing;
using GridExtensionLineAnalysis;
using DllDebugHelper;

namespace DllGridAnalysis
{
    public class LineClassify
    {
        /// <summary>
        /// 生成盒子空间
        /// </summary>
        /// <param name="horizonLineList"></param>
        /// <param name="verticalLineList"></param>
        /// <returns></returns>
        public static List<Rectangle> getSpaceList(List<Rectangle> horizonLineList, List<Rectangle> verticalLineList)
        {
            // Sorting is needed because cells are built only between neighbours in sorted order;
            // both parameters are replaced by the sorted results.
            horizonLineList = RectSort.sortByY_Ascend(horizonLineList); //按照y值排序
            verticalLineList = RectSort.sortByX_Ascend(verticalLineList);//一x的值排序
            List<Rectangle> spaceList = new List<Rectangle>();

            // With H horizontal and V vertical lines this yields (H-1)*(V-1) cells, and fewer than
            // two lines of either kind gives an empty list. Only each horizontal's Y and each
            // vertical's X are read, so line lengths do not limit the cells.
            for (int i = 0; i < horizonLineList.Count - 1; i++ )
            {
               
                Rectangle rect1 = horizonLineList[i];
                Rectangle rect2 = horizonLineList[i + 1];
                for (int j = 0; j < verticalLineList.Count - 1; j++)
                {
                    Rectangle rect3 = verticalLineList[j];
                    Rectangle rect4 = verticalLineList[j + 1];
                    int x = rect3.X;
                    int y = rect1.Y;
                    int width = rect4.X - rect3.X;
                    int height = rect2.Y - rect1.Y;
                    // Each cell is inset by 2 pixels on every side to stay clear of the lines.
                    // Example: horizontals at y=10 and 50 with verticals at x=20 and 80 give (22,
                    // 12, 56, 36). Lines under 4 pixels apart give a negative width or height.
                    Rectangle rect = new Rectangle(x + 2, y + 2, width - 4, height - 4);
                    spaceList.Add(rect);
                }
            }
            return spaceList;
        }
        /// <summary>
        /// 获得所有的线少的矩形
        /// </summary>
        /// <param name="rectList"></param>
        /// <returns></returns>
        public static List<Rectangle> getAllLineList(List<List<Rectangle>> rectListList)
        {
            List<Rectangle> lineList = new List<Rectangle>();
            for (int i = 0; i < rectListList.Count; i++)
            {
                List<Rectangle> rectList = rectListList[i];
                // The output keeps group order and holds exactly one rectangle per input group, as
                // produced by RectCombine.combineRect.
                Rectangle rect = RectCombine.combineRect(rectList);
                lineList.Add(rect);
            }
            return lineList;
        }
        /// <summary>
        /// 获得网格的横线线组
        /// </summary>
        /// <param name="rectList"></param>
        /// <returns></returns>
        public static List<List<Rectangle>> getHorizonGridLineGroup(List<Rectangle> allRectList, float totalWidthValve, float verticalDistValve)
        {
            List<List<Rectangle>> horizonLineList = classifyHorizonLine(allRectList,verticalDistValve);
            List<List<Rectangle>> bigList = new List<List<Rectangle>>();
            for (int i = 0; i < horizonLineList.Count; i++)
            {
                List<Rectangle> recList = horizonLineList[i];
                float totalWidth = RectStatistic.getTotalWidth(recList);
                // The comparison is strict, so a group whose total width equals totalWidthValve is
                // dropped.
                if (totalWidth > totalWidthValve)
                {
                    bigList.Add(recList);
                }
            }
            return bigList;
        }
        public static List<List<Rectangle>> getVerticalGridLineGroup(List<Rectangle> allRectList, float totalHeightValve, float distValve)
        {
            List<List<Rectangle>> verticalLineList = classifyVerticalLine(allRectList,distValve);
            List<List<Rectangle>> bigList = new List<List<Rectangle>>();
            for (int i = 0; i < verticalLineList.Count; i++)
            {
                List<Rectangle> recList = verticalLineList[i];
                float totalHeight = RectStatistic.getTotalHeight(recList);
                Console.WriteLine("totalHeight:" + totalHeight);
                // Same strict threshold as the horizontal case, applied to the total from
                // RectStatistic.getTotalHeight.
                if (totalHeight > totalHeightValve)
                {
                    bigList.Add(recList);
                }
            }
            return bigList;
        }
        /// <summary>
        /// 将横线的矩形聚集
        /// </summary>
        /// <param name="rectList"></param>
        /// <returns>横线矩形组的list</returns>
        private static List<List<Rectangle>> classifyHorizonLine(List<Rectangle> allRectList, float verticalDistValve)
        {
            List<List<Rectangle>> horizonLineList = new List<List<Rectangle>>();
            // The loop ends only when getNextHorizonRect finds no candidate, which relies on each
            // round's filterNotInclude call taking the seed out of the pool; the seed is appended
            // to the group just before that call.
            Rectangle rect = getNextHorizonRect(allRectList);
            
            while (!(rect.Width < 0))
            {
                List<Rectangle> verticalDistList = GridExtensionLineAnalysis.GridExtensionLineAnalysis.getVerticalDistanceRectList(allRectList, rect, verticalDistValve);
                // The seed is appended after the search, so it is the last member of its group.
                // The group is then handed to filterNotInclude to shrink the pool before the next
                // seed is picked. Only the local allRectList is reassigned.
                verticalDistList.Add(rect);
                horizonLineList.Add(verticalDistList);
                allRectList = RectFilter.filterNotInclude(allRectList, verticalDistList);
                rect = getNextHorizonRect(allRectList);
            }
            return horizonLineList;
        }

        /// <summary>
        /// A rect counts as horizontal when Width / Height exceeds 3, so 7x2 is taken and 6x2 is
        /// skipped. A rect with negative width is returned when nothing qualifies.
        /// </summary>
        private static Rectangle getNextHorizonRect(List<Rectangle> rectList)
        {
            // Scans in list order and returns the first match, so the seed of each group depends
            // on pool order. Rects with zero or negative height are never chosen, because the
            // ratio test runs only in the else branch.
            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle rect = rectList[i];
                if (rect.Height <= 0)
                    rect.Height = 1;
                else
                {
                    float scale = (float)rect.Width / rect.Height;
                    if (scale > 3f)
                    {
                        return rect;
                    }
                }
            }
            return new Rectangle(1, 1, -1, -1);
        }
        /// <summary>
        /// 将竖线的矩形聚集
        /// </summary>
        /// <param name="rectList"></param>
        /// <returns>竖线矩形组的list</returns>
        private static List<List<Rectangle>> classifyVerticalLine(List<Rectangle> allRectList, float distValve)
        {
            List<List<Rectangle>> verticalLineList = new List<List<Rectangle>>();
            // Same seed, gather and filter loop as classifyHorizonLine, with horizontal distance
            // as the gathering rule and getNextVerticalRect choosing the seeds.
            Rectangle rect = getNextVerticalRect(allRectList);
            while (!(rect.Width < 0))
            {
                List<Rectangle> horizonDistList = GridExtensionLineAnalysis.GridExtensionLineAnalysis.getHorizonDistanceRectList(allRectList, rect, distValve);
                horizonDistList.Add(rect);
                verticalLineList.Add(horizonDistList);
                allRectList = RectFilter.filterNotInclude(allRectList, horizonDistList);
                rect = getNextVerticalRect(allRectList);
            }
            return verticalLineList;
        }

        /// <summary>
        /// Takes rects more than three times taller than wide and under 30 pixels wide. A rect
        /// with negative width means none qualifies.
        /// </summary>
        private static Rectangle getNextVerticalRect(List<Rectangle> rectList)
        {
            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle rect = rectList[i];
                if (rect.Height <= 0)
                    rect.Height = 1;
                else
                {
                    float scale = (float)rect.Width / rect.Height;
                    // Example: 5x20 gives 0.25 and is taken. 10x30 gives about 0.3333334, just
                    // above 0.33333, and is skipped. 30x100 passes the ratio but fails the width
                    // limit.
                    if (scale < 0.33333 && rect.Width < 30)
                    {
                        return rect;
                    }
                }

            }
            return new Rectangle(1, 1, -1, -1);
        }
    }
}
