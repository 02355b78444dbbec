using System.Collections.Generic;
using System.Drawing;

namespace DllDetailRect
{
    public class DetailRectUtil
    {
        /// <summary>
        /// The detail-rect lists of the caller, by the id it hands to the analysis.
        /// </summary>
        public static Dictionary<string, List<DetailRect>> detailRectListMap = new Dictionary<string, List<DetailRect>>();

        public static List<DetailRect> getDetailRectList(string drListId)
        {
            return detailRectListMap[drListId];
        }

        /// <summary>
        /// One DetailRect holding the pixels of every origin rectangle that lies inside rect; the
        /// pixels of originRectList[i] are in detailRectList[i].
        /// </summary>
        public static DetailRect GetDetailRectByRect(List<Rectangle> originRectList, List<DetailRect> detailRectList, Rectangle rect)
        {
            DetailRect dr = new DetailRect();
            for (int i = 0; i < originRectList.Count; i++)
            {
                if (rect.Contains(originRectList[i]))
                {
                    dr.pointList1.AddRange(detailRectList[i].pointList1);
                }
            }
            return dr;
        }
    }
}
