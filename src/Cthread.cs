/*
 * Keeps the static list of all jobs, each holding an ordered list of tools. Run calls each tool's
 * ExeModule in list order and reports every result to UI_Out, even when a tool fails. Later tools
 * read what earlier ones stored in D_outPut through GeOutPutParamByName.
 */
using System.Collections.Generic;
using System.Drawing;

namespace ZenviNo
{
    /// <summary>
    /// 流程：按顺序运行其中的工具
    /// </summary>
    public class Cthread
    {
        /// <summary>
        /// 程序中的全部流程
        /// </summary>
        internal static List<Cthread> L_jobs = new List<Cthread>();
        public string jobName;
        internal List<ToolBase> L_tools = new List<ToolBase>();

        public static Cthread FindJobByName(string name)
        {
            return L_jobs.Find(job => job.jobName == name);
        }

        /// <summary>
        /// 取链接（工具名.输出名）所指的输出；类型不符时为 null
        /// </summary>
        public object GeOutPutParamByName(string link, DataType type)
        {
            string[] names = link.Split('.');
            // For the link 采集图像.图像, names[0] picks the tool and names[1] picks its output; a link
            // with no dot, an unknown tool or an unknown output throws here instead of returning
            // null.
            KeyValuePair<string, object> output = L_tools.Find(tool => tool.ToolName == names[0]).D_outPut[names[1]];
            return output.Key == type.ToString() ? output.Value : null;
        }

        /// <summary>
        /// 运行一次流程，每个工具的结果写到输出窗口
        /// </summary>
        internal void Run()
        {
            foreach (ToolBase tool in L_tools)
            {
                bool ok = tool.ExeModule();
                UI_Out.M_instance.OutputMsg(tool.ToolName + (ok ? " 运行成功" : " 运行失败"), ok ? Color.Green : Color.Red);
            }
        }
    }
}
