using System;
using System.Collections.Generic;
using System.Drawing;

namespace DllImageUtil
{
    public class ImageUtil
    {
        /// <summary>
        /// Scales the image down so its longer side is maxSize; an image that fits comes back
        /// as it is.
        /// </summary>
        public static Bitmap reduceImage(Bitmap bmp, int maxSize)
        {
            int longSide = Math.Max(bmp.Width, bmp.Height);
            if (longSide <= maxSize)
            {
                return bmp;
            }
            int width = Math.Max(1, bmp.Width * maxSize / longSide);
            int height = Math.Max(1, bmp.Height * maxSize / longSide);
            return new Bitmap(bmp, width, height);
        }

        /// <summary>
        /// A new opaque image with each channel c turned into 255 - c.
        /// </summary>
        public static Bitmap antiColor(Bitmap bmp)
        {
            Bitmap result = new Bitmap(bmp.Width, bmp.Height);
            for (int y = 0; y < bmp.Height; y++)
            {
                for (int x = 0; x < bmp.Width; x++)
                {
                    Color c = bmp.GetPixel(x, y);
                    result.SetPixel(x, y, Color.FromArgb(255 - c.R, 255 - c.G, 255 - c.B));
                }
            }
            return result;
        }

        /// <summary>
        /// Sets about one pixel in ten, picked at random, to black, and returns the same image.
        /// </summary>
        public static Bitmap randomRemoveSomePoint(Bitmap bmp)
        {
            Random random = new Random();
            for (int y = 0; y < bmp.Height; y++)
            {
                for (int x = 0; x < bmp.Width; x++)
                {
                    if (random.Next(10) == 0)
                    {
                        bmp.SetPixel(x, y, Color.Black);
                    }
                }
            }
            return bmp;
        }

        /// <summary>
        /// The colour that most pixels have.
        /// </summary>
        public static Color getBackColor(Bitmap bmp)
        {
            Dictionary<int, int> countMap = new Dictionary<int, int>();
            int backColor = 0;
            int maxCount = 0;
            for (int y = 0; y < bmp.Height; y++)
            {
                for (int x = 0; x < bmp.Width; x++)
                {
                    int argb = bmp.GetPixel(x, y).ToArgb();
                    int count;
                    countMap.TryGetValue(argb, out count);
                    countMap[argb] = ++count;
                    if (count > maxCount)
                    {
                        maxCount = count;
                        backColor = argb;
                    }
                }
            }
            return Color.FromArgb(backColor);
        }

        public static Bitmap copyImage(Bitmap bmp, Rectangle rect)
        {
            return bmp.Clone(rect, bmp.PixelFormat);
        }
    }
}
