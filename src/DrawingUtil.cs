/*
 * Renders overlays onto an existing Image: line segments, rectangle outlines, and points marked
 * with a small circle and labelled with their coordinates. Each method opens a Graphics on the
 * image and draws every list item with one pen. It then disposes the pen and the Graphics, so the
 * image is changed in place and nothing is returned.
 */
using System.Drawing;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections.Generic;
using System.IO.Compression;
using DllBasicStruct;

namespace DllGridAnalysis
{
    public class DrawingUtil
    {
        /// <summary>
        /// Draws each Line from p1 to p2 with a one-pixel blue pen; an empty list leaves the image
        /// untouched.
        /// </summary>
        public static void drawLine(Image image, List<Line> lineList)
        {
            // 建立一個畫布
            Graphics canvas = Graphics.FromImage(image);

            // 藍色畫筆，用於繪製線段
            Pen pen = new Pen(Color.Blue);

            // 繪製線段
            for (int i = 0; i < lineList.Count; i++)
            {
                Line line = lineList[i];
                canvas.DrawLine(pen, line.p1.X, line.p1.Y, line.p2.X, line.p2.Y);
            }
            pen.Dispose();
            canvas.Dispose();
        }

        public static void drawRect(Image image, List<Rectangle> spaceList)
        {
            // 建立一個畫布
            Graphics canvas = Graphics.FromImage(image);

            // 紫色畫筆，用於繪製區塊
            Pen pen = new Pen(Color.Purple);

            // A 5-pixel pen is centred on the outline, so the border also covers pixels just
            // inside and just outside each rectangle.
            pen.Width = 5.0F;
            // 繪製區塊之邊界
            for (int i = 0; i < spaceList.Count; i++)
            {
                Rectangle rect = spaceList[i];
                canvas.DrawRectangle(pen, rect);
            }
            pen.Dispose();
            canvas.Dispose();
        }

        public static void drawPoint(Image image, List<Point> pointList)
        {
            // 建立一個畫布
            Graphics canvas = Graphics.FromImage(image);

            // 藍色畫筆，用於繪製點
            Pen pen = new Pen(Color.Blue);

            // 繪製點
            for (int i = 0; i < pointList.Count; i++)
            {
                Point p = pointList[i];
                // The 10×10 arc runs from 0 to 359 degrees with its bounding box's top-left corner
                // at the point, so the mark sits below and right of the point rather than centred
                // on it.
                canvas.DrawArc(pen, p.X, p.Y, 10, 10, 0, 359);

                Font font = new Font("宋体", 13);
                // The label is the coordinates, offset by 8 pixels: a point (40,50) prints "40,50"
                // at (48,58). The font is created and disposed once per point.
                canvas.DrawString(p.X + "," + p.Y, font, Brushes.Red, new Point(p.X + 8, p.Y + 8));
                font.Dispose();
            }
            pen.Dispose();
            canvas.Dispose();
        }



        public static void drawGaPoint(Image image, List<GaPoint> pointList)
        {
            // 建立一個畫布
            Graphics canvas = Graphics.FromImage(image);

            // 藍色畫筆，用於繪製點
            Pen pen = new Pen(Color.Blue);

            // 繪製點
            for (int i = 0; i < pointList.Count; i++)
            {
                GaPoint p = pointList[i];
                // Same marking as drawPoint, but reads GaPoint's lowercase x and y fields.
                canvas.DrawArc(pen, p.x, p.y, 10, 10, 0, 359);

                Font font = new Font("宋体", 13);
                canvas.DrawString(p.x + "," + p.y, font, Brushes.Red, new Point(p.x + 8, p.y + 8));
                font.Dispose();
            }
            pen.Dispose();
            canvas.Dispose();
        }

    }
}
