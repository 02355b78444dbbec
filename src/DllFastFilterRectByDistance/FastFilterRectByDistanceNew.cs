using System.Collections.Generic;
using System.Drawing;

namespace DllFastFilterRectByDistance
{
    /// <summary>
    /// An index of rectangles in square buckets over the image, so that the neighbours of a
    /// rectangle are found without going through all of them. A rectangle lies in every bucket it
    /// touches; what lies outside the image goes into the border buckets.
    /// </summary>
    public class FastFilterRectByDistanceNew
    {
        private const int bucketSize = 50;
        private List<Rectangle>[,] bucketMap;

        public FastFilterRectByDistanceNew(int imgW, int imgH)
        {
            bucketMap = new List<Rectangle>[imgW / bucketSize + 1, imgH / bucketSize + 1];
            for (int i = 0; i < bucketMap.GetLength(0); i++)
            {
                for (int j = 0; j < bucketMap.GetLength(1); j++)
                {
                    bucketMap[i, j] = new List<Rectangle>();
                }
            }
        }

        public void addRect(Rectangle rect)
        {
            List<List<Rectangle>> bucketList = getBucketList(rect);
            for (int i = 0; i < bucketList.Count; i++)
            {
                bucketList[i].Add(rect);
            }
        }

        public void addRectList(List<Rectangle> rectList)
        {
            for (int i = 0; i < rectList.Count; i++)
            {
                addRect(rectList[i]);
            }
        }

        /// <summary>
        /// Removes one equal rectangle from each bucket it lies in; none there is no error.
        /// </summary>
        public void removeRect(Rectangle rect)
        {
            List<List<Rectangle>> bucketList = getBucketList(rect);
            for (int i = 0; i < bucketList.Count; i++)
            {
                bucketList[i].Remove(rect);
            }
        }

        /// <summary>
        /// The stored rectangles that come within dx across and dy down of rect. A rectangle that
        /// lies in several buckets comes back once for each.
        /// </summary>
        public List<Rectangle> getNeighbourList(Rectangle rect, int dx, int dy)
        {
            Rectangle area = Rectangle.Inflate(rect, dx, dy);
            List<Rectangle> neighbourList = new List<Rectangle>();
            List<List<Rectangle>> bucketList = getBucketList(area);
            for (int i = 0; i < bucketList.Count; i++)
            {
                for (int j = 0; j < bucketList[i].Count; j++)
                {
                    Rectangle r = bucketList[i][j];
                    if (r.X <= area.Right && area.X <= r.Right && r.Y <= area.Bottom && area.Y <= r.Bottom)
                    {
                        neighbourList.Add(r);
                    }
                }
            }
            return neighbourList;
        }

        private List<List<Rectangle>> getBucketList(Rectangle rect)
        {
            int maxI = bucketMap.GetLength(0) - 1;
            int maxJ = bucketMap.GetLength(1) - 1;
            List<List<Rectangle>> bucketList = new List<List<Rectangle>>();
            for (int i = clamp(rect.X / bucketSize, maxI); i <= clamp(rect.Right / bucketSize, maxI); i++)
            {
                for (int j = clamp(rect.Y / bucketSize, maxJ); j <= clamp(rect.Bottom / bucketSize, maxJ); j++)
                {
                    bucketList.Add(bucketMap[i, j]);
                }
            }
            return bucketList;
        }

        private static int clamp(int index, int max)
        {
            return index < 0 ? 0 : (index > max ? max : index);
        }
    }
}
