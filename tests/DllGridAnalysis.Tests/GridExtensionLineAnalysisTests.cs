/*
 * Tests the extension-line filter of GridExtensionLineAnalysis and its neighbour searches, plus
 * RectifyWrongGridLine.getNoGridRectFromGridList. The main test draws five pixel blocks onto a
 * blank page, stores each block's pixels in DetailRectUtil.detailRectListMap under a page key, and
 * checks which of their bounding rectangles filterGridLine keeps. The other tests check the debug
 * image written by filterGridLine_notFinish, which pieces count as close beside or below a line,
 * and when a grid rectangle is returned for touching a column of rectangles.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using DllBasicStruct;
using DllBlockAnalysis;
using DllDetailRect;
using DllGetPara;
using DllSplitImage;
using Xunit;
using Extension = GridExtensionLineAnalysis.GridExtensionLineAnalysis;

namespace DllGridAnalysis.Tests
{
    public class GridExtensionLineAnalysisTests
    {
        [Fact]
        public void filterGridLineTakesOutASparseCombAndThePieceBelowItsFreeEnd()
        {
            // A spine at y 100 from x 50 to 300 with teeth hanging from x 50 to 210, so the spine
            // ends free at x 300; a short wide piece lies 2 pixels below that end.
            List<POS> comb = Pixels(new Rectangle(50, 100, 251, 1));
            // Five teeth, at x 50, 90, 130, 170 and 210, each 60 tall from y 101. They leave the
            // spine bare from x 211 to its end at 300.
            for (int x = 50; x <= 210; x += 40)
            {
                comb.AddRange(Pixels(new Rectangle(x, 101, 1, 60)));
            }
            // The piece covers x 280 to 299 and y 103 to 104, so it lies under the spine's free
            // end with rows 101 and 102 empty between them.
            List<POS> pieceBelowEnd = Pixels(new Rectangle(280, 103, 20, 2));
            List<POS> dense = Pixels(new Rectangle(50, 200, 160, 20));
            // A hollow outline 160×80, from (220,180) to (379,259), built from four 1-pixel sides.
            List<POS> outline = Pixels(new Rectangle(220, 180, 160, 1), new Rectangle(220, 259, 160, 1), new Rectangle(220, 181, 1, 78), new Rectangle(379, 181, 1, 78));
            List<POS> unrelated = Pixels(new Rectangle(50, 270, 60, 2));

            Bitmap page = Pages.Blank(400, 300);
            List<Rectangle> rects = new List<Rectangle>();
            List<DetailRect> detailRects = new List<DetailRect>();
            // rects and detailRects are filled in this order, so rects[2], rects[3] and rects[4]
            // are the dense block, the outline and the unrelated bar.
            foreach (List<POS> block in new[] { comb, pieceBelowEnd, dense, outline, unrelated })
            {
                block.ForEach(p => page.SetPixel(p.iposX, p.iposY, Color.Black));
                // getBlockRect gives each block its bounding rectangle; the comb's is 251 wide
                // from x 50 and 61 tall from y 100.
                rects.Add(ImageProcess.getBlockRect(block));
                detailRects.Add(new DetailRect { pointList1 = block });
            }
            // The blocks are stored under the same key that is passed to filterGridLine below.
            DetailRectUtil.detailRectListMap["comb page"] = detailRects;

            List<Rectangle> kept = Extension.filterGridLine(new Board(page), "comb page", rects, rects, null, false, false);

            // Only the comb and the piece under its free end are removed; the other three stay in
            // their original order.
            Assert.Equal(new[] { rects[2], rects[3], rects[4] }, kept);
        }

        /// <summary>
        /// Adds one POS for each pixel of each part, row by row and left to right; Right and Bottom
        /// are not included.
        /// </summary>
        private static List<POS> Pixels(params Rectangle[] parts)
        {
            List<POS> pixels = new List<POS>();
            foreach (Rectangle part in parts)
            {
                for (int y = part.Top; y < part.Bottom; y++)
                {
                    for (int x = part.Left; x < part.Right; x++)
                    {
                        pixels.Add(new POS(x, y));
                    }
                }
            }
            return pixels;
        }

        [Fact]
        public void filterGridLine_notFinishDrawsTheTallRectanglesForDebugging()
        {
            // One rectangle, 2 wide and 7 tall.
            List<Rectangle> rects = new List<Rectangle> { new Rectangle(10, 10, 2, 7) };

            // The method returns the very list it was given, and the image it draws is read back
            // below.
            Assert.Same(rects, Extension.filterGridLine_notFinish(null, "none", rects, rects, null, false, false));
            // The image is read from GetPara.getDebugDir() under a fixed file name; the
            // rectangle's top-left corner at (10,10) must be red.
            using (Bitmap shown = new Bitmap(Path.Combine(GetPara.getDebugDir(), "1_1_after_getVerticalLine.png")))
            {
                Assert.Equal(Color.Red.ToArgb(), shown.GetPixel(10, 10).ToArgb());
            }
        }

        [Fact]
        public void distanceListsFindOnlyThinPiecesCloseBesideOrBelow()
        {
            List<Rectangle> besideList = new List<Rectangle> { new Rectangle(105, 110, 5, 13), new Rectangle(104, 110, 5, 12), new Rectangle(110, 110, 2, 40) };
            List<Rectangle> belowList = new List<Rectangle> { new Rectangle(110, 105, 7, 2), new Rectangle(110, 104, 6, 2), new Rectangle(110, 110, 40, 2) };

            // The line ends at x 102. Only the 5×13 piece 3 pixels to its right is found; neither
            // the 5×12 piece one pixel nearer nor the 2×40 piece is. The below case mirrors this
            // around the bottom edge at y 102, keeping only the 7×2 piece.
            Assert.Equal(new[] { besideList[0] }, Extension.getHorizonDistanceRectList(besideList, new Rectangle(100, 100, 2, 40), 5));
            Assert.Equal(new[] { belowList[0] }, Extension.getVerticalDistanceRectList(belowList, new Rectangle(100, 100, 40, 2), 5));
        }

        [Fact]
        public void getNoGridRectFromGridListKeepsTheGridRectsTouchingAColumnOfMoreThanTenRects()
        {
            List<Rectangle> column = new List<Rectangle>();
            for (int i = 0; i < 11; i++)
            {
                // Eleven 20×10 rectangles in a column: x 10 to 30, with tops from y 10 to 160 at
                // steps of 15.
                column.Add(new Rectangle(10, 10 + 15 * i, 20, 10));
            }
            // touching starts at x 30, where the column ends; away starts 70 pixels farther right.
            Rectangle touching = new Rectangle(30, 50, 40, 40);
            Rectangle away = new Rectangle(100, 50, 40, 40);

            // With eleven rectangles, only the grid rectangle that meets the column is returned.
            Assert.Equal(new[] { touching }, RectifyWrongGridLine.getNoGridRectFromGridList(new List<Rectangle> { touching, away }, column, null));
            // With ten rectangles in the column, nothing is returned.
            Assert.Empty(RectifyWrongGridLine.getNoGridRectFromGridList(new List<Rectangle> { touching }, column.GetRange(0, 10), null));
            // These rectangles still end at x 30 but are only 5 wide, and nothing is returned, so
            // the column's rectangle size matters and not only where they end.
            Assert.Empty(RectifyWrongGridLine.getNoGridRectFromGridList(new List<Rectangle> { touching }, column.ConvertAll(r => new Rectangle(25, r.Y, 5, 10)), null));
        }
    }
}
