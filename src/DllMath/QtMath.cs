using System;
using System.Drawing;

namespace DllMath
{
    public class QtMath
    {
        /// <summary>
        /// The length of the box's diagonal.
        /// </summary>
        public static float getLength(Rectangle rect)
        {
            return (float)Math.Sqrt((double)rect.Width * rect.Width + (double)rect.Height * rect.Height);
        }
    }
}
