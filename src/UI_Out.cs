/*
 * A read-only log box that appends colored, time-stamped lines. The static M_instance lets code
 * such as Cthread.Run write to the most recently created instance.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZenviNo
{
    /// <summary>
    /// 输出窗口
    /// </summary>
    public class UI_Out : UserControl
    {
        internal static UI_Out M_instance;
        internal RichTextBox rtb_out;

        public UI_Out()
        {
            InitializeComponent();
            M_instance = this;
        }

        private void InitializeComponent()
        {
            this.rtb_out = new System.Windows.Forms.RichTextBox();
            this.rtb_out.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtb_out.ReadOnly = true;
            this.Controls.Add(this.rtb_out);
            this.Size = new System.Drawing.Size(800, 150);
        }

        /// <summary>
        /// 输出一行信息
        /// </summary>
        public void Output(string msg, Color color)
        {
            // Putting the caret at the end before setting SelectionColor colors only the appended
            // text.
            rtb_out.SelectionStart = rtb_out.TextLength;
            rtb_out.SelectionColor = color;
            rtb_out.AppendText(DateTime.Now.ToString("HH:mm:ss ") + msg + "\n");
        }

        public void OutputMsg(string msg, Color color) => Output(msg, color);
    }
}
