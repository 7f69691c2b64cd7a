/*
 * A user control that fills itself with a HALCON HWindowControl and passes clearing, drawing and
 * text output on to its HalconWindow. Drawing adds to what is already shown, which is why
 * HobjectToHimage clears the window first. A color set with SetColor stays in effect for later
 * drawing.
 */
using System.Windows.Forms;
using HalconDotNet;

namespace ZenviNo
{
    /// <summary>
    /// 图像显示控件
    /// </summary>
    public class HWindow_Final : UserControl
    {
        private HWindowControl hWindowControl = new HWindowControl { Dock = DockStyle.Fill };

        public HWindow_Final()
        {
            Controls.Add(hWindowControl);
        }

        public HWindowControl getHWindowControl() => hWindowControl;

        /// <summary>
        /// 清空窗口并显示图像
        /// </summary>
        public void HobjectToHimage(HImage image)
        {
            ClearWindow();
            DispObj(image);
        }

        public void ClearWindow() => hWindowControl.HalconWindow.ClearWindow();

        public void DispObj(HObject obj) => hWindowControl.HalconWindow.DispObj(obj);

        public void DispObj(HObject obj, string color)
        {
            hWindowControl.HalconWindow.SetColor(color);
            DispObj(obj);
        }

        /// <summary>
        /// 在（行, 列）处显示文字
        /// </summary>
        public void ShowString(int row, int col, string color, int size, string font, string text)
        {
            HWindow window = hWindowControl.HalconWindow;
            window.SetColor(color);
            // The font string is the name, a dash and the size; for example, font "mono" with size
            // 16 gives "mono-16".
            window.SetFont(font + "-" + size);
            window.SetTposition(row, col);
            window.WriteString(text);
        }
    }
}
