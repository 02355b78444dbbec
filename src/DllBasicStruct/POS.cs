namespace DllBasicStruct
{
    /// <summary>
    /// A pixel position.
    /// </summary>
    public class POS
    {
        public int iposX;
        public int iposY;

        public POS(int x, int y)
        {
            iposX = x;
            iposY = y;
        }
    }
}
