namespace DllBasicStruct
{
    /// <summary>
    /// A crossing point of a horizontal and a vertical line.
    /// </summary>
    public class GaPoint
    {
        public int x;
        public int y;
        public Line horizonLine;
        public Line verticalLine;

        public GaPoint(int x, int y)
        {
            this.x = x;
            this.y = y;
        }
    }
}
