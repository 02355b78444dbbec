/*
 * Detects table-like grids in images. It extracts line-shaped blocks, merges broken pieces into
 * whole lines, reduces them to zero-thickness centre lines, sorts them, and cuts the space between
 * consecutive lines into cell rectangles. getGridLine runs that pipeline in order through
 * combineLine, transToMiddleLine, LineAnalysis.filterLine, the two sort helpers and SplitSpace,
 * then draws the cells and lines onto a new bitmap. The two check methods use ImageProcess instead
 * and report a grid when the summed cell sizes exceed twice the image size. Several helpers empty
 * or rewrite the lists passed to them, so callers should pass lists they no longer need.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using DllSplitImage;
using DllBlockAnalysis;
using DllImageUtil;
using DllBasicStruct;
using DllFastFilterRectByDistance;
using DllDebugHelper;

namespace DllGridAnalysis
{
    public class GridAnalysis
    {


        /// <summary>
        /// Returns false at once when the width/height ratio is above 10 or below 0.1; for example,
        /// a 2000×150 image gives 13.3. Otherwise the image is reduced, edge-detected with
        /// CannyFast and run through ImageProcess.getGridLine. The result is then thinned, inverted
        /// and split again, and the cell list from getGridLine is replaced by the one from
        /// splitImage before the size test.
        /// </summary>
        public static bool checkAnyImageGridExist(Bitmap img)
        {
            float r = (float)img.Width / img.Height;
            if (r > 10 || r < 0.1)
            {
                return false;
            }
            img = ImageUtil.reduceImage(img, 300);

            //canny
            CannyEdgeDetectionCSharp.CannyFast cannyFast = new CannyEdgeDetectionCSharp.CannyFast(img);
            Bitmap cannyImage = cannyFast.DisplayImage(cannyFast.EdgeMap);
            ImageProcess imPro = new ImageProcess();
            List<Rectangle> splittedSpaceList;
            Bitmap bmp = imPro.getGridLine(cannyImage, out splittedSpaceList);
            bmp = ImageUtil.randomRemoveSomePoint(bmp);
            bmp = ImageUtil.antiColor(bmp);
            splittedSpaceList = imPro.splitImage(bmp);
            int totalHeight = (int)Rect.RectStatistic.getTotalHeight(splittedSpaceList);
            int totalWidth = (int)Rect.RectStatistic.getTotalWidth(splittedSpaceList);
            // A grid is reported when the summed cell heights exceed twice the edge image's
            // height, or the summed widths exceed twice its width. With a 300×200 edge image, a
            // height total of 450 passes.
            if (totalHeight > cannyImage.Height * 2 || totalWidth > cannyImage.Width * 2)
            {
                return true;
            }
            else
            {
                return false;
            }
        }



        /// <summary>
        /// Runs only the getGridLine call and the size test of checkAnyImageGridExist, on the image
        /// as given, with no aspect check, resizing or edge detection.
        /// </summary>
        public static bool checkGridExist(Image cannyImage)
        {
            ImageProcess imPro = new ImageProcess();
            List<Rectangle> splittedSpaceList;
            Bitmap bmp = imPro.getGridLine(cannyImage, out splittedSpaceList);
            int totalHeight = (int)Rect.RectStatistic.getTotalHeight(splittedSpaceList);
            int totalWidth = (int)Rect.RectStatistic.getTotalWidth(splittedSpaceList);
            if (totalHeight > cannyImage.Height * 2 || totalWidth > cannyImage.Width * 2)
            {
                return true;
            }
            else
            {
                return false;
            }
        }




        /// <summary>
        /// Needs both lists already sorted, horizontal by Y and vertical by X. It yields one cell
        /// for each pair of adjacent horizontal lines crossed with each pair of adjacent vertical
        /// lines, (n-1)(m-1) cells in all, and fewer than two lines on either axis gives an empty
        /// list. The axis with more lines drives the outer loop; on a tie the vertical walk is
        /// used.
        /// </summary>
        public static List<Rectangle> SplitSpace(List<Rectangle> horizonLineList, List<Rectangle> verticalLineList)
        {
            int h = horizonLineList.Count;
            int v = verticalLineList.Count;
            if (h > v)
            {
                return horizonSplitSpace(horizonLineList, verticalLineList);
            }
            else
            {
                return verticalSplitSpace(horizonLineList, verticalLineList);
            }

        }

        /// <summary>
        /// Walks adjacent vertical pairs from the last back to the first, so cells come out column
        /// by column from right to left, each column top to bottom. Example: vertical lines at X 0,
        /// 100, 200 and horizontal lines at Y 10, 50 give (100,10,100,40) and then (0,10,100,40).
        /// </summary>
        private static List<Rectangle> verticalSplitSpace(List<Rectangle> horizonLineList, List<Rectangle> verticalLineList)
        {
            List<Rectangle> retList = new List<Rectangle>();
            for (int i = verticalLineList.Count - 1; i > 0; i--)
            {
                Rectangle line1 = verticalLineList[i - 1];
                Rectangle line2 = verticalLineList[i];
                for (int j = 0; j < horizonLineList.Count - 1; j++)
                {
                    Rectangle line3 = horizonLineList[j];
                    Rectangle line4 = horizonLineList[j + 1];
                    Rectangle spaceRect = new Rectangle();
                    spaceRect.X = line1.X;
                    spaceRect.Y = line3.Y;

                    spaceRect.Width = line2.X - line1.X;
                    spaceRect.Height = line4.Y - line3.Y;
                    retList.Add(spaceRect);
                }
            }

            return retList;
        }

        /// <summary>
        /// Builds the same cells row by row from top to bottom, each row left to right. Each cell's
        /// width and height are the gaps between neighbouring line coordinates, so they go negative
        /// only if a list is unsorted.
        /// </summary>
        private static List<Rectangle> horizonSplitSpace(List<Rectangle> horizonLineList, List<Rectangle> verticalLineList)
        {
            List<Rectangle> retList = new List<Rectangle>();
            for (int i = 0; i < horizonLineList.Count - 1; i++)
            {
                Rectangle line1 = horizonLineList[i];
                Rectangle line2 = horizonLineList[i + 1];
                for (int j = 0; j < verticalLineList.Count - 1; j++)
                {
                    Rectangle line3 = verticalLineList[j];
                    Rectangle line4 = verticalLineList[j + 1];
                    Rectangle spaceRect = new Rectangle();
                    spaceRect.X = line3.X;
                    spaceRect.Y = line1.Y;

                    spaceRect.Width = line4.X - line3.X;
                    spaceRect.Height = line2.Y - line1.Y;
                    retList.Add(spaceRect);
                }
            }
            return retList;
        }




        /// <summary>
        /// The input image is copied and never changed. The method returns a new blank bitmap,
        /// owned by the caller, with cells outlined in yellow, horizontal lines in red and vertical
        /// lines in green. The out lists hold the final merged, filtered and sorted lines, not the
        /// raw blocks.
        /// </summary>
        public static Bitmap getGridLine(Image picbox, out List<Rectangle> splittedSpaceList, out List<Rectangle> horizonRectList, out List<Rectangle> verticalRectList)
        {
            horizonRectList = new List<Rectangle>();
            verticalRectList = new List<Rectangle>();
            Bitmap bmp = new Bitmap(picbox);

            Bitmap resultBmp = new Bitmap(bmp.Width, bmp.Height);
            Bitmap antiBmp = ImageUtil.antiColor(bmp);
            // Board and BlockAnalysis work on the colour-inverted copy, while start points are
            // searched in bmp.
            Board board = new Board(antiBmp);
            antiBmp.Dispose();
            BlockAnalysis bkAnl = new BlockAnalysis(board);
            POS lastPos = null;

            // Each pass grows one block from the start point and records its bounding box. The
            // block's pixels are then painted black in bmp, the bitmap getFirstPoint searches
            // together with lastPos. The loop ends when getFirstPoint returns null.
            POS pos = ImageProcess.getFirstPoint(bmp, lastPos);
            while (pos != null)
            {

                List<POS> posList = bkAnl.getBlock(board, pos, 5, 0);

                for (int i = 0; i < posList.Count; i++)
                {
                    POS p = posList[i];
                    bmp.SetPixel(p.iposX, p.iposY, Color.Black);
                }

                Rectangle rect = ImageProcess.getBlockRect(posList);

                // The +1 turns bounding-box spans into pixel counts. Only blocks wider than tall
                // count as horizontal, so square blocks go to the vertical list.
                int width = rect.Width + 1;
                int height = rect.Height + 1;

                if (width > height)
                {
                    horizonRectList.Add(rect);

                }
                else
                {
                    verticalRectList.Add(rect);
                }

                lastPos = pos;
                pos = ImageProcess.getFirstPoint(bmp, lastPos);
            }

            // After transToMiddleLine every line has zero height or zero width, so filterLine's
            // width plus height is the line length and only lengths from 6 to 19999 survive.
            horizonRectList = combineLine(bmp.Width, bmp.Height, horizonRectList, 5);


            horizonRectList = transToMiddleLine(horizonRectList);
            horizonRectList = LineAnalysis.filterLine(horizonRectList, 5, 20000);
            verticalRectList = combineLine(bmp.Width, bmp.Height, verticalRectList, 5);
            verticalRectList = transToMiddleLine(verticalRectList);
            verticalRectList = LineAnalysis.filterLine(verticalRectList, 5, 20000);

            // SplitSpace pairs each line with the next one in its list, so this ordering is what
            // makes the cells valid.
            horizonRectList = sortHorizonLineList(horizonRectList);
            verticalRectList = sortVerticalLineList(verticalRectList);


            splittedSpaceList = SplitSpace(horizonRectList, verticalRectList);



            drawSpace(resultBmp, splittedSpaceList, Color.Yellow);
            drawGrid(resultBmp, horizonRectList, Color.Red);
            drawGrid(resultBmp, verticalRectList, Color.Green);
            bmp.Dispose();
            return resultBmp;
        }

        /// <summary>
        /// Collapses each rectangle to a line through its centre. A width/height of at least 1.5
        /// gives a horizontal line of height 0 at the middle Y, at most 0.666 gives a vertical line
        /// of width 0 at the middle X, and anything in between is dropped. The 0.0001 keeps a zero
        /// height from dividing by zero. Example: (10,20,100,6) becomes (10,23,100,0), while a
        /// 30×30 block is dropped.
        /// </summary>
        private static List<Rectangle> transToMiddleLine(List<Rectangle> rectList)
        {
            List<Rectangle> list = new List<Rectangle>();
            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle rect = rectList[i];
                if (rect.Width / ((float)rect.Height + 0.0001) >= 1.5)
                {
                    int x1 = rect.X;
                    // Integer division truncates the midpoint when the height is odd.
                    int y1 = (rect.Y + rect.Y + rect.Height) / 2;


                    int x2 = rect.X + rect.Width;
                    int y2 = y1;
                    Rectangle rectNew = new Rectangle(x1, y1, x2 - x1, y2 - y1);
                    list.Add(rectNew);
                }
                else if (rect.Width / ((float)rect.Height + 0.0001) <= 0.666)
                {
                    int x1 = (rect.X + rect.X + rect.Width) / 2;
                    int y1 = rect.Y;


                    int x2 = x1;
                    int y2 = rect.Y + rect.Height;
                    Rectangle rectNew = new Rectangle(x1, y1, x2 - x1, y2 - y1);
                    list.Add(rectNew);
                }
            }
            return list;
        }


        /// <summary>
        /// Each outline is inset by 2 pixels on every side, so neighbouring cell outlines and the
        /// grid lines drawn afterwards do not coincide. A cell smaller than 4 pixels in a dimension
        /// ends up with zero or negative size there.
        /// </summary>
        public static void drawSpace(Image image, List<Rectangle> rectList, Color c)
        {
            // 建立一個畫布
            Graphics canvas = Graphics.FromImage(image);

            // 顏色設定，用於繪製格線分割出之區塊
            Pen pen = new Pen(c);

            // 繪製區塊之邊界
            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle rect = rectList[i];
                Rectangle rect1 = new Rectangle(rect.X, rect.Y, rect.Width, rect.Height);
                rect1.X += 2;
                rect1.Y += 2;
                rect1.Width -= 4;
                rect1.Height -= 4;
                canvas.DrawRectangle(pen, rect1);
            }
            pen.Dispose();
            canvas.Dispose();
        }

        /// <summary>
        /// Draws each rectangle as a line through its centre along its longer side; squares are
        /// drawn as vertical lines.
        /// </summary>
        public static void drawGrid(Image image, List<Rectangle> rectList, Color c)
        {
            // 建立一個畫布
            Graphics canvas = Graphics.FromImage(image);

            // 顏色設定，用於繪製格線
            Pen pen = new Pen(c);

            // 繪製格線
            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle rect = rectList[i];
                if (rect.Width > rect.Height)
                {
                    int x1 = rect.X;
                    int y1 = (rect.Y + rect.Y + rect.Height) / 2;


                    int x2 = rect.X + rect.Width;
                    int y2 = y1;
                    canvas.DrawLine(pen, x1, y1, x2, y2);
                }
                else
                {
                    int x1 = (rect.X + rect.X + rect.Width) / 2;
                    int y1 = rect.Y;


                    int x2 = x1;
                    int y2 = rect.Y + rect.Height;
                    canvas.DrawLine(pen, x1, y1, x2, y2);
                }
            }
            pen.Dispose();
            canvas.Dispose();
        }


        /// <summary>
        /// Merges pieces into whole lines, using a spatial index sized to the image to find nearby
        /// candidates. The input list serves as a work queue and is left empty. Each pass takes the
        /// head; if a neighbour can be combined, the merged rectangle goes back to the end of the
        /// queue and into the index. The pass then restarts with whatever is now at the head, so
        /// merged lines are retried later against their new neighbours. A head with no combinable
        /// neighbour is emitted. Each merge removes two entries and adds one, so the queue keeps
        /// shrinking.
        /// </summary>
        public static List<Rectangle> combineLine(int imgW, int imgH, List<Rectangle> horizonRectList, int valve)
        {
            List<Rectangle> retList = new List<Rectangle>();
            if (horizonRectList.Count == 0)
            {
                return retList;
            }
            FastFilterRectByDistanceNew fastObj = new FastFilterRectByDistanceNew(imgW, imgH);

            fastObj.addRectList(horizonRectList);

            while (horizonRectList.Count > 0)
            {
                Line line = null;

            L1:
                if (horizonRectList.Count > 0)
                {
                    Rectangle rect11 = horizonRectList[0];

                    line = new Line(rect11);
                    horizonRectList.RemoveAt(0);

                    // The head leaves the index so the neighbour query cannot return it.
                    fastObj.removeRect(line.rect);
                }
                else
                {
                    break;
                }

                // Candidates come only from the index's neighbour query, not the whole queue, and
                // duplicates in its result are dropped.
                List<Rectangle> rectList = fastObj.getNeighbourList(line.rect, 100, 100);

                rectList = Rect.RectAssembly.removeRepeatRectList(rectList);

                for (int j = 0; j < rectList.Count; j++)
                {
                    Rectangle rect2 = rectList[j];
                    if (LineAnalysis.canCombine(line, rect2, valve) == true)
                    {
                        line = LineAnalysis.combineLine(line, rect2);
                        horizonRectList = Rect.RectAssembly.checkExistAndRemoveRect(horizonRectList, rect2);
                        fastObj.removeRect(rect2);

                        horizonRectList.Add(line.rect);
                        fastObj.addRect(line.rect);
                        // Restarting is needed here instead of continuing the for loop, because
                        // the queue and the index have both changed.
                        goto L1;
                    }
                }

                retList.Add(line.getRect());
                fastObj.removeRect(line.getRect());
                // Also removes any copy of the emitted rectangle still in the queue, so it is not
                // emitted a second time.
                horizonRectList = Rect.RectAssembly.checkExistAndRemoveRect(horizonRectList, line.getRect());
            }
            Console.WriteLine("combine line fast ok ");
            return retList;
        }

        /// <summary>
        /// Uses the same merge test as combineLine, but scans the whole remaining list for every
        /// pass and keeps extending the merged line itself, restarting the scan from the first
        /// entry after each merge. It also consumes the input list. For one specific combination of
        /// coordinates with a valve of 100, each tested pair is shown through DebugHelper on a copy
        /// of a blank 1000×1000 bitmap.
        /// </summary>
        public static List<Rectangle> combineLine_slow(List<Rectangle> horizonRectList, int valve)
        {
            List<Rectangle> retList = new List<Rectangle>();
            if (horizonRectList.Count == 0)
            {
                return retList;
            }
            Rectangle rect1 = horizonRectList[0];

            Line line = new Line(rect1);
            horizonRectList.RemoveAt(0);

            Bitmap bmpTmp = new Bitmap(1000, 1000);

            int index = 0;
            while (true)
            {
            L1:
                for (int j = 0; j < horizonRectList.Count; j++)
                {
                    Rectangle rect2 = horizonRectList[j];


                    if (rect2.X < 137 && line.rect.X < 137 && valve == 100)
                    {
                        index++;
                        DebugHelper.ShowThreeCombineRectInGraph((Bitmap)bmpTmp.Clone(), null, rect2, line.rect, line.rect, index);
                    }
                    if (LineAnalysis.canCombine(line, rect2, valve) == true)
                    {
                        line = LineAnalysis.combineLine(line, rect2);
                        horizonRectList.Remove(rect2);

                        goto L1;
                    }
                }

                retList.Add(line.getRect());

                if (horizonRectList.Count > 0)
                {
                    rect1 = horizonRectList[0];
                    horizonRectList.RemoveAt(0);

                    line = new Line(rect1);
                }
                else
                {
                    break;
                }
            }
            bmpTmp.Dispose();
            Console.Write("combine line slow ok    ");
            return retList;
        }

        /// <summary>
        /// Selection sort by X: it repeatedly moves the leftmost rectangle into the result, so it
        /// is quadratic and empties the input list. Among equal X values the earlier entry goes
        /// first.
        /// </summary>
        private static List<Rectangle> sortVerticalLineList(List<Rectangle> lineList)
        {
            List<Rectangle> sortedList = new List<Rectangle>();

            while (lineList.Count > 0)
            {
                Rectangle line = getMinXCoordLine(lineList);
                sortedList.Add(line);
                lineList.Remove(line);
            }
            return sortedList;
        }

        /// <summary>
        /// The empty-list branch returns a zero rectangle; the sort loops never reach it, because
        /// they stop once the list is empty.
        /// </summary>
        private static Rectangle getMinXCoordLine(List<Rectangle> list)
        {
            if (list.Count == 0)
            {
                return new Rectangle(0, 0, 0, 0);
            }

            Rectangle retLine = list[0];
            for (int i = 1; i < list.Count; i++)
            {
                Rectangle curLine = list[i];
                if (curLine.X < retLine.X)
                {
                    retLine = curLine;
                }
            }

            return retLine;
        }


        private static Rectangle getMinYCoordLine(List<Rectangle> list)
        {
            if (list.Count == 0)
            {
                return new Rectangle(0, 0, 0, 0);
            }

            Rectangle retLine = list[0];
            for (int i = 1; i < list.Count; i++)
            {
                Rectangle curLine = list[i];
                if (curLine.Y < retLine.Y)
                {
                    retLine = curLine;
                }
            }

            return retLine;
        }

        /// <summary>
        /// The same selection sort by Y, used for horizontal lines, and it likewise empties its
        /// input.
        /// </summary>
        private static List<Rectangle> sortHorizonLineList(List<Rectangle> lineList)
        {
            List<Rectangle> sortedList = new List<Rectangle>();

            while (lineList.Count > 0)
            {
                Rectangle line = getMinYCoordLine(lineList);
                sortedList.Add(line);
                lineList.Remove(line);
            }
            return sortedList;
        }
    }
}
