// HALCON 替身（stand-in）：本项目调用的几个算子。
using System.Diagnostics;

namespace HalconDotNet
{
    public static class HOperatorSet
    {
        static readonly Stopwatch clock = Stopwatch.StartNew();

        public static void CountSeconds(out HTuple seconds)
        {
            seconds = clock.Elapsed.TotalSeconds;
        }

        /// <summary>
        /// 取模型上次查找的结果；只支持 "orientation"（角度，逆时针为正）
        /// </summary>
        public static void GetDataCode2dResults(HDataCode2D dataCodeHandle, HTuple candidateHandle, HTuple resultNames, out HTuple resultValues)
        {
            // This stub ignores the candidate and result names and returns every stored
            // orientation, unlike HALCON, which honours both.
            resultValues = new HTuple(dataCodeHandle.orientations.ConvertAll(a => (object)a).ToArray());
        }

        public static void TupleSelect(HTuple tuple, HTuple index, out HTuple selected)
        {
            selected = tuple[index];
        }

        public static void DispArrow(HWindow windowHandle, HTuple row1, HTuple column1, HTuple row2, HTuple column2, HTuple size)
        {
            windowHandle.DispArrow(row1, column1, row2, column2, size);
        }
    }
}
