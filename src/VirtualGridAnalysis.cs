/*
 * Finds virtual grid lines in the blank regions of an image. genAroundExistPointMap marks every
 * pixel near sampled content. getAllHorizonBlankLine and getAllVerticalBlankLine walk sampled rows
 * and columns of that map and collect long unmarked runs as Line objects. The combine methods then
 * group nearby, similar blank lines and average each large enough group into one line. The map
 * must be at least the image's size, because the scans index it by image coordinates.
 */
using System.Collections.Generic;
using DllBasicStruct;
using System.Drawing;

namespace DllGridAnalysis
{
    public class VirtualGridAnalysis
    {
        /// <summary>
        /// 将相关的竖线连接起来
        /// </summary>
        /// <param name="verticalLineList"></param>
        /// <returns></returns>
        public static List<Line> combineVerticalLine_old(List<Line> verticalLineList, int lineCountValve, int distanceValve, int lineLengthDiffValve, int yCoordDiffValve)
        {

            // Sorts by x, which empties the passed list, then walks the lines once. A line that
            // cannot join the current group closes that group and starts a new one. The final
            // group is checked after the loop.
            List<Line> bigLineList = new List<Line>();
            verticalLineList = LineUtil.sortLineListByX(verticalLineList);


            List<Line> lineGroup = new List<Line>();
            for (int i = 0; i < verticalLineList.Count; i++)
            {
                Line line = verticalLineList[i];
                bool tmpFlag = LineGroupUtil_Vertical.canCombine_Vertical(lineGroup, line, distanceValve, lineLengthDiffValve,yCoordDiffValve);
                if (tmpFlag)
                {
                    lineGroup.Add(line);
                }
                else
                {
                    // Example: with lineCountValve 2, a group of 3 lines yields one averaged line
                    // and a group of 2 yields nothing.
                    if (lineGroup.Count > lineCountValve)
                    {
                        Line tmpLine = LineGroupUtil_Vertical.genAverageLine(lineGroup);
                        bigLineList.Add(tmpLine);
                    }
                    lineGroup = new List<Line>();
                    lineGroup.Add(line);
                }
            }
            if (lineGroup.Count > lineCountValve)
            {
                bigLineList.Add(LineGroupUtil_Vertical.genAverageLine(lineGroup));
            }
            return bigLineList;
        }
        /// <summary>
        /// 将相关的横线连接起来 
        /// </summary>
        /// <param name="horizonLineList"></param>
        /// <returns></returns>
        public static List<Line> combineHorizonLine(List<Line> horizonLineList, int lineCountValve, int distanceValve, int lineLengthDiffValve, int xCoordDiffValve)
        {
            List<Line> bigLineList = new List<Line>();
            while (horizonLineList.Count > 0)
            {
                List<Line> lineGroup = new List<Line>();
                for (int i = 0; i < horizonLineList.Count; i++)
                {
                    Line line = horizonLineList[i];
                    bool tmpFlag = LineGroupUtil_Horizon.canCombine_HorizonLine(lineGroup, line, distanceValve, lineLengthDiffValve, xCoordDiffValve);
                    if (tmpFlag)
                    {
                        lineGroup.Add(line);
                        // Removing the accepted line shifts later items down, so i-- makes the
                        // next iteration read the item that now sits at this index.
                        horizonLineList.Remove(line);
                        i--;
                    }
                }
                // Groups of lineCountValve lines or fewer are discarded, although their lines have
                // already been removed from the input.
                if (lineGroup.Count > lineCountValve)
                {
                    Line tmpLine = LineGroupUtil_Horizon.genAverageLine(lineGroup);
                    bigLineList.Add(tmpLine);
                }
            }
            return bigLineList;
        }
        /// <summary>
        /// 将相关的竖线分组合并
        /// </summary>
        /// <param name="verticalLineList"></param>
        /// <param name="lineCountValve"></param>
        /// <param name="distanceValve"></param>
        /// <param name="lineLengthDiffValve"></param>
        /// <param name="yCoordDiffValve"></param>
        /// <param name="debugFileName"></param>
        /// <param name="writePhaseLog"></param>
        /// <param name="writeDetailLog"></param>
        /// <returns></returns>
        public static List<Line> combineVerticalLine(List<Line> verticalLineList, int lineCountValve, int distanceValve, int lineLengthDiffValve, int yCoordDiffValve, string debugFileName, bool writePhaseLog, bool writeDetailLog)
        {
            List<Line> bigLineList = new List<Line>();
            // Same greedy passes as combineHorizonLine, using the vertical tests, and it likewise
            // empties the passed list.
            while (verticalLineList.Count > 0)
            {
                List<Line> lineGroup = new List<Line>();
                for (int i = 0; i < verticalLineList.Count; i++)
                {
                    Line line = verticalLineList[i];
                    bool tmpFlag = LineGroupUtil_Vertical.canCombine_Vertical(lineGroup, line, distanceValve, lineLengthDiffValve, yCoordDiffValve);
                    if (tmpFlag)
                    {
                        lineGroup.Add(line);
                        verticalLineList.Remove(line);
                        i--;
                    }
                }
                if (lineGroup.Count > lineCountValve)
                {
                    Line tmpLine = LineGroupUtil_Vertical.genAverageLine(lineGroup);
                    bigLineList.Add(tmpLine);
                }
            }

            return bigLineList;
        }

