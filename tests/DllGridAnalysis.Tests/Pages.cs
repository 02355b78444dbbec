using System.Drawing;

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
        public static Bitmap Grid(int width, int height, int[] columns, int[] rows)
        {
            Bitmap page = Blank(width, height);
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
    }
}
