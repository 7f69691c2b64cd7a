/*
 * One parameter window is shared by all DataCode tools. Open creates it on first use, points it at
 * the given tool and reloads that tool's settings. Each control handler forwards to a method on
 * the current tool. When the user closes the window it is only hidden, so later opens reuse the
 * same instance and its control values.
 */
using System;
using System.Windows.Forms;

namespace ZenviNo
{
    /// <summary>
    /// 查找二维码的参数窗口
    /// </summary>
    public partial class UI_DataCode : Form
    {
        /// <summary>
        /// Open creates this when it is null; the hide-on-close handler keeps it alive for reuse.
        /// </summary>
        internal static UI_DataCode Instance;
        /// <summary>
        /// 正在编辑的工具
        /// </summary>
        private DataCode tool;

        public UI_DataCode()
        {
            InitializeComponent();
            // Restricts the link list to outputs whose type name is Image.
            linkControls1.DataType = DataType.Image;
        }

        /// <summary>
        /// 打开工具的参数窗口
        /// </summary>
        internal static void Open(DataCode dataCode)
        {
            if (Instance == null)
                Instance = new UI_DataCode();
            Instance.tool = dataCode;
            // Copies the current color to the newly opened tool, because SelectedIndexChanged
            // fires only when the selection changes.
            dataCode.Colors = Instance.cbx_color.Text;
            dataCode.LoadFrom();
            Instance.Show();
            Instance.Activate();
        }

        private void linkControls1_DropDown(object sender, EventArgs e)
        {
            // The job is looked up on each drop-down, so the list shows the current outputs; if
            // the tool is in no job, GetJoeName returns null and LoadLinks throws.
            linkControls1.LoadLinks(tool.GetJoeName());
        }

        private void linkControls1_SelectedIndexChanged(object sender, EventArgs e)
        {
            tool.Linkstring = linkControls1.Text;
            tool.Getimage();
        }

        private void btn_selectPath_Click(object sender, EventArgs e)
        {
            tool.Selectpath();
        }

        private void btn_create_Click(object sender, EventArgs e)
        {
            tool.CreateDataModel();
        }

        private void Modelselect_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (Modelselect.SelectedIndex >= 0)
                tool.ReadSelctModel();
        }

        private void btn_save_Click(object sender, EventArgs e)
        {
            tool.WriteSelctModel();
        }

        /// <summary>
        /// 恢复预设（按钮的 Tag 为预设名）并重新显示参数
        /// </summary>
        private void btn_preset_Click(object sender, EventArgs e)
        {
            // For example, the 增强 button passes enhanced_recognition here.
            tool.OverSetModel((string)((Button)sender).Tag);
            tool.ReadSelctModel();
        }

        private void btn_delete_Click(object sender, EventArgs e)
        {
            tool.DelectModel();
        }

        private void cNumericUpDown6_ValueChanged(object sender, EventArgs e)
        {
            tool.CheckNum = (int)cNumericUpDown6.Value;
        }

        private void cbx_color_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tool != null)
                tool.Colors = cbx_color.Text;
        }

        private void btn_run_Click(object sender, EventArgs e)
        {
            tool.ExeModule();
        }

        private void dgv_barcordFindResult_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            tool.Click_Result_Dgv(e);
        }

        /// <summary>
        /// 关闭时只隐藏，工具在流程中照常运行
        /// </summary>
        private void UI_DataCode_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only closes made by the user are cancelled; closing for application exit or shutdown
            // goes ahead, so the program can still end.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
        }
    }
}
