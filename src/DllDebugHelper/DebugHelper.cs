using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using DllGetPara;
using Rect;

namespace DllDebugHelper
{
    /// <summary>
    /// Debug output: draws rectangles and saves the picture as a PNG.
    /// </summary>
    public class DebugHelper
    {
        private static Color[] colorList = { Color.Red, Color.Green, Color.Blue, Color.Orange, Color.Purple, Color.Brown };

        /// <summary>
        /// When either flag is set, draws the rectangles over the image in bgFileName, or over a
        /// white canvas that holds them when that file is missing.
        /// </summary>
        public static void ShowRectInGraph(string bgFileName, List<Rectangle> rectList, string stage, string name, int phase, int step, bool writePhaseLog, bool writeDetailLog, string debugDir)
        {
            if (!writePhaseLog && !writeDetailLog)
            {
                return;
            }
            List<List<Rectangle>> groupList = new List<List<Rectangle>>();
            groupList.Add(rectList);
            saveRectGroupList(bgFileName, groupList, Path.Combine(debugDir, phase + "_" + step + "_" + stage + "_" + name + ".png"));
        }

        /// <summary>
        /// The same drawing with each group in its own colour, saved in the debug folder.
        /// </summary>
        public static void showColRectList(List<List<Rectangle>> colLines, string debugBgFileName)
        {
            saveRectGroupList(debugBgFileName, colLines, Path.Combine(GetPara.getDebugDir(), "colRectList.png"));
        }

        public static void ShowThreeCombineRectInGraph(Bitmap bmp, string debugDir, Rectangle r1, Rectangle r2, Rectangle r3, int index)
        {
            if (debugDir == null)
            {
                debugDir = GetPara.getDebugDir();
            }
            Graphics g = Graphics.FromImage(bmp);
            g.DrawRectangle(new Pen(colorList[0]), r1);
            g.DrawRectangle(new Pen(colorList[1]), r2);
            g.DrawRectangle(new Pen(colorList[2]), r3);
            bmp.Save(Path.Combine(debugDir, index + ".png"), ImageFormat.Png);
        }

        private static void saveRectGroupList(string bgFileName, List<List<Rectangle>> groupList, string fileName)
        {
            Bitmap bmp;
            if (File.Exists(bgFileName))
            {
                using (Image bg = Image.FromFile(bgFileName))
                {
                    bmp = new Bitmap(bg);
                }
            }
            else
            {
                List<Rectangle> allList = new List<Rectangle>();
                for (int i = 0; i < groupList.Count; i++)
                {
                    allList.AddRange(groupList[i]);
                }
                Rectangle all = allList.Count > 0 ? RectCombine.combineRect(allList) : new Rectangle();
                bmp = new Bitmap(Math.Max(1, all.Right + 1), Math.Max(1, all.Bottom + 1));
                Graphics.FromImage(bmp).Clear(Color.White);
            }
            Graphics g = Graphics.FromImage(bmp);
            for (int i = 0; i < groupList.Count; i++)
            {
                Pen pen = new Pen(colorList[i % colorList.Length]);
                for (int j = 0; j < groupList[i].Count; j++)
                {
                    g.DrawRectangle(pen, groupList[i][j]);
                }
            }
            bmp.Save(fileName, ImageFormat.Png);
        }
    }
}
