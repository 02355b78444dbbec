using System;
using System.Collections.Generic;
using System.Drawing;
using DllBasicStruct;
using DllBlockAnalysis;
using DllGridAnalysis;

namespace DllSplitImage
{
    public class ImageProcess
    {
        /// <summary>
        /// The same job as GridAnalysis.getGridLine, without the line lists.
        /// </summary>
        public Bitmap getGridLine(Image picbox, out List<Rectangle> splittedSpaceList)
        {
            List<Rectangle> horizonRectList;
            List<Rectangle> verticalRectList;
            return GridAnalysis.getGridLine(picbox, out splittedSpaceList, out horizonRectList, out verticalRectList);
        }

        /// <summary>
        /// The pixel box of each 8-connected group of dark pixels.
        /// </summary>
        public List<Rectangle> splitImage(Bitmap bmp)
        {
            Board board = new Board(bmp);
            BlockAnalysis bkAnl = new BlockAnalysis(board);
            int range = Math.Max(board.width, board.height);
            bool[,] doneMap = new bool[board.width, board.height];
            List<Rectangle> rectList = new List<Rectangle>();
            for (int y = 0; y < board.height; y++)
            {
                for (int x = 0; x < board.width; x++)
                {
                    if (board.greyMap[x, y] != 0 || doneMap[x, y])
                    {
                        continue;
                    }
                    List<POS> posList = bkAnl.getBlock(board, new POS(x, y), range, 0);
                    for (int i = 0; i < posList.Count; i++)
                    {
                        doneMap[posList[i].iposX, posList[i].iposY] = true;
                    }
                    rectList.Add(getBlockRect(posList));
                }
            }
            return rectList;
        }

        /// <summary>
        /// The first bright pixel in row order from lastPos on, or from (0, 0) when lastPos is
        /// null; null when there is none.
        /// </summary>
        public static POS getFirstPoint(Bitmap bmp, POS lastPos)
        {
            int startX = lastPos == null ? 0 : lastPos.iposX;
            int startY = lastPos == null ? 0 : lastPos.iposY;
            for (int y = startY; y < bmp.Height; y++)
            {
                for (int x = y == startY ? startX : 0; x < bmp.Width; x++)
                {
                    Color c = bmp.GetPixel(x, y);
                    if ((c.R + c.G + c.B) / 3 >= 128)
                    {
                        return new POS(x, y);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The pixel box of the points: a single point gives a 1x1 box.
        /// </summary>
        public static Rectangle getBlockRect(List<POS> posList)
        {
            int minX = posList[0].iposX;
            int minY = posList[0].iposY;
            int maxX = minX;
            int maxY = minY;
            for (int i = 1; i < posList.Count; i++)
            {
                POS p = posList[i];
                minX = Math.Min(minX, p.iposX);
                minY = Math.Min(minY, p.iposY);
                maxX = Math.Max(maxX, p.iposX);
                maxY = Math.Max(maxY, p.iposY);
            }
            return new Rectangle(minX, minY, maxX - minX + 1, maxY - minY + 1);
        }
    }
}
