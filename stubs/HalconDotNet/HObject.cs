// HALCON 替身（stand-in）：图像与 XLD 轮廓对象；图像由 System.Drawing 读取。
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace HalconDotNet
{
    /// <summary>
    /// 图形对象
    /// </summary>
    public class HObject
    {
    }

    /// <summary>
    /// 图像
    /// </summary>
    public class HImage : HObject
    {
        /// <summary>
        /// Only the first contour is measured in this stub, whereas HALCON's AreaCenterXld returns
        /// one area, row, column and point order for each contour.
        /// </summary>
        internal Bitmap bitmap;

        /// <summary>
        /// 读取图像文件（经文件流读取，MONO_IOMAP 可处理反斜杠路径）
        /// </summary>
        public void ReadImage(string fileName)
        {
            bitmap = new Bitmap(new MemoryStream(File.ReadAllBytes(fileName)));
        }

        public bool IsInitialized() => bitmap != null;

        public HXLDCont FindDataCode2d(HDataCode2D dataCodeHandle, HTuple genParamName, HTuple genParamValue, out HTuple resultHandles, out HTuple decodedDataStrings)
        {
            return dataCodeHandle.FindDataCode2d(this, genParamName, genParamValue, out resultHandles, out decodedDataStrings);
        }
    }

    /// <summary>
    /// XLD 轮廓：每个轮廓是一个多边形（X 为列，Y 为行）
    /// </summary>
    public class HXLD : HObject
    {
        internal List<PointF[]> contours = new List<PointF[]>();

        public HXLD()
        {
        }

        public HXLD(HObject obj)
        {
            contours.AddRange(((HXLD)obj).contours);
        }

        /// <summary>
        /// 面积与重心（鞋带公式）；点序 positive 为屏幕上逆时针
        /// </summary>
        public HTuple AreaCenterXld(out HTuple row, out HTuple column, out HTuple pointOrder)
        {
            PointF[] p = contours[0];
            double area = 0, x = 0, y = 0;
            for (int i = 0; i < p.Length; i++)
            {
                PointF q = p[(i + 1) % p.Length];
                double cross = p[i].X * q.Y - q.X * p[i].Y;
                area += cross;
                x += (p[i].X + q.X) * cross;
                y += (p[i].Y + q.Y) * cross;
            }
            row = y / (3 * area);
            column = x / (3 * area);
            pointOrder = area < 0 ? "positive" : "negative";
            return Math.Abs(area / 2);
        }
    }

    /// <summary>
    /// XLD 轮廓组
    /// </summary>
    public class HXLDCont : HXLD
    {
        /// <summary>
        /// 取第 index 个轮廓（从 1 开始）
        /// </summary>
        public HXLDCont SelectObj(int index)
        {
            HXLDCont selected = new HXLDCont();
            selected.contours.Add(contours[index - 1]);
            return selected;
        }
    }
}
