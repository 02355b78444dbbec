using System.Collections.Generic;
using DllBasicStruct;

namespace DllDetailRect
{
    /// <summary>
    /// The pixels of a block.
    /// </summary>
    public class DetailRect
    {
        public List<POS> pointList1 = new List<POS>();
    }
}