        /// <summary>
        /// 进行横线的合并
        /// </summary>
        /// <param name="horizonLineList"></param>
        /// <returns></returns>
        public static List<Line> combineHorizonLine_old(List<Line> horizonLineList, int lineCountValve, int distanceValve, int lineLengthDiffValve, int xCoordDiffValve)
        {
            List<Line> bigLineList = new List<Line>();
            // Sorting by y places lines that may share a group next to each other, which matters
            // because canCombine_HorizonLine measures the gap only to the last member. The sort
            // also empties the passed list.
            horizonLineList = LineUtil.sortLineListByY(horizonLineList);
            List<Line> lineGroup = new List<Line>();
            for (int i = 0; i < horizonLineList.Count; i++)
            {
                Line line = horizonLineList[i];
                bool tmpFlag = LineGroupUtil_Horizon.canCombine_HorizonLine(lineGroup, line, distanceValve, lineLengthDiffValve, xCoordDiffValve);
                if (tmpFlag)
                {
                    lineGroup.Add(line);
                }
                else
                {
                    if (lineGroup.Count > lineCountValve)
                    {
                        Line tmpLine = LineGroupUtil_Horizon.genAverageLine(lineGroup);
                        bigLineList.Add(tmpLine);
                    }
                    lineGroup = new List<Line>();
                    lineGroup.Add(line);
                }
            }
            if (lineGroup.Count > lineCountValve)
            {
                bigLineList.Add(LineGroupUtil_Horizon.genAverageLine(lineGroup));
            }
            return bigLineList;
        }

        /// <summary>
        /// 生成周边存在点的点集箱子（9宫格）
        /// </summary>
        /// <param name="image"></param>
        /// <returns></returns>
        public static bool[,] genAroundExistPointMap(Bitmap image)
        {
             // Indexed [x, y] to match the image's width and height; all cells start false.
             bool[,] aroundExistPointMap = new bool[image.Width,image.Height];
             // Only every third pixel in x and y is read. Each hit with R+G+B above 20 marks the
             // 11 by 11 block within 5 pixels of it.
             for(int x =0;x<image.Width;x= x+3)
             {
                 for(int y = 0;y<image.Height;y = y+3)
                 {
                     Color color = image.GetPixel(x,y);
                     if(color.R + color.G + color.B >20)
                     {
                         for(int i=-5;i<=5;i++)
                         {
                             for(int j =-5;j<=5;j++)
                             {
                                 int p = x + i;
                                 int q = y + j;
                                 // Out-of-range neighbours are clamped to the nearest edge rather
                                 // than skipped, so near a border several offsets mark the same
                                 // edge pixel.
                                 if(p <0)
                                     p = 0;
                                 if(p>=image.Width)
                                     p = image.Width-1;
                                 if(q>=image.Height)
                                     q = image.Height - 1;
                                 if(q<0)
                                     q = 0;
                                 aroundExistPointMap[p,q] = true; 
                             }
                         }
                     }
                 }
             }
            return aroundExistPointMap;
        }

