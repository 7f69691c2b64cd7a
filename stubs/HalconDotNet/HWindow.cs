// HALCON 替身（stand-in）：HALCON 窗口是渲染器，这里只把图像、轮廓、文字和箭头画到位图上，由 HWindowControl 显示。
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace HalconDotNet
{
    /// <summary>
    /// 显示窗口
    /// </summary>
    public class HWindow
    {
        internal Bitmap canvas = new Bitmap(640, 480);
        internal Control owner;
        Color color = Color.Green;
        Font font = new Font(FontFamily.GenericMonospace, 16, GraphicsUnit.Pixel);
        PointF tposition;

        void Draw(Action<Graphics> paint)
        {
            using (Graphics g = Graphics.FromImage(canvas))
                paint(g);
            owner?.Invalidate();
        }

        public void ClearWindow() => Draw(g => g.Clear(Color.Black));

        /// <summary>
        /// An unknown name gives an empty color from Color.FromName in this stub, where HALCON
        /// raises an error.
        /// </summary>
        public void SetColor(string name) => color = Color.FromName(name);

        /// <summary>
        /// 字体如 "mono-20" 或 "sans-20-Bold"，字号以像素计
        /// </summary>
        public void SetFont(string name)
        {
            string[] parts = name.Split('-');
            font = new Font(parts[0] == "mono" ? FontFamily.GenericMonospace : FontFamily.GenericSansSerif, float.Parse(parts[1]),
                name.EndsWith("-Bold") ? FontStyle.Bold : FontStyle.Regular, GraphicsUnit.Pixel);
        }

        public void SetTposition(int row, int column) => tposition = new PointF(column, row);

        public void WriteString(string text) => Draw(g => g.DrawString(text, font, new SolidBrush(color), tposition));

        /// <summary>
        /// 显示对象：图像换下画布，轮廓以当前颜色画出
        /// </summary>
        public void DispObj(HObject obj)
        {
            // A displayed image replaces the canvas at the image's own size, so later text,
            // contours and arrows are drawn in image pixels.
            if (obj is HImage image)
                canvas = new Bitmap(image.bitmap);
            Draw(g =>
            {
                if (obj is HXLD xld)
                    foreach (PointF[] contour in xld.contours)
                        g.DrawPolygon(new Pen(color, 2), contour);
            });
        }

        public void DispArrow(double row1, double column1, double row2, double column2, double size)
        {
            Draw(g => g.DrawLine(new Pen(color, (float)size * 2) { CustomEndCap = new AdjustableArrowCap(5, 5) }, (float)column1, (float)row1, (float)column2, (float)row2));
        }
    }

    /// <summary>
    /// 显示窗口的控件：按比例显示窗口的画布
    /// </summary>
    public class HWindowControl : Control
    {
        public HWindowControl()
        {
            HalconWindow = new HWindow { owner = this };
            DoubleBuffered = true;
            BackColor = Color.Black;
        }

        public HWindow HalconWindow { get; }

        protected override void OnPaint(PaintEventArgs e)
        {
            Bitmap canvas = HalconWindow.canvas;
            float scale = Math.Min((float)Width / canvas.Width, (float)Height / canvas.Height);
            e.Graphics.DrawImage(canvas, 0, 0, canvas.Width * scale, canvas.Height * scale);
        }
    }
}
