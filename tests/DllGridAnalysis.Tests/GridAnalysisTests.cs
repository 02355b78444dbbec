using System;
using System.Collections.Generic;
using System.Drawing;
using CannyEdgeDetectionCSharp;
using Xunit;

namespace DllGridAnalysis.Tests
{
    public class GridAnalysisTests
    {
        private static readonly int[] columns = { 50, 150, 250, 350 };
        private static readonly int[] rows = { 40, 110, 180, 250 };

        [Fact]
        public void getGridLineFindsTheDrawnRowsAndColumnsAndTheCellsBetween()
        {
            CannyFast canny = new CannyFast(Pages.Grid(400, 300, columns, rows));
            List<Rectangle> cells, horizons, verticals;
            GridAnalysis.getGridLine(canny.DisplayImage(canny.EdgeMap), out cells, out horizons, out verticals);

            AssertLinesAt(rows, horizons.ConvertAll(h => h.Y));
            AssertLinesAt(columns, verticals.ConvertAll(v => v.X));
            Assert.Contains(cells, c => c.Width > 80 && c.Height > 60);
        }

        /// <summary>
        /// Each drawn position has a line found near it, and each line found lies near one.
        /// </summary>
        private static void AssertLinesAt(int[] drawn, List<int> found)
        {
            Assert.All(drawn, d => Assert.Contains(found, f => Math.Abs(f - d) <= 6));
            Assert.All(found, f => Assert.Contains(drawn, d => Math.Abs(f - d) <= 6));
        }
    }
}