        /// <summary>
        /// Whether any point lies around (x, y).
        /// </summary>
        /// <param name="aroundExistPointMap"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private static bool existPointAround(bool[, ] aroundExistPointMap, int x, int y)
        {
            return aroundExistPointMap[x, y];
        }

        /// <summary>
        /// 得到所有的横线
        /// </summary>
        /// <param name="aroundExistPointMap"></param>
        /// <param name="image"></param>
        /// <param name="lengthValve"></param>
        public static List<Line> getAllHorizonBlankLine(bool[,] aroundExistPointMap, Bitmap image, int lengthValve)
        {
           

            List<Line> blankLineList = new List<Line>();
            for(int y =0;y<image.Height;y = y+3)
            {
                int yBegin = y;
                int yEnd = y;
                // A run starts at 0 or at the marked sample that ended the previous run, and endX
                // follows the latest unmarked sample.
                int beginX = 0;
                int endX = 0;
               
                for (int x = 0;x<image.Width;x= x+3)
                {
                    bool pointAround = existPointAround(aroundExistPointMap, x, y);
                    if (!pointAround)
                    {
                        endX = x;
                    }
                    else
                    {
                        // A marked sample closes the run, which is kept only if endX - beginX is
                        // strictly above lengthValve. Example: marks at x 0 and 60 with nothing
                        // between give a run from 0 to 57, kept when lengthValve is 50. The line
                        // has zero height because yBegin and yEnd both equal y.
                        Line tmpLine = new Line(new Rectangle(beginX, yBegin, endX - beginX, yEnd - yBegin));
                        if (endX - beginX > lengthValve)
                        {
                            blankLineList.Add(tmpLine);
                        }
                        // After a marked sample endX equals beginX, so back-to-back marks give
                        // zero-length runs that never pass the test.
                        beginX = x;
                        endX = x;
                    }
                }
                // The run still open at the end of the row is tested the same way.
                Line tmpLine2 = new Line(new Rectangle(beginX, yBegin, endX - beginX, yEnd - yBegin));
                if (endX - beginX > lengthValve)
                {
                    blankLineList.Add(tmpLine2);
                }
            }

            return blankLineList;
        }

        /// <summary>
        /// 得到所有的垂线
        /// </summary>
        /// <param name="aroundExistPointMap"></param>
        /// <param name="image"></param>
        /// <param name="lengthValve"></param>
        public static List<Line> getAllVerticalBlankLine(bool[,] aroundExistPointMap, Bitmap image, int lengthValve)
        {
            List<Line> blankLineList = new List<Line>();
            // Column-wise mirror of the horizontal scan. xBegin and xEnd both hold x, so the lines
            // have zero width.
            for (int x = 0; x < image.Width; x = x + 3)
            {
                int xBegin = x;
                int xEnd = x;
                int beginY = 0;
                int endY = 0;
                for (int y = 0; y < image.Height; y = y + 3)
                {
                    bool pointAround = existPointAround(aroundExistPointMap, x, y);
                    if (!pointAround)
                    {
                        endY = y;
                    }
                    else
                    {
                        Line tmpLine = new Line(new Rectangle(xBegin, beginY, xEnd - xBegin, endY - beginY));
                        // Uses the Line's height for the length test, where the horizontal scan
                        // uses endX - beginX directly.
                        if (tmpLine.height > lengthValve)
                        {
                            blankLineList.Add(tmpLine);
                        }
                        beginY = y;
                        endY = y;
                    }
                }
                Line tmpLine2 = new Line(new Rectangle(xBegin, beginY, xEnd - xBegin, endY - beginY));
                if (tmpLine2.height > lengthValve)
                {
                    blankLineList.Add(tmpLine2);
                }
            }
            return blankLineList;
        }
    }
}
