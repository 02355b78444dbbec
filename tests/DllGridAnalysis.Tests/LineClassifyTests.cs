/*
 * Tests how LineClassify groups line pieces and builds cells, and how VirtualGridAnalysis finds
 * blank lines around content and merges runs of close lines. Each test builds a few rectangles or
 * a small image by hand and pins the exact rectangles that come out.
 */
using System.Collections.Generic;
using System.Drawing;
using DllBasicStruct;
using Xunit;

namespace DllGridAnalysis.Tests
{
    public class LineClassifyTests
    {
        [Fact]
        public void stackedPiecesGroupIntoGridLinesAndGroupsUnderTheValveAreDropped()
        {
            // The pieces at y 10 and 14 overlap along x with 2 empty rows between them; the piece
            // at y 40 stands alone. The verticals repeat this pattern along x.
            List<Rectangle> horizons = new List<Rectangle> { new Rectangle(10, 10, 100, 2), new Rectangle(10, 14, 100, 2), new Rectangle(10, 40, 100, 2) };
            List<Rectangle> verticals = new List<Rectangle> { new Rectangle(10, 10, 2, 100), new Rectangle(14, 10, 2, 100), new Rectangle(40, 10, 2, 100) };

            // The two stacked pieces merge into one line from y 10 to 16, 6 tall, and the lone
            // piece at y 40 leaves no line in the result.
            Assert.Equal(new[] { new Rectangle(10, 10, 100, 6) }, LineClassify.getAllLineList(LineClassify.getHorizonGridLineGroup(horizons, 250, 5)));
            Assert.Equal(new[] { new Rectangle(10, 10, 6, 100) }, LineClassify.getAllLineList(LineClassify.getVerticalGridLineGroup(verticals, 250, 5)));
        }

        [Fact]
        public void aPieceIsHorizontalOverThreeToOneAndVerticalUnderOneToThree()
        {
            // At 7×2 the ratio is 3.5, over three to one, so the piece counts as horizontal; at
            // 5×10 the ratio is only one to two, so that piece is not vertical.
            List<Rectangle> wide = new List<Rectangle> { new Rectangle(0, 0, 7, 2) };
            List<Rectangle> halfAsWide = new List<Rectangle> { new Rectangle(0, 0, 5, 10) };

            Assert.Single(LineClassify.getHorizonGridLineGroup(wide, 0, 5));
            Assert.Empty(LineClassify.getVerticalGridLineGroup(halfAsWide, 0, 5));
        }

        [Fact]
        public void getSpaceListMakesCellsShrunkByTwoOnEverySide()
        {
            // The lines are given out of order: y 50 before 20 and x 60 before 10.
            List<Rectangle> horizons = new List<Rectangle> { new Rectangle(0, 50, 100, 1), new Rectangle(0, 20, 100, 1) };
            List<Rectangle> verticals = new List<Rectangle> { new Rectangle(60, 0, 1, 100), new Rectangle(10, 0, 1, 100) };

            // The cell between x 10 and 60 and between y 20 and 50 is moved in by 2 on each side:
            // (12, 22, 46, 26).
            Assert.Equal(new[] { new Rectangle(12, 22, 46, 26) }, LineClassify.getSpaceList(horizons, verticals));
        }

        [Fact]
        public void blankLinesRunAroundABlockOfContent()
        {
            Bitmap image = new Bitmap(60, 60);
            // The new bitmap is transparent, so a 12×12 white block covering x and y 24 to 35 is
            // the only content.
            Graphics.FromImage(image).FillRectangle(Brushes.White, 24, 24, 12, 12);
            bool[,] map = VirtualGridAnalysis.genAroundExistPointMap(image);

            List<Line> horizons = VirtualGridAnalysis.getAllHorizonBlankLine(map, image, 15);
            List<Line> verticals = VirtualGridAnalysis.getAllVerticalBlankLine(map, image, 15);

            // The blank row at y 30 breaks around the block: it runs from x 0 to 18, which stops 6
            // pixels before the block, and resumes at 36, right at the block's edge, up to 57.
            Assert.Equal(new[] { new Rectangle(0, 30, 18, 0), new Rectangle(36, 30, 21, 0) }, horizons.FindAll(l => l.y == 30).ConvertAll(l => l.rect));
            Assert.Equal(new[] { new Rectangle(30, 0, 0, 18), new Rectangle(30, 36, 0, 21) }, verticals.FindAll(l => l.x == 30).ConvertAll(l => l.rect));
            // The row at y 0 and the column at x 57 run from 0 to 57, three pixels short of the
            // 60-pixel edge.
            Assert.Contains(horizons, l => l.rect == new Rectangle(0, 0, 57, 0));
            Assert.Contains(verticals, l => l.rect == new Rectangle(57, 0, 0, 57));
        }

        [Fact]
        public void combineHorizonLineAveragesMoreThanLineCountValveEvenlySpacedLines()
        {
            List<Line> lines = new List<Line>();
            for (int y = 10; y <= 40; y += 10)
            {
                lines.Add(new Line(new Rectangle(5, y, 100, 1)));
            }
            lines.Add(new Line(new Rectangle(5, 200, 100, 1)));

            // A copy is passed so that the second call still starts from all five lines, whatever
            // this call does to its list.
            List<Line> combined = VirtualGridAnalysis.combineHorizonLine(new List<Line>(lines), 3, 15, 10, 10);

            // With a line count valve of 3, the four evenly spaced lines merge into one at their
            // mean y, (10+20+30+40)/4 = 25, and the line at 200 is dropped.
            Assert.Equal(new[] { new Rectangle(5, 25, 100, 1) }, combined.ConvertAll(l => l.rect));
            // With a valve of 4, four lines are not more than the valve, so nothing is made.
            Assert.Empty(VirtualGridAnalysis.combineHorizonLine(lines, 4, 15, 10, 10));
        }

        [Fact]
        public void combineVerticalLineAveragesMoreThanLineCountValveLinesSideBySide()
        {
            List<Line> lines = new List<Line>();
            for (int x = 10; x <= 40; x += 10)
            {
                lines.Add(new Line(new Rectangle(x, 5, 1, 100)));
            }
            lines.Add(new Line(new Rectangle(200, 5, 1, 100)));

            List<Line> combined = VirtualGridAnalysis.combineVerticalLine(lines, 3, 15, 10, 5, null, false, false);

            Assert.Equal(new[] { new Rectangle(25, 5, 1, 100) }, combined.ConvertAll(l => l.rect));
        }
    }
}
