/*
 * A control with a Run button and one tab per job in Cthread.L_jobs; each tab lists that job's
 * tool names in tool order. The constructor reads L_jobs only once, so jobs must be registered
 * before it runs. Run finds the job by the text of the selected tab.
 */
using System;
using System.Windows.Forms;

namespace ZenviNo
{
    /// <summary>
    /// 流程窗口：每个流程一页，列出其工具；双击工具打开参数窗口
    /// </summary>
    public class UI_Job : UserControl
    {
        internal static UI_Job M_instance;
        internal TabControl tbc_jobs;
        internal Button btn_run;

        public UI_Job()
        {
            InitializeComponent();
            M_instance = this;
            foreach (Cthread job in Cthread.L_jobs)
            {
                ListBox lbx_tools = new ListBox { Dock = DockStyle.Fill };
                foreach (ToolBase tool in job.L_tools)
                    lbx_tools.Items.Add(tool.ToolName);
                lbx_tools.DoubleClick += (sender, e) =>
                {
                    if (lbx_tools.SelectedIndex >= 0)
                        OpenTool(job.L_tools[lbx_tools.SelectedIndex]);
                };
                TabPage page = new TabPage(job.jobName);
                page.Controls.Add(lbx_tools);
                tbc_jobs.TabPages.Add(page);
            }
        }

        private void InitializeComponent()
        {
            this.tbc_jobs = new System.Windows.Forms.TabControl();
            this.btn_run = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.tbc_jobs.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tbc_jobs.SetBounds(3, 34, 794, 373);
            this.btn_run.SetBounds(3, 3, 75, 25);
            this.btn_run.Text = "运行";
            this.btn_run.Click += new System.EventHandler(this.btn_run_Click);
            this.Controls.Add(this.tbc_jobs);
            this.Controls.Add(this.btn_run);
            this.Size = new System.Drawing.Size(800, 410);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// 打开工具的参数窗口
        /// </summary>
        internal void OpenTool(ToolBase tool)
        {
            // Only DataCode tools have a window; double-clicking any other tool does nothing.
            if (tool is DataCode dataCode)
                UI_DataCode.Open(dataCode);
        }

        /// <summary>
        /// 运行所选流程
        /// </summary>
        private void btn_run_Click(object sender, EventArgs e)
        {
            Cthread.FindJobByName(tbc_jobs.SelectedTab.Text).Run();
        }
    }
}
