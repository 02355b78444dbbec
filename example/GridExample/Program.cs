using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using CannyEdgeDetectionCSharp;
using DllGridAnalysis;

namespace GridExample
{
    /// <summary>
    /// Runs the library on a page image: says whether it holds a grid, prints the grid's lines and
    /// cell count, and saves grid-lines.png and no-grid.png in the current folder.
    /// </summary>
    public class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("usage: mono GridExample.exe page.png");
                return 1;
            }
            Bitmap page = new Bitmap(args[0]);
            Console.WriteLine("grid exists: " + GridAnalysis.checkAnyImageGridExist(page));

            CannyFast canny = new CannyFast(page);
            List<Rectangle> cells, horizons, verticals;
            Bitmap drawing = GridAnalysis.getGridLine(canny.DisplayImage(canny.EdgeMap), out cells, out horizons, out verticals);
            Console.WriteLine("horizontal lines: " + string.Join(" ", horizons));
            Console.WriteLine("vertical lines: " + string.Join(" ", verticals));
            Console.WriteLine("cells: " + cells.Count);

            drawing.Save("grid-lines.png", ImageFormat.Png);
            RemoveGridUtil.removeGrid(page).Save("no-grid.png", ImageFormat.Png);
            return 0;
        }
    }
}
