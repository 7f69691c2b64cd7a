/*
 * A TextBox whose TextStr property reads and writes the same Text.
 */
using System.Windows.Forms;

namespace ZenviNo
{
    /// <summary>
    /// 文本框
    /// </summary>
    public class CTextBox : TextBox
    {
        public string TextStr
        {
            get { return Text; }
            set { Text = value; }
        }
    }
}
