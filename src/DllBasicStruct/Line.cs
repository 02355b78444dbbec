using System.Drawing;

namespace DllBasicStruct
{
    /// <summary>
    /// A line kept as its box: p1 is the top-left corner and p2 the bottom-right one.
    /// </summary>
    public class Line
    {
        public float x;
        public float y;
        public float width;
        public float height;
        public Rectangle rect;
        public PointF p1;
        public PointF p2;

        public Line(Rectangle rect) : this((RectangleF)rect)
        {
        }

        public Line(float x1, float y1, float x2, float y2) : this(RectangleF.FromLTRB(x1, y1, x2, y2))
        {
        }

        public Line(RectangleF rectF)
        {
            x = rectF.X;
            y = rectF.Y;
            width = rectF.Width;
            height = rectF.Height;
            rect = Rectangle.Round(rectF);
            p1 = new PointF(x, y);
            p2 = new PointF(x + width, y + height);
        }

        public Rectangle getRect()
        {
            return rect;
        }
    }
}
