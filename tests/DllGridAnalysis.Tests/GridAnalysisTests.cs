/*
 * Checks the grid-finding routines on pages drawn by Pages. A grid of 2-pixel black lines is
 * either passed in as drawn or first turned into Canny edges, and the found line positions, cells
 * and yes/no answers are compared with the drawn coordinates. Smaller tests feed hand-built
 * rectangles to SplitSpace, combineLine, combineLine_slow and LineAnalysis.filterLine and pin
 * their exact output. The last test checks that RemoveGridUtil.removeGrid repaints the grid in the
 * page's background colour and leaves a mark that touches no line.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using DllSplitImage;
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
            Bitmap edges = Pages.Edges(Pages.Grid(400, 300, columns, rows));
            List<Rectangle> cells, horizons, verticals;
            // All three lists come back through out parameters; only the Y of each horizon and the
            // X of each vertical are compared with the drawn positions.
            GridAnalysis.getGridLine(edges, out cells, out horizons, out verticals);

            AssertLinesAt(rows, horizons.ConvertAll(h => h.Y));
            AssertLinesAt(columns, verticals.ConvertAll(v => v.X));
            // Neighbouring drawn lines are 100 and 70 apart, so a cell wider than 80 and taller
            // than 60 can only be a whole cell found between neighbouring lines.
            Assert.Contains(cells, c => c.Width > 80 && c.Height > 60);

            List<Rectangle> handedOnCells;
            // The instance method on ImageProcess must return exactly the same cells, in the same
            // order, as the static call.
            new ImageProcess().getGridLine(edges, out handedOnCells);
            Assert.Equal(cells, handedOnCells);
        }

        /// <summary>
        /// Each drawn position has a line found near it, and each line found lies near one.
        /// </summary>
        private static void AssertLinesAt(int[] drawn, List<int> found)
        {
            // The first check fails on a missed line and the second on an extra one, each with a
            // 6-pixel tolerance.
            Assert.All(drawn, d => Assert.Contains(found, f => Math.Abs(f - d) <= 6));
            Assert.All(found, f => Assert.Contains(drawn, d => Math.Abs(f - d) <= 6));
        }

        [Fact]
        public void getGridLineDropsANearlySquareBlock()
        {
            // A new Bitmap starts transparent black, so the 5×6 white block is the only content;
            // being nearly square, it yields neither a horizontal nor a vertical line.
            Bitmap edges = new Bitmap(50, 50);
            Graphics.FromImage(edges).FillRectangle(Brushes.White, 20, 20, 5, 6);
            List<Rectangle> cells, horizons, verticals;
            GridAnalysis.getGridLine(edges, out cells, out horizons, out verticals);

            Assert.Empty(horizons);
            Assert.Empty(verticals);
        }

        [Fact]
        public void checkAnyImageGridExistFindsADrawnGrid()
        {
            // The grid is found on the drawn page itself, without edge detection.
            Assert.True(GridAnalysis.checkAnyImageGridExist(Pages.Grid(400, 300, columns, rows)));
        }

        [Fact]
        public void checkAnyImageGridExistRejectsABlankPageAndAStripOverTenTimesWiderThanTall()
        {
            // Twenty columns at x 10, 60, … 960 and rows at y 5, 50 and 95 draw the same grid on
            // both strip pages.
            int[] stripColumns = new int[20];
            for (int i = 0; i < stripColumns.Length; i++)
            {
                stripColumns[i] = 10 + 50 * i;
            }
            int[] stripRows = { 5, 50, 95 };

            Assert.False(GridAnalysis.checkAnyImageGridExist(Pages.Blank(400, 300)));
            // The drawn grid is the same on both pages; only the page width differs. A 1000×100
            // page has a ratio of exactly 10 and is accepted, while a 1010×100 page has 10.1 and
            // is rejected.
            Assert.True(GridAnalysis.checkAnyImageGridExist(Pages.Grid(1000, 100, stripColumns, stripRows)));
            Assert.False(GridAnalysis.checkAnyImageGridExist(Pages.Grid(1010, 100, stripColumns, stripRows)));
        }

        [Fact]
        public void checkGridExistTellsTheEdgesOfAGridFromThoseOfOneBox()
        {
            Bitmap box = Pages.Blank(400, 300);
            // A solid box gives one closed edge outline, while the 4-by-4 grid of lines gives nine
            // cells; checkGridExist must accept only the grid.
            Graphics.FromImage(box).FillRectangle(Brushes.Black, 100, 80, 200, 140);

            Assert.True(GridAnalysis.checkGridExist(Pages.Edges(Pages.Grid(400, 300, columns, rows))));
            Assert.False(GridAnalysis.checkGridExist(Pages.Edges(box)));
        }

        [Fact]
        public void SplitSpaceMakesTheCellsBetweenNeighbouringLinesAndNoneFromOneLine()
        {
            // The lines have zero thickness, so only the Y of each horizon and the X of each
            // vertical bound the cells.
            List<Rectangle> horizons = new List<Rectangle> { new Rectangle(0, 10, 100, 0), new Rectangle(0, 40, 100, 0), new Rectangle(0, 90, 100, 0) };
            List<Rectangle> verticals = new List<Rectangle> { new Rectangle(5, 0, 0, 100), new Rectangle(60, 0, 0, 100) };
            List<Rectangle> threeVerticals = new List<Rectangle>(verticals) { new Rectangle(80, 0, 0, 100) };

            // Horizons at y 10, 40 and 90 and verticals at x 5 and 60 give two cells, each 55
            // wide: one 30 tall from y 10 and one 50 tall from y 40.
            Assert.Equal(new[] { new Rectangle(5, 10, 55, 30), new Rectangle(5, 40, 55, 50) }, GridAnalysis.SplitSpace(horizons, verticals));
            // With verticals at 5, 60 and 80, the cell between 60 and 80 is expected before the
            // one between 5 and 60, so the order of the result is pinned too.
            Assert.Equal(new[] { new Rectangle(60, 10, 20, 30), new Rectangle(5, 10, 55, 30) }, GridAnalysis.SplitSpace(horizons.GetRange(0, 2), threeVerticals));
            // A single horizon bounds no cell, whatever verticals are given.
            Assert.Empty(GridAnalysis.SplitSpace(horizons.GetRange(0, 1), threeVerticals));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void combineLineJoinsOnlyCloseCollinearPieces(bool slow)
        {
            // A horizontal piece 40 wide and 2 tall, ending at x 50.
            Rectangle piece = new Rectangle(10, 10, 40, 2);

            // The second piece starts at x 53, which leaves a 3-pixel gap within the valve of 5,
            // so the two join into one piece from x 10 to 93, 83 wide.
            Assert.Equal(new[] { new Rectangle(10, 10, 83, 2) }, Combine(slow, piece, new Rectangle(53, 10, 40, 2)));
            // Farther apart than the valve, at another angle, and a join that would slant.
            Assert.Equal(2, Combine(slow, piece, new Rectangle(58, 10, 40, 2)).Count);
            // This piece is 2 wide and 40 tall, so it runs the other way even though the gap is
            // only 2 pixels.
            Assert.Equal(2, Combine(slow, piece, new Rectangle(52, 12, 2, 40)).Count);
            // This piece has the same size and a 2-pixel gap but sits 4 pixels lower, so joining
            // the two would make a slanted piece.
            Assert.Equal(2, Combine(slow, piece, new Rectangle(52, 14, 40, 2)).Count);
            // A gap within the valve but large beside short pieces.
            Assert.Equal(2, Combine(slow, new Rectangle(10, 10, 10, 1), new Rectangle(23, 10, 10, 1)).Count);
        }

        private static List<Rectangle> Combine(bool slow, Rectangle piece1, Rectangle piece2)
        {
            List<Rectangle> pieces = new List<Rectangle> { piece1, piece2 };
            // Both variants get the same two pieces and the valve of 5; only combineLine also
            // takes the 400×300 image size.
            return slow ? GridAnalysis.combineLine_slow(pieces, 5) : GridAnalysis.combineLine(400, 300, pieces, 5);
        }

        [Fact]
        public void filterLineDropsBoxesExactlyAtItsLimits()
        {
            // The 5×0 and 20000×0 boxes sit exactly on the limits of 5 and 20000 and are dropped.
            // The 3×3 box and the 19999-tall box stay, so a box exactly at a limit is excluded.
            List<Rectangle> boxes = new List<Rectangle> { new Rectangle(0, 0, 5, 0), new Rectangle(0, 0, 3, 3), new Rectangle(0, 0, 0, 19999), new Rectangle(0, 0, 20000, 0) };

            Assert.Equal(new[] { boxes[1], boxes[2] }, LineAnalysis.filterLine(boxes, 5, 20000));
        }

        [Fact]
        public void removeGridPaintsTheGridInTheBackgroundColourAndKeepsAMark()
        {
            Bitmap page = new Bitmap(400, 300);
            Graphics g = Graphics.FromImage(page);
            // The background is light yellow, not white, so the repainted grid must take the
            // page's own colour.
            g.Clear(Color.LightYellow);
            Pages.Grid(page, columns, rows);
            // A 6×6 black mark at (90,70) lies inside the first cell, which spans x 52 to 150 and
            // y 42 to 110, and touches no line.
            g.FillRectangle(Brushes.Black, 90, 70, 6, 6);

            Bitmap result = RemoveGridUtil.removeGrid(page);

            // (100,40) lies on the top row line and (150,200) on the column at x 150; both must
            // become background, while (92,72) inside the mark stays black.
            Assert.Equal(Color.LightYellow.ToArgb(), result.GetPixel(100, 40).ToArgb());
            Assert.Equal(Color.LightYellow.ToArgb(), result.GetPixel(150, 200).ToArgb());
            Assert.Equal(Color.Black.ToArgb(), result.GetPixel(92, 72).ToArgb());
        }
    }
}
