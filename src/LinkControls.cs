/*
 * A ComboBox that LoadLinks fills with ToolName.outputName entries for each output in a job whose
 * stored type name equals DataType.
 */
using System.Windows.Forms;

namespace ZenviNo
{
    /// <summary>
    /// 链接控件：列出流程中某类型的输出，所选即链接（工具名.输出名）
    /// </summary>
    public class LinkControls : ComboBox
    {
        public DataType DataType { get; set; }

        /// <summary>
        /// 列出流程中该类型的输出
        /// </summary>
        internal void LoadLinks(Cthread job)
        {
            // Clearing first stops repeated drop-downs from adding duplicate entries.
            Items.Clear();
            foreach (ToolBase tool in job.L_tools)
                foreach (var output in tool.D_outPut)
                    if (output.Value.Key == DataType.ToString())
                        Items.Add(tool.ToolName + "." + output.Key);
        }
    }
}
