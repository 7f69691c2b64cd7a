// HALCON 替身（stand-in）：二维码模型。识别交由 ZXing.Net 完成；ZXing 不支持 Micro QR Code，该模型找不到码。
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using ZXing;

namespace HalconDotNet
{
    /// <summary>
    /// 二维码模型：码制与 18 个参数，可写入和读取文本文件
    /// </summary>
    public class HDataCode2D
    {
        static readonly string[] names = ("polarity mirrored contrast_min contrast_tolerance module_size_min module_size_max small_modules_robustness symbol_shape symbol_rows_min " +
            "symbol_rows_max symbol_cols_min symbol_cols_max module_gap_min module_gap_max finder_pattern_tolerance module_grid persistence timeout").Split(' ');
        static readonly Dictionary<string, string> presets = new Dictionary<string, string>
        {
            { "standard_recognition", "dark_on_light no 30 low 6 20 low square 10 144 10 144 no small low fixed 0 -1" },
            { "enhanced_recognition", "any any 10 high 2 100 high any 8 144 8 144 no big high any 0 -1" },
            { "maximum_recognition", "any any 1 high 1 100 high any 8 144 8 144 no big high any 1 -1" },
        };
        static readonly Dictionary<string, BarcodeFormat> formats = new Dictionary<string, BarcodeFormat>
        {
            { "Data Matrix ECC 200", BarcodeFormat.DATA_MATRIX }, { "GS1 DataMatrix", BarcodeFormat.DATA_MATRIX },
            { "QR Code", BarcodeFormat.QR_CODE }, { "GS1 QR Code", BarcodeFormat.QR_CODE },
            { "Aztec Code", BarcodeFormat.AZTEC }, { "GS1 Aztec Code", BarcodeFormat.AZTEC }, { "PDF417", BarcodeFormat.PDF_417 },
        };
        /// <summary>
        /// 表示 GS1 编码的码制标识符
        /// </summary>
        static readonly string[] gs1Identifiers = { "]d2", "]d5", "]Q3", "]Q4", "]z1", "]z4" };

        string symbolType;
        Dictionary<string, string> param = new Dictionary<string, string>();
        List<string> strings = new List<string>();
        List<PointF[]> contours = new List<PointF[]>();
        internal List<double> orientations = new List<double>();

        /// <summary>
        /// genParamName and genParamValue are ignored here, and the model always starts from
        /// standard_recognition; HALCON applies the generic parameters given at creation.
        /// </summary>
        public void CreateDataCode2dModel(HTuple symbolType, HTuple genParamName, HTuple genParamValue)
        {
            this.symbolType = symbolType;
            SetDataCode2dParam("default_parameters", "standard_recognition");
        }

        /// <summary>
        /// queryName is ignored and every parameter name is returned; in HALCON the returned list
        /// depends on the query.
        /// </summary>
        public HTuple QueryDataCode2dParams(HTuple queryName) => new HTuple(names);

        public HTuple GetDataCode2dParam(HTuple genParamName) => new HTuple(genParamName.ToSArr().Select(n => (object)param[n]).ToArray());

        /// <summary>
        /// 设置参数；"default_parameters" 设为预设的全部参数
        /// </summary>
        public void SetDataCode2dParam(HTuple genParamName, HTuple genParamValue)
        {
            // This stub stores any name and value without checking them, whereas HALCON raises an
            // error for an unknown parameter or an invalid value.
            if ((string)genParamName != "default_parameters")
                param[genParamName] = genParamValue;
            else
                param = names.Zip(presets[genParamValue].Split(' '), (n, v) => new { n, v }).ToDictionary(p => p.n, p => p.v);
        }

        public void WriteDataCode2dModel(HTuple fileName)
        {
            File.WriteAllLines(fileName, new[] { symbolType }.Concat(names.Select(n => n + "=" + param[n])));
        }

        public void ReadDataCode2dModel(HTuple fileName)
        {
            string[] lines = File.ReadAllLines(fileName);
            symbolType = lines[0];
            param = lines.Skip(1).Select(l => l.Split('=')).ToDictionary(p => p[0], p => p[1]);
        }

        public void ClearDataCode2dModel()
        {
            symbolType = null;
            param.Clear();
            orientations.Clear();
        }

