/*
 * Tests how GaPointUtil finds crossings between horizontal and vertical lines, how SpaceAnalysis
 * builds cells from those crossings and prunes duplicate, enclosing and empty ones, and how
 * DrawingUtil paints onto the image it is given.
 */
using System.Collections.Generic;
using System.Drawing;
using DllBasicStruct;
using Xunit;

namespace DllGridAnalysis.Tests
{
    public class SpaceAnalysisTests
    {
        [Fact]
        public void getCrossPointCountsATouchedEndAndNotLinesApart()
        {
            // The horizon runs along y 50 from x 10 to its end at 110.
            Line horizon = new Line(new Rectangle(10, 50, 100, 0));

            // This vertical runs from y 0 down to 50, so it meets the horizon exactly at the
            // horizon's right end and at its own lower end.
            GaPoint touched = GaPointUtil.getCrossPoint(horizon, new Line(new Rectangle(110, 0, 0, 50)));

            Assert.Equal(new Point(110, 50), new Point(touched.x, touched.y));
            // The crossing keeps a reference to the same horizon object it was built from.
            Assert.Same(horizon, touched.horizonLine);
            // A vertical one pixel past the horizon's end, or one that stops one pixel above it at
            // y 49, gives no crossing.
            Assert.Null(GaPointUtil.getCrossPoint(horizon, new Line(new Rectangle(111, 0, 0, 100))));
            Assert.Null(GaPointUtil.getCrossPoint(horizon, new Line(new Rectangle(50, 0, 0, 49))));
        }

        [Fact]
        public void getSpaceListMakesACellWhereFourCrossingsMeet()
        {
            List<Line> horizons = new List<Line> { new Line(new Rectangle(0, 10, 100, 0)), new Line(new Rectangle(0, 50, 100, 0)) };
            // The middle vertical stops short of the lower line, so it closes no cell.
            List<Line> verticals = new List<Line> { new Line(new Rectangle(20, 0, 0, 60)), new Line(new Rectangle(50, 0, 0, 30)), new Line(new Rectangle(80, 0, 0, 60)) };

            // The list form of getCrossPoint finds every crossing, and getSpaceList turns those
            // crossings into candidate cells.
            List<Rectangle> spaces = SpaceAnalysis.getSpaceList(GaPointUtil.getCrossPoint(horizons, verticals));

            // The cell spans x 20 to 80: the middle vertical at x 50 crosses only the upper line,
            // so it does not split the cell.
            Assert.Equal(new[] { new Rectangle(20, 10, 60, 40) }, SpaceAnalysis.removeSameSpace(spaces));
        }

        [Fact]
        public void removeSameSpaceKeepsOneCopyAndRemoveHasChildSpaceDropsTheSpaceAroundAnother()
        {
            Rectangle outer = new Rectangle(0, 0, 100, 100);
            Rectangle inner = new Rectangle(10, 10, 20, 20);
            Rectangle other = new Rectangle(200, 0, 10, 10);

            // The duplicate of outer is removed, and the expected order puts inner first, unlike
            // the input.
            Assert.Equal(new[] { inner, outer }, SpaceAnalysis.removeSameSpace(new List<Rectangle> { outer, inner, outer }));
            // outer contains inner and is dropped; other lies apart and stays.
            Assert.Equal(new[] { inner, other }, SpaceAnalysis.removeHasChildSpace(new List<Rectangle> { outer, inner, other }));
            // An identical copy does not count as a child, so both copies stay.
            Assert.Equal(new[] { other, other }, SpaceAnalysis.removeHasChildSpace(new List<Rectangle> { other, other }));
        }

        [Fact]
        public void removeEmptySpaceDropsEmptySpacesWithOnePointForEachSpaceThatStays()
        {
            Bitmap image = new Bitmap(100, 100);
            // The new bitmap is transparent, so the 4×4 white block at x and y 60 to 63 is the
            // only content.
            Graphics.FromImage(image).FillRectangle(Brushes.White, 60, 60, 4, 4);
            Rectangle full = new Rectangle(50, 50, 30, 30);
            List<Point> points;

            // Only full covers the white block; the two 20×20 spaces at the left edge cover
            // nothing.
            List<Rectangle> kept = SpaceAnalysis.removeEmptySpace(new List<Rectangle> { full, new Rectangle(0, 0, 20, 20), new Rectangle(0, 50, 20, 20) }, image, out points);

            Assert.Equal(new[] { full }, kept);
            // The one point given for full is (60,60), the white block's top-left pixel.
            Assert.Equal(new[] { new Point(60, 60) }, points);
        }

        [Fact]
        public void drawingUtilPaintsOntoTheImageItIsGiven()
        {
            Bitmap image = Pages.Blank(200, 200);

            DrawingUtil.drawLine(image, new List<Line> { new Line(new Rectangle(10, 10, 100, 0)) });
            DrawingUtil.drawRect(image, new List<Rectangle> { new Rectangle(20, 100, 50, 50) });
            DrawingUtil.drawPoint(image, new List<Point> { new Point(150, 20) });
            DrawingUtil.drawGaPoint(image, new List<GaPoint> { new GaPoint(150, 100) });

            // The line turns pixel (50,10) blue, and the rectangle's left edge at x 20 turns
            // (20,120) purple. The drawn point and the GaPoint each leave blue near their position
            // and red below and to their right.
            Assert.Equal(Color.Blue.ToArgb(), image.GetPixel(50, 10).ToArgb());
            Assert.Equal(Color.Purple.ToArgb(), image.GetPixel(20, 120).ToArgb());
            Assert.True(Pages.Painted(image, new Rectangle(148, 18, 14, 14), Color.Blue));
            Assert.True(Pages.Painted(image, new Rectangle(158, 28, 40, 20), Color.Red));
            Assert.True(Pages.Painted(image, new Rectangle(148, 98, 14, 14), Color.Blue));
            Assert.True(Pages.Painted(image, new Rectangle(158, 108, 40, 20), Color.Red));
        }
    }
}
