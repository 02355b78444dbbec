/*
 * Rebuilds an image from small regions only. Canny edges are inverted and split into rectangles,
 * and those rectangles are filtered by size against one fifth of the image width and height. The
 * kept regions are then copied from the original onto a canvas filled with the detected background
 * colour.
 */
using System.Collections.Generic;
using DllImageUtil;
using System.Drawing;
using Rect;

namespace DllGridAnalysis
{
    public class RemoveGridUtil
    {
        /// <summary>
        /// 移除背景网格线
        /// </summary>
        /// <param name="bmp"></param>
        /// <returns></returns>
        public static Bitmap removeGrid(Bitmap bmp)
        {
            CannyEdgeDetectionCSharp.CannyFast canny = new CannyEdgeDetectionCSharp.CannyFast(bmp, 50, 30, 5, 1.0f);
            Bitmap bmpEdge = canny.DisplayImage(canny.EdgeMap);
            bmpEdge = ImageUtil.antiColor(bmpEdge);
            DllSplitImage.ImageProcess ip = new DllSplitImage.ImageProcess();
            List<Rectangle> rectList = ip.splitImage(bmpEdge);
            // Bounds are 0 and a fifth of the image size in each direction; regions dropped here
            // are never copied back.
            rectList = RectFilter.filterWidth(rectList, 0, bmp.Width / 5);
            rectList = RectFilter.filterHeight(rectList, 0, bmp.Height / 5);
            Bitmap fResImage = new Bitmap(bmp.Width, bmp.Height);

            Color backColor = ImageUtil.getBackColor(bmp);
            Graphics g = Graphics.FromImage(fResImage);
            SolidBrush brush = new SolidBrush(backColor);
            // Filling the whole canvas first means every pixel outside the copied rectangles shows
            // the background colour.
            g.FillRectangle(brush, new Rectangle(0,0, bmp.Width,bmp.Height));
            for (int i = 0; i < rectList.Count; i++)
            {
                Bitmap tImage = ImageUtil.copyImage(bmp,rectList[i]);
                g.DrawImage(tImage, rectList[i]);
                tImage.Dispose();
            }
            brush.Dispose();
            g.Dispose();
            return fResImage;
        }
    }
}
