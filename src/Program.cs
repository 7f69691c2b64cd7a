/*
 * Main builds one job, 流程1, holding AcqImage and then DataCode, and adds it to Cthread.L_jobs. It
 * then shows a form containing UI_Job and UI_Out. The job must already be in L_jobs when UI_Job is
 * constructed, because that constructor builds one tab per job.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace ZenviNo
{
    static class Program
    {
        /// <summary>
        /// 启动：ZenviNo.exe 图像文件
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            // args[0] is required: starting the program without an argument throws.
            Application.Run(CreateMainForm(args[0]));
        }

        /// <summary>
        /// 建立流程1（采集图像、查找二维码）与主窗口
        /// </summary>
        internal static Form CreateMainForm(string imagePath)
        {
            // 查找二维码把模板写在工作目录下的 DataCodeModel 文件夹
            Directory.CreateDirectory(Path.Combine(Environment.CurrentDirectory, "DataCodeModel"));
            Cthread job = new Cthread { jobName = "流程1" };
            job.L_tools.Add(new AcqImage { imagePath = imagePath });
            job.L_tools.Add(new DataCode());
            Cthread.L_jobs.Add(job);
            Form form = new Form { Text = "ZenviNo", Size = new Size(800, 600) };
            form.Controls.Add(new UI_Job { Dock = DockStyle.Fill });
            form.Controls.Add(new UI_Out { Dock = DockStyle.Bottom });
            return form;
        }
    }
}
