// HALCON 替身（stand-in）：HTuple 只含本项目用到的转换、运算符与成员。
using System;
using System.Globalization;
using System.Linq;

namespace HalconDotNet
{
    /// <summary>
    /// 元组：一列数值或字符串
    /// </summary>
    public class HTuple
    {
        readonly object[] values;

        public HTuple(params object[] values)
        {
            this.values = values;
        }

        public int Length => values.Length;

        public HTuple this[int index] => new HTuple(values[index]);

        public object[] ToOArr() => (object[])values.Clone();

        public string[] ToSArr() => values.Select(v => Convert.ToString(v, CultureInfo.InvariantCulture)).ToArray();

        /// <summary>
        /// 角度转弧度
        /// </summary>
        public HTuple TupleRad() => new HTuple(values.Select(v => (object)(Convert.ToDouble(v) * Math.PI / 180)).ToArray());

        public static implicit operator HTuple(int value) => new HTuple(value);
        public static implicit operator HTuple(double value) => new HTuple(value);
        public static implicit operator HTuple(string value) => new HTuple(value);
        public static implicit operator int(HTuple tuple) => Convert.ToInt32(tuple.values[0], CultureInfo.InvariantCulture);
        public static implicit operator double(HTuple tuple) => Convert.ToDouble(tuple.values[0], CultureInfo.InvariantCulture);
        public static implicit operator string(HTuple tuple) => Convert.ToString(tuple.values[0], CultureInfo.InvariantCulture);
        /// <summary>
        /// These operators use only the first element of each tuple, as a double, whereas HALCON's
        /// operators work on whole tuples and concatenate strings.
        /// </summary>
        public static HTuple operator +(HTuple a, HTuple b) => (double)a + (double)b;
        public static HTuple operator -(HTuple a, HTuple b) => (double)a - (double)b;
        public static HTuple operator *(HTuple a, HTuple b) => (double)a * (double)b;
    }
}
