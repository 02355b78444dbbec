using System.Drawing;

namespace DllBlockAnalysis
{
    /// <summary>
    /// The pixels of an image as a grey map: 0 where a pixel is dark, (R + G + B) / 3 below 128,
    /// and 255 elsewhere.
    /// </summary>
    public class Board
    {
        public int width;
        public int height;
        public int[,] greyMap;

        /// <summary>
        /// True where the grey map is 0; empty until drawBlockedState is called.
        /// </summary>
        public bool[,] blockedMap;

        public Board(Bitmap bmp)
        {
            width = bmp.Width;
            height = bmp.Height;
            greyMap = new int[width, height];
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    Color c = bmp.GetPixel(x, y);
                    greyMap[x, y] = (c.R + c.G + c.B) / 3 < 128 ? 0 : 255;
                }
            }
        }

        public void drawBlockedState()
        {
            blockedMap = new bool[width, height];
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    blockedMap[x, y] = greyMap[x, y] == 0;
                }
            }
        }
    }
}