        /// <summary>
        /// 查找图像中的码："train" 以各极性查找并把解出的极性记入模型；"stop_after_result_num" 最多找 N 个（N 小于 1 时不限）。
        /// 参数 polarity 与 contrast_tolerance（high 时更费力地查找）生效。
        /// </summary>
        public HXLDCont FindDataCode2d(HImage image, HTuple genParamName, HTuple genParamValue, out HTuple resultHandles, out HTuple decodedDataStrings)
        {
            // Only the first generic parameter name is checked, and whenever it is not train its
            // value is taken as the result limit. Training here changes only polarity; HALCON's
            // train mode can adjust other model parameters too.
            bool train = (string)genParamName == "train";
            strings.Clear();
            contours.Clear();
            orientations.Clear();
            if (formats.TryGetValue(symbolType, out BarcodeFormat format))
            {
                BarcodeReader reader = new BarcodeReader { Options = { PossibleFormats = new[] { format }, TryHarder = train || param["contrast_tolerance"] == "high" } };
                LuminanceSource source = new BitmapLuminanceSource(image.bitmap);
                string[] polarities = train || param["polarity"] == "any" ? new[] { "dark_on_light", "light_on_dark" } : new[] { param["polarity"] };
                List<string> decoded = new List<string>();
                foreach (string polarity in polarities)
                {
                    int count = strings.Count;
                    Search(reader, polarity == "light_on_dark" ? source.invert() : source);
                    if (strings.Count > count)
                        decoded.Add(polarity);
                }
                if (train && decoded.Count > 0)
                    param["polarity"] = decoded.Count == 1 ? decoded[0] : "any";
            }
            int max = train ? 0 : (int)genParamValue;
            if (max > 0 && strings.Count > max)
            {
                strings.RemoveRange(max, strings.Count - max);
                contours.RemoveRange(max, contours.Count - max);
                orientations.RemoveRange(max, orientations.Count - max);
            }
            resultHandles = new HTuple(Enumerable.Range(0, strings.Count).Select(i => (object)i).ToArray());
            decodedDataStrings = new HTuple(strings.ToArray());
            HXLDCont xlds = new HXLDCont();
            xlds.contours.AddRange(contours);
            return xlds;
        }

        /// <summary>
        /// 在整图和每个暗色块周围查找：ZXing 在一块图中只能定位一个 Data Matrix 或 Aztec 码
        /// </summary>
        void Search(BarcodeReader reader, LuminanceSource source)
        {
            int width = source.Width, cell = Math.Max(8, Math.Min(width, source.Height) / 40), rows = source.Height / cell + 1, cols = width / cell + 1;
            byte[] luminance = source.Matrix;
            int threshold = (luminance.Min() + luminance.Max()) / 2;
            bool[,] dark = new bool[rows, cols];
            for (int i = 0; i < luminance.Length; i++)
                dark[i / width / cell, i % width / cell] |= luminance[i] < threshold;
            List<Rectangle> regions = new List<Rectangle> { new Rectangle(0, 0, width, source.Height) };
            // 暗格相隔两格以内算作同一块
            for (int row = 0; row < rows; row++)
                for (int col = 0; col < cols; col++)
                {
                    if (!dark[row, col])
                        continue;
                    Rectangle block = new Rectangle(col, row, 1, 1);
                    Stack<Point> stack = new Stack<Point>(new[] { new Point(col, row) });
                    dark[row, col] = false;
                    while (stack.Count > 0)
                    {
                        Point p = stack.Pop();
                        block = Rectangle.Union(block, new Rectangle(p.X, p.Y, 1, 1));
                        for (int y = Math.Max(0, p.Y - 2); y <= Math.Min(rows - 1, p.Y + 2); y++)
                            for (int x = Math.Max(0, p.X - 2); x <= Math.Min(cols - 1, p.X + 2); x++)
                                if (dark[y, x])
                                {
                                    dark[y, x] = false;
                                    stack.Push(new Point(x, y));
                                }
                    }
                    block.Inflate(2, 2);
                    regions.Add(Rectangle.Intersect(new Rectangle(block.X * cell, block.Y * cell, block.Width * cell, block.Height * cell), regions[0]));
                }
            foreach (Rectangle region in regions)
                foreach (Result result in reader.DecodeMultiple(source.crop(region.X, region.Y, region.Width, region.Height)) ?? new Result[0])
                    Add(result, region.Location);
        }

        /// <summary>
        /// 记下一个码：字符串、角点多边形与方向（码自身 X 轴的角度，行向下，逆时针为正）
        /// </summary>
        void Add(Result result, Point offset)
        {
            result.ResultMetadata.TryGetValue(ResultMetadataType.SYMBOLOGY_IDENTIFIER, out object identifier);
            if (symbolType.StartsWith("GS1") && !gs1Identifiers.Contains(identifier))
                return;
            List<PointF> p = result.ResultPoints.Where(q => q != null).Select(q => new PointF(q.X + offset.X, q.Y + offset.Y)).ToList();
            // ZXing 的点序：QR 码为左下、左上、右上定位点，Data Matrix 为左上、左下、右下、右上，Aztec 为右上起，PDF417 为左上、左下、右上、右下
            int from = result.BarcodeFormat == BarcodeFormat.AZTEC ? 3 : result.BarcodeFormat == BarcodeFormat.PDF_417 ? 0 : 1;
            int to = result.BarcodeFormat == BarcodeFormat.AZTEC ? 0 : 2;
            double angle = Math.Atan2(p[from].Y - p[to].Y, p[to].X - p[from].X) * 180 / Math.PI;
            if (result.BarcodeFormat == BarcodeFormat.QR_CODE)
                p = p.Take(3).Append(new PointF(p[0].X + p[2].X - p[1].X, p[0].Y + p[2].Y - p[1].Y)).ToList();
            p = p.Take(4).ToList();
            float x = p.Average(q => q.X), y = p.Average(q => q.Y);
            // 重叠的子区域可能找到同一个码
            if (contours.Zip(strings, (c, s) => s == result.Text && Math.Abs(c.Average(q => q.X) - x) + Math.Abs(c.Average(q => q.Y) - y) < 20).Any(same => same))
                return;
            strings.Add(result.Text);
            contours.Add(p.OrderBy(q => Math.Atan2(q.Y - y, q.X - x)).ToArray());
            orientations.Add(angle);
        }
    }
}
