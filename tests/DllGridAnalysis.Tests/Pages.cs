using System.Drawing;
using CannyEdgeDetectionCSharp;

namespace DllGridAnalysis.Tests
{
    /// <summary>
    /// Draws the page images that the tests run on.
    /// </summary>
    public static class Pages
    {
        public static Bitmap Blank(int width, int height)
        {
            Bitmap page = new Bitmap(width, height);
            Graphics.FromImage(page).Clear(Color.White);
            return page;
        }

        /// <summary>
        /// 2-pixel black lines at the given columns and rows, each running from the first to the
        /// last of the other kind.
        /// </summary>
        public static Bitmap Grid(Bitmap page, int[] columns, int[] rows)
        {
            Graphics g = Graphics.FromImage(page);
            foreach (int x in columns)
            {
                g.FillRectangle(Brushes.Black, x, rows[0], 2, rows[rows.Length - 1] - rows[0] + 2);
            }
            foreach (int y in rows)
            {
                g.FillRectangle(Brushes.Black, columns[0], y, columns[columns.Length - 1] - columns[0] + 2, 2);
            }
            return page;
        }

        public static Bitmap Grid(int width, int height, int[] columns, int[] rows)
        {
            return Grid(Blank(width, height), columns, rows);
        }

        /// <summary>
        /// The Canny edges of the page, white on black, as the library's callers make them.
        /// </summary>
        public static Bitmap Edges(Bitmap page)
        {
            CannyFast canny = new CannyFast(page);
            return canny.DisplayImage(canny.EdgeMap);
        }

        /// <summary>
        /// Whether any pixel of the area has the colour.
        /// </summary>
        public static bool Painted(Bitmap image, Rectangle area, Color color)
        {
            for (int y = area.Top; y < area.Bottom; y++)
            {
                for (int x = area.Left; x < area.Right; x++)
                {
                    if (image.GetPixel(x, y).ToArgb() == color.ToArgb())
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
