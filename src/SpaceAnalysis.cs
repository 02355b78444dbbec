/*
 * Builds and prunes candidate cell spaces. getSpaceList pairs intersection points whose other two
 * corners also lie on crossing lines. removeSameSpace drops duplicates, and removeHasChildSpace
 * drops outer rectangles that contain smaller ones. removeEmptySpace uses CheckSapceEmpty to drop
 * spaces with no bright pixel and reports one content point per surviving space. Each remove
 * method changes the passed list in place and returns that same list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using GridExtensionLineAnalysis;
using DllImageUtil;
using DllBasicStruct;

namespace DllGridAnalysis
{
    public class SpaceAnalysis
    {
        /// <summary>
        /// 过滤掉空白的空间
        /// </summary>
        /// <param name="spaceList"></param>
        /// <param name="image"></param>
        /// <returns></returns>
        public static List<Rectangle> removeEmptySpace(List<Rectangle> spaceList, Image image, out List<Point> notEmptyPointList)
        {
            Console.WriteLine("开始移除空白空间");
            Console.WriteLine("共有待处理空间个数：" + spaceList.Count);
            Bitmap bitmap= new Bitmap(image);
            bool flag;
            // Passes repeat until one of them removes nothing. In that last pass every remaining
            // space was checked and found non-empty, so notEmptyPointList ends with one point per
            // returned space, in list order. The list is rebuilt at the start of each pass.
            do
            {
                notEmptyPointList = new List<Point>();
                flag = false;
                for (int i = 0; i < spaceList.Count; i++)
                {
                    Rectangle rect = spaceList[i];
                    Point notEmptyPoint;
                    bool emptySpace = CheckSapceEmpty(bitmap, rect, out notEmptyPoint);
                    if (emptySpace)
                    {
                        spaceList.Remove(rect);
                        flag = true;
                    }
                    else
                    {
                        notEmptyPointList.Add(notEmptyPoint);
                    }

                }
            } while (flag);
            bitmap.Dispose();
          
            return spaceList;
        }



        /// <summary>
        /// 过滤掉重复的空间
        /// </summary>
        /// <param name="spaceList"></param>
        /// <returns></returns>
        public static List<Rectangle> removeSameSpace(List<Rectangle> spaceList)
        {
            bool removed;
            do
            {
                removed = false;
                // After a removal the scan restarts from the beginning, so no index refers to a
                // shifted list.
                for (int i = 0; i < spaceList.Count && !removed; i++)
                {
                    Rectangle rect1 = spaceList[i];
                    for (int j = i + 1; j < spaceList.Count; j++)
                    {
                        Rectangle rect2 = spaceList[j];
                        // When a later rect matches, index i holds the first occurrence, because
                        // earlier ones were already compared with every later one. Removing rect1
                        // deletes that first copy and keeps the later one.
                        if (rect1.Width == rect2.Width && rect1.Height == rect2.Height && rect1.X == rect2.X && rect1.Y == rect2.Y)
                        {
                            spaceList.Remove(rect1);
                            removed = true;
                            break;
                        }
                    }
                }
            } while (removed);
            return spaceList;
        }

        /// <summary>
        /// 判断空间是否为空，如果非空，返回false,并且返回第一个被检测到非空的位置,如果空返回true
        /// </summary>
        /// <param name="?"></param>
        /// <param name="rect"></param>
        /// <returns></returns>
        public static bool CheckSapceEmpty(Bitmap image, Rectangle rect, out Point notEmptyPoint)
        {
            // Zero-size spaces are empty, and their corner is the reported point.
            if (rect.Width == 0 || rect.Height == 0)
            {
                notEmptyPoint = new Point(rect.X, rect.Y);
                return true;
            }
            else if (rect.Width > 300 || rect.Height > 300)//宽度或高度太大
            {
                // Spaces over 300 pixels in either direction are not scanned and count as not
                // empty, reporting their top-left corner.
                notEmptyPoint = new Point(rect.X, rect.Y);
                Console.WriteLine("宽度或高度大于300的空间，不判断，直接认为不空");
                return false;
            }
            else
            {
                // Scans inside a 3-pixel margin, column by column, so the returned point is the
                // topmost content pixel in the leftmost column that holds one. Example: a 10x10
                // space scans x and y from +3 to +6. A space 6 pixels or less across in either
                // direction, or with a negative size, scans nothing and is reported empty.
                for (int i = rect.X + 3; i < rect.X + rect.Width - 3; i++)
                {
                    for (int j = rect.Y + 3; j < rect.Y + rect.Height - 3; j++)
                    {
                        Color color = image.GetPixel(i, j);

                        int colNum = color.R + color.B + color.G;
                        // Content means R+G+B above 100, so pixels near black count as blank.
                        if (colNum > 100)
                        {
                            notEmptyPoint = new Point(i, j);
                            return false;
                        }
                    }
                }
                notEmptyPoint = new Point(-1, -1);
                return true;
            }
        }
        /// <summary>
        /// 过滤掉有子的空间
        /// </summary>
        /// <param name="spaceList"></param>
        /// <returns></returns>
        public static List<Rectangle> removeHasChildSpace(List<Rectangle> spaceList)
        {
            bool removed;
            do
            {
                removed = false;
                // As in removeSameSpace, each removal restarts the scan. Of a containing pair, the
                // outer rect is removed, so the innermost spaces remain. Example: (0,0,10,10) and
                // (2,2,5,5) leave only (2,2,5,5).
                for (int i = 0; i < spaceList.Count && !removed; i++)
                {
                    Rectangle rect2 = spaceList[i];
                    for (int j = i + 1; j < spaceList.Count; j++)
                    {
                        Rectangle rect1 = spaceList[j];
                        bool flag = rectOneContainRectTwo(rect2, rect1);
                        if (flag)
                        {
                            spaceList.Remove(rect2);
                            removed = true;
                            break;
                        }
                        flag = rectOneContainRectTwo( rect1,rect2);
                        if (flag)
                        {
                            spaceList.Remove(rect1);
                            removed = true;
                            break;
                        }

                    }

                }
            } while (removed);
            return spaceList;
        }

        private static bool rectOneContainRectTwo(Rectangle rect1,Rectangle rect2)
        {
            // Edges are inclusive and rect2 must be strictly narrower or shorter, so identical
            // rectangles do not contain each other and are left to removeSameSpace.
            if ((rect2.Width < rect1.Width || rect2.Height < rect1.Height)
                                     && rect1.X <= rect2.X
                                     && rect1.Y <= rect2.Y
                                     && rect1.X + rect1.Width >= rect2.X + rect2.Width
                                     && rect1.Y + rect1.Height >= rect2.Y + rect2.Height)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 根据交叉点获取全部矩形空间
        /// </summary>
        /// <param name="gaPointList"></param>
        /// <returns></returns>
        public static List<Rectangle> getSpaceList(List<GaPoint> gaPointList)
        {
            List<Rectangle> spaceList = new List<Rectangle>();
            for (int i = 0; i < gaPointList.Count; i++)
            {
                GaPoint point1 = gaPointList[i];
                for (int j = i + 1; j < gaPointList.Count; j++)
                {
                    GaPoint point2 = gaPointList[j];
                    // Points sharing an x or a y cannot be opposite corners of a box with area.
                    if (point1.x == point2.x || point1.y == point2.y)
                    {
                        continue;
                    }
                    // The other two corners must exist: point1's horizontal line must cross
                    // point2's vertical line, and point2's horizontal line must cross point1's
                    // vertical line. A null from getCrossPoint rejects the pair. Every pair is
                    // tested, so the work grows with the square of the point count.
                    GaPoint crossPoint1 = GaPointUtil.getCrossPoint(point1.horizonLine, point2.verticalLine);
                    GaPoint crossPoint2 = GaPointUtil.getCrossPoint(point2.horizonLine, point1.verticalLine);
                    if (crossPoint1 != null && crossPoint2 != null)
                    {
                        int x1 = point1.x;
                        int y1 = point1.y;
                        int x2 = point2.x;
                        int y2 = point2.y;
                        Rectangle rect = genRect(x1, y1, x2, y2);
                        spaceList.Add(rect);
                    }
                }

            }
            return spaceList;
        }

        private static Rectangle genRect(int x1, int y1, int x2, int y2)
        {
            // Orders the two corners. Example: (10,40) and (30,20) give x 10, y 20, width 20 and
            // height 20.
            int width = Math.Abs(x1 - x2);
            int height = Math.Abs(y1 - y2);
            int x = x1 < x2 ? x1 : x2;
            int y = y1 < y2 ? y1 : y2;
            return new Rectangle(x, y, width, height);
        }
    }
}
