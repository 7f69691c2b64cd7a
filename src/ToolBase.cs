/*
 * The base class for tools: a name taken from the class's DisplayName attribute, an enabled flag,
 * and D_outPut, which maps each output name to a pair of type name and value. Subclasses override
 * ExeModule and publish results with AddOutPutParam. DataType names are the type strings that
 * outputs store.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using HalconDotNet;

namespace ZenviNo
{
    /// <summary>
    /// 工具基类
    /// </summary>
    [Serializable]
    public class ToolBase
    {
        /// <summary>
        /// 模块参数
        /// </summary>
        public ModuleParam ModuleParam = new ModuleParam();
        /// <summary>
        /// 是否收集运行结果
        /// </summary>
        public bool Runtool = true;
        /// <summary>
        /// 工具名，取自 DisplayName
        /// </summary>
        public string ToolName;
        /// <summary>
        /// 输出：名称 → (类型, 值)，流程中后面的工具读取
        /// </summary>
        [NonSerialized]
        internal Dictionary<string, KeyValuePair<string, object>> D_outPut = new Dictionary<string, KeyValuePair<string, object>>();

        public ToolBase()
        {
            // A subclass without a DisplayName attribute gets null from GetCustomAttribute, so its
            // construction throws NullReferenceException.
            ToolName = ((DisplayNameAttribute)Attribute.GetCustomAttribute(GetType(), typeof(DisplayNameAttribute))).DisplayName;
        }

        /// <summary>
        /// 添加输出；再次运行时替换同名输出
        /// </summary>
        public void AddOutPutParam(string name, string type, object value)
        {
            // D_outPut is not serialized, so on a deserialized tool it is null and this call
            // throws.
            D_outPut[name] = new KeyValuePair<string, object>(type, value);
        }

        /// <summary>
        /// 获取工具所在的流程
        /// </summary>
        public Cthread GetJoeName()
        {
            // Returns the first job whose tool list holds this exact instance, or null if the tool
            // is in no job.
            return Cthread.L_jobs.Find(job => job.L_tools.Contains(this));
        }

        /// <summary>
        /// 设置显示字体
        /// </summary>
        public void set_display_font(HWindow window, int size, string font, string bold, string slant)
        {
            // With font "mono", size 16 and bold "true", this gives "mono-16-Bold"; any other bold
            // value leaves off the suffix.
            window.SetFont(font + "-" + size + (bold == "true" ? "-Bold" : ""));
        }

        /// <summary>
        /// 运行工具
        /// </summary>
        public virtual bool ExeModule()
        {
            return true;
        }
    }

    /// <summary>
    /// 模块参数
    /// </summary>
    [Serializable]
    public class ModuleParam
    {
        /// <summary>
        /// 是否启用
        /// </summary>
        public bool IsUse = true;
    }

    /// <summary>
    /// 输出的数据类型
    /// </summary>
    public enum DataType
    {
        Image,
        String,
        Double,
        DataCodeResult,
    }

    /// <summary>
    /// 二维码结果
    /// </summary>
    public class DataCodeResult
    {
        public string ResultString;
        public HXLD DataXld;
        public double DataRow;
        public double DataCol;
        public double DataAngle;
        public string DatacodeType;
    }
}
