/*
 * Finds and decodes 2D data codes in an image taken from another job's output, using HALCON data
 * code models stored as .dcm files in a DataCodeModel folder under the working directory. Models
 * are created, and trained on a sample image in the all-types mode, then listed by the names kept
 * in DataCodelname and edited through a parameter grid. ReadSelctModel must load a model before
 * WriteSelctModel or OverSetModel can save it. ExeModule gets the image through Getimage, runs
 * every saved model on it, fills L_result and D_stringAndRegion, draws the results and publishes
 * the first one as outputs. Click_Result_Dgv then redraws a single result by the 1-based keys that
 * ExeModule wrote.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Drawing.Printing;
using HalconDotNet;

namespace ZenviNo
{
    /// <summary>
    /// A tool that decodes 2D data codes with HALCON models. It holds one HDataCode2D per supported
    /// symbology, plus a model loaded for editing and a model reused for each file read at run
    /// time.
    /// </summary>
    [Serializable]
    [Category("检测识别")]
    [DisplayName("查找二维码")]
    public class DataCode : ToolBase
    {
        public List<string> L_imageFiles = new List<string>();
        /// <summary>
        /// Name of the source job's output that Getimage reads as the input image.
        /// </summary>
        internal string Linkstring;
        private HImage intputImage;
        private HImage outputImage;
        /// <summary>
        /// Despite its name, this holds the full path of the single file picked in Selectpath, and
        /// CreateDataModel reads that file as the training image.
        /// </summary>
        internal string imageDirectoryPath;
        [NonSerialized()]
        private Cthread unitCell;
        [NonSerialized()]
        private object linkedOutput;
        [NonSerialized()]
        private HXLDCont m_SymbolXLDs;
        /// <summary>
        /// One model per symbology. CreateDataModel creates each of them only when it is still
        /// null, and it calls CreateDataCode2dModel on the existing instance each time.
        /// </summary>
        HDataCode2D DataMatrixECC200ID;
        HDataCode2D QRCodeID;
        HDataCode2D MicroQRCodeID;
        HDataCode2D PDF417ID;
        HDataCode2D AztecCodeID;
        HDataCode2D GS1DataMatrixID;
        HDataCode2D GS1QRCodeID;
        HDataCode2D GS1AztecCodeID;
        /// <summary>
        /// Model loaded by ReadSelctModel. WriteSelctModel and OverSetModel set parameters on this
        /// same instance, so one of them only works after a model has been read.
        /// </summary>
        HDataCode2D ReadselctModel;
        [NonSerialized()]
        HDataCode2D ReadCodeModel;
        HTuple GenParamNameECC200;
        HTuple ModelBeforeTrainingECC200;
        HTuple ModelAfterTrainingECC200;
        /// <summary>
        /// Out tuples of the latest search. DecodedDataStrings is indexed in step with the contours
        /// in m_SymbolXLDs and the orientation tuple.
        /// </summary>
        HTuple ResultHandles;
        HTuple DecodedDataStrings;
        HTuple GenParamNameQRCode;
        HTuple ModelBeforeTrainingQRCode;
        HTuple ModelAfterTrainingQRCode;
        HTuple GenParamNameMicroQRCode;
        HTuple ModelBeforeTrainingMicroQRCode;
        HTuple ModelAfterTrainingMicroQRCode;
        HTuple GenParamNamePDF417;
        HTuple ModelBeforeTrainingPDF417;
        HTuple ModelAfterTrainingPDF417;
        HTuple GenParamNameAztecCode;
        HTuple ModelBeforeTrainingAztecCode;
        HTuple ModelAfterTrainingAztecCode;
        HTuple GenParamNameGS1DataMatrix;
        HTuple ModelBeforeTrainingGS1DataMatrix;
        HTuple ModelAfterTrainingGS1DataMatrix;
        HTuple GenParamNameGS1QRCode;
        HTuple ModelBeforeTrainingGS1QRCode;
        HTuple ModelAfterTrainingGS1QRCode;
        HTuple GenParamNameGS1AztecCode;
        HTuple ModelBeforeTrainingGS1AztecCode;
        HTuple ModelAfterTrainingGS1AztecCode;
        HTuple GenparamNameReadModel;
        HTuple ModelAfterTrainingReadModel;
        /// <summary>
        /// Model folder path ending in a backslash. File names are appended directly, as in folder
        /// + "模板.3" + ".dcm". It is assigned only in CreateDataModel.
        /// </summary>
        private string DatacodeModel;
        /// <summary>
        /// Passed as the value of "stop_after_result_num", so each model's search stops after this
        /// many symbols. LoadFrom shows it in cNumericUpDown6.
        /// </summary>
        internal int CheckNum;
        /// <summary>
        /// Names of the saved models, each "模板." followed by a number. ExeModule reads one .dcm
        /// file per entry, in list order.
        /// </summary>
        private List<string> DataCodelname = new List<string>();
        internal List<DataCodeResult> L_result = new List<DataCodeResult>();
        /// <summary>
        /// Maps the 1-based result index as a string ("1", "2", ...) to that result's contour, so
        /// that grid row r matches key r + 1.
        /// </summary>
        internal Dictionary<string, HObject> D_stringAndRegion = new Dictionary<string, HObject>();
        /// <summary>
        /// Colour passed to ShowString for the decoded text drawn at each result.
        /// </summary>
        internal string Colors;

        /// <summary>
        /// 获取图像
        /// </summary>
        public void Getimage()
        {
            try
            {
                //取图像源的线程对象
                unitCell = GetJoeName();
                // The requested output type comes from the link control on the settings form, so
                // the form instance must exist when this runs.
                var type = UI_DataCode.Instance.linkControls1.DataType;
                linkedOutput = unitCell.GeOutPutParamByName(Linkstring, type);

                // The linked output is cast straight to HImage. A value of another type throws,
                // and the catch reports it and drops the previous image, so a run cannot reuse it.
                intputImage = (HImage)linkedOutput;
                if (intputImage != null && intputImage.IsInitialized())
                {
                    // The image is only shown when the settings form is open and this tool's job
                    // is the one on the selected job tab. Otherwise the image is fetched without
                    // being displayed.
                    if (UI_DataCode.Instance.Visible)
                    {
                        if (unitCell.jobName == Cthread.FindJobByName(UI_Job.M_instance.tbc_jobs.SelectedTab.Text).jobName)
                        {
                            UI_DataCode.Instance.hWindow_Final1.HobjectToHimage(intputImage);
                        }
                    }
                }
            }
            catch (Exception)
            {
                intputImage = null;
                // The failure is only reported. ExeModule continues with the null image, and its
                // next use of the image throws into ExeModule's own catch.
                UI_Out.M_instance.Output("获取对象失败", Color.Red);
            }
        }
        /// <summary>
        /// 加载控制
        /// </summary>
        internal void LoadFrom()
        {
            // Rebuilds the combo box from the saved name list. GetFreeModelNumber scans the combo
            // box, so the two must hold the same names before a new model is numbered.
            UI_DataCode.Instance.Modelselect.Items.Clear();
            for (int i = 0; i < DataCodelname.Count; i++)
            {
                UI_DataCode.Instance.Modelselect.Items.Add(DataCodelname[i]);
            }
            UI_DataCode.Instance.cNumericUpDown6.Value = CheckNum;
        }
        /// <summary>
        /// 选择文件路径
        /// </summary>
        internal void Selectpath()
        {
            try
            {
                // Any exception from the dialog is logged, and imageDirectoryPath keeps its
                // previous value.
                OpenFileDialog dialog = new OpenFileDialog();
                dialog.Title = "请选择图像文件路径";
                dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                dialog.Filter = "图像文件(*.*)|*.*|图像文件(*.png)|*.png|图像文件(*.jpg)|*.jpg|图像文件(*.tif)|*.tif";
                // The working directory holds the model folder, so the dialog must not change it.
                dialog.RestoreDirectory = true;

                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    imageDirectoryPath = dialog.FileName;
                    UI_DataCode.Instance.tbx_imagePath.Text = imageDirectoryPath;
                }
            }
            catch (Exception ex)
            {
                Log.SaveError(ex);
            }
        }
        /// <summary>
        /// 创建模板
        /// </summary>
        internal void CreateDataModel()
        {
            if (DataCodelname == null)
                DataCodelname = new List<string>();

            // Resolved against the current working directory at the time of each call, so the
            // folder moves if the working directory changes.
            DatacodeModel = Path.Combine(Environment.CurrentDirectory, @"DataCodeModel\");
            // A model is written and registered under the lowest free number.
            // GetFreeModelNumber is called for the file name, the list and the combo box. The
            // number is only computed before the new item is added to the combo box, so
            // all three calls return the same number.
            void SaveModel(HDataCode2D model)
            {
                model.WriteDataCode2dModel(DatacodeModel + "模板." + GetFreeModelNumber() + ".dcm");
                DataCodelname.Add("模板." + GetFreeModelNumber());
                UI_DataCode.Instance.Modelselect.Items.Add("模板." + GetFreeModelNumber());
            }
            if (m_SymbolXLDs == null)
                m_SymbolXLDs = new HXLDCont();
            if (DataMatrixECC200ID == null)
                DataMatrixECC200ID = new HDataCode2D();
            if (QRCodeID == null)
                QRCodeID = new HDataCode2D();
            if (MicroQRCodeID == null)
                MicroQRCodeID = new HDataCode2D();
            if (PDF417ID == null)
                PDF417ID = new HDataCode2D();
            if (AztecCodeID == null)
                AztecCodeID = new HDataCode2D();
            if (GS1DataMatrixID == null)
                GS1DataMatrixID = new HDataCode2D();
            if (GS1QRCodeID == null)
                GS1QRCodeID = new HDataCode2D();
            if (GS1AztecCodeID == null)
                GS1AztecCodeID = new HDataCode2D();
            if (outputImage == null)
                outputImage = new HImage();
            // Starts empty, so that in the single-type branch no decode result from an earlier
            // call remains.
            DecodedDataStrings = new HTuple();
            if (UI_DataCode.Instance.Allcheck.Checked)
            {
                DataMatrixECC200ID.CreateDataCode2dModel("Data Matrix ECC 200", new HTuple(), new HTuple());

                MicroQRCodeID.CreateDataCode2dModel("Micro QR Code", new HTuple(), new HTuple());

                PDF417ID.CreateDataCode2dModel("PDF417", new HTuple(), new HTuple());

                QRCodeID.CreateDataCode2dModel("QR Code", new HTuple(), new HTuple());

                AztecCodeID.CreateDataCode2dModel("Aztec Code", new HTuple(), new HTuple());

                GS1DataMatrixID.CreateDataCode2dModel("GS1 DataMatrix", new HTuple(), new HTuple());

                GS1QRCodeID.CreateDataCode2dModel("GS1 QR Code", new HTuple(), new HTuple());

                GS1AztecCodeID.CreateDataCode2dModel("GS1 Aztec Code", new HTuple(), new HTuple());

                GenParamNameECC200 = DataMatrixECC200ID.QueryDataCode2dParams("get_model_params");
                ModelBeforeTrainingECC200 = DataMatrixECC200ID.GetDataCode2dParam(GenParamNameECC200);

                GenParamNameQRCode = QRCodeID.QueryDataCode2dParams("get_model_params");
                ModelBeforeTrainingQRCode = QRCodeID.GetDataCode2dParam(GenParamNameQRCode);

                GenParamNameMicroQRCode = MicroQRCodeID.QueryDataCode2dParams("get_model_params");
                ModelBeforeTrainingMicroQRCode = MicroQRCodeID.GetDataCode2dParam(GenParamNameMicroQRCode);

                GenParamNamePDF417 = PDF417ID.QueryDataCode2dParams("get_model_params");
                ModelBeforeTrainingPDF417 = PDF417ID.GetDataCode2dParam(GenParamNamePDF417);

                GenParamNameAztecCode = AztecCodeID.QueryDataCode2dParams("get_model_params");
                ModelBeforeTrainingAztecCode = AztecCodeID.GetDataCode2dParam(GenParamNameAztecCode);

                GenParamNameGS1DataMatrix = GS1DataMatrixID.QueryDataCode2dParams("get_model_params");
                ModelBeforeTrainingGS1DataMatrix = GS1DataMatrixID.GetDataCode2dParam(GenParamNameGS1DataMatrix);

                GenParamNameGS1QRCode = GS1QRCodeID.QueryDataCode2dParams("get_model_params");
                ModelBeforeTrainingGS1QRCode = GS1QRCodeID.GetDataCode2dParam(GenParamNameGS1QRCode);

                GenParamNameGS1AztecCode = GS1AztecCodeID.QueryDataCode2dParams("get_model_params");
                ModelBeforeTrainingGS1AztecCode = GS1AztecCodeID.GetDataCode2dParam(GenParamNameGS1AztecCode);

                // Only the "all types" mode reads the sample image and trains. Ticked single types
                // are saved untrained, with their default parameters.
                outputImage.ReadImage(imageDirectoryPath);

                // The "train" mode with "all" lets the search adapt the model's parameters to the
                // symbol it finds. The model that SaveModel then writes carries those trained
                // parameters.
                m_SymbolXLDs = DataMatrixECC200ID.FindDataCode2d(outputImage, "train", "all", out ResultHandles, out DecodedDataStrings);

                if (DecodedDataStrings.Length > 0)
                    SaveModel(DataMatrixECC200ID);
                // Each fallback is tried until some symbology decodes, and keeps its model only
                // when its own search decoded.
                if (DecodedDataStrings.Length == 0)
                {

                    m_SymbolXLDs = QRCodeID.FindDataCode2d(outputImage, "train", "all", out ResultHandles, out DecodedDataStrings);
                    if (DecodedDataStrings.Length > 0)
                        SaveModel(QRCodeID);

                }
                if (DecodedDataStrings.Length == 0)
                {
                    m_SymbolXLDs = MicroQRCodeID.FindDataCode2d(outputImage, "train", "all", out ResultHandles, out DecodedDataStrings);
                    if (DecodedDataStrings.Length > 0)
                        SaveModel(MicroQRCodeID);

                }
                if (DecodedDataStrings.Length == 0)
                {
                    m_SymbolXLDs = PDF417ID.FindDataCode2d(outputImage, "train", "all", out ResultHandles, out DecodedDataStrings);
                    if (DecodedDataStrings.Length > 0)
                        SaveModel(PDF417ID);

                }
                if (DecodedDataStrings.Length == 0)
                {
                    m_SymbolXLDs = AztecCodeID.FindDataCode2d(outputImage, "train", "all", out ResultHandles, out DecodedDataStrings);
                    if (DecodedDataStrings.Length > 0)
                        SaveModel(AztecCodeID);

                }
                if (DecodedDataStrings.Length == 0)
                {
                    m_SymbolXLDs = GS1DataMatrixID.FindDataCode2d(outputImage, "train", "all", out ResultHandles, out DecodedDataStrings);
                    if (DecodedDataStrings.Length > 0)
                        SaveModel(GS1DataMatrixID);

                }
                if (DecodedDataStrings.Length == 0)
                {
                    m_SymbolXLDs = GS1QRCodeID.FindDataCode2d(outputImage, "train", "all", out ResultHandles, out DecodedDataStrings);
                    if (DecodedDataStrings.Length > 0)
                        SaveModel(GS1QRCodeID);

                }
                if (DecodedDataStrings.Length == 0)
                {
                    m_SymbolXLDs = GS1AztecCodeID.FindDataCode2d(outputImage, "train", "all", out ResultHandles, out DecodedDataStrings);
                    if (DecodedDataStrings.Length > 0)
                        SaveModel(GS1AztecCodeID);

                }

            }
            else
            {
                if (UI_DataCode.Instance.DataMatrixECC200.Checked)
                {
                    DataMatrixECC200ID.CreateDataCode2dModel("Data Matrix ECC 200", new HTuple(), new HTuple());
                    GenParamNameECC200 = DataMatrixECC200ID.QueryDataCode2dParams("get_model_params");
                    ModelBeforeTrainingECC200 = DataMatrixECC200ID.GetDataCode2dParam(GenParamNameECC200);
                    SaveModel(DataMatrixECC200ID);
                }
                if (UI_DataCode.Instance.QRCode.Checked)
                {
                    QRCodeID.CreateDataCode2dModel("QR Code", new HTuple(), new HTuple());
                    GenParamNameQRCode = QRCodeID.QueryDataCode2dParams("get_model_params");
                    ModelBeforeTrainingQRCode = QRCodeID.GetDataCode2dParam(GenParamNameQRCode);
                    SaveModel(QRCodeID);
                }
                if (UI_DataCode.Instance.MicroQRCode.Checked)
                {
                    MicroQRCodeID.CreateDataCode2dModel("Micro QR Code", new HTuple(), new HTuple());
                    GenParamNameMicroQRCode = MicroQRCodeID.QueryDataCode2dParams("get_model_params");
                    ModelBeforeTrainingMicroQRCode = MicroQRCodeID.GetDataCode2dParam(GenParamNameMicroQRCode);
                    SaveModel(MicroQRCodeID);
                }
                if (UI_DataCode.Instance.PDF417.Checked)
                {
                    PDF417ID.CreateDataCode2dModel("PDF417", new HTuple(), new HTuple());
                    GenParamNamePDF417 = PDF417ID.QueryDataCode2dParams("get_model_params");
                    ModelBeforeTrainingPDF417 = PDF417ID.GetDataCode2dParam(GenParamNamePDF417);
                    SaveModel(PDF417ID);
                }
                if (UI_DataCode.Instance.AztecCode.Checked)
                {
                    AztecCodeID.CreateDataCode2dModel("Aztec Code", new HTuple(), new HTuple());
                    GenParamNameAztecCode = AztecCodeID.QueryDataCode2dParams("get_model_params");
                    ModelBeforeTrainingAztecCode = AztecCodeID.GetDataCode2dParam(GenParamNameAztecCode);
                    SaveModel(AztecCodeID);
                }
                if (UI_DataCode.Instance.GS1DataMatrix.Checked)
                {
                    GS1DataMatrixID.CreateDataCode2dModel("GS1 DataMatrix", new HTuple(), new HTuple());
                    GenParamNameGS1DataMatrix = GS1DataMatrixID.QueryDataCode2dParams("get_model_params");
                    ModelBeforeTrainingGS1DataMatrix = GS1DataMatrixID.GetDataCode2dParam(GenParamNameGS1DataMatrix);
                    SaveModel(GS1DataMatrixID);
                }
                if (UI_DataCode.Instance.GS1QRCode.Checked)
                {
                    GS1QRCodeID.CreateDataCode2dModel("GS1 QR Code", new HTuple(), new HTuple());
                    GenParamNameGS1QRCode = GS1QRCodeID.QueryDataCode2dParams("get_model_params");
                    ModelBeforeTrainingGS1QRCode = GS1QRCodeID.GetDataCode2dParam(GenParamNameGS1QRCode);
                    SaveModel(GS1QRCodeID);
                }
                if (UI_DataCode.Instance.GS1AztecCode.Checked)
                {
                    GS1AztecCodeID.CreateDataCode2dModel("GS1 Aztec Code", new HTuple(), new HTuple());
                    GenParamNameGS1AztecCode = GS1AztecCodeID.QueryDataCode2dParams("get_model_params");
                    ModelBeforeTrainingGS1AztecCode = GS1AztecCodeID.GetDataCode2dParam(GenParamNameGS1AztecCode);
                    SaveModel(GS1AztecCodeID);
                }
            }

        }
        /// <summary>
        /// 获取未被使用的最小模板编号
        /// </summary>
        /// <returns></returns>
        internal int GetFreeModelNumber()
        {
            // m keeps the last candidate number, so that the method can still return once n
            // reaches the cap of 100.
            int m = 0;
            int n = 0;
            while (n < 100)
            {
                bool isSame = false;
                // After a match, the break ends this scan and the while loop starts a new scan
                // from the first item. The order of the items therefore does not matter. For
                // example, with 模板.3, 模板.0 and 模板.1, the scans move n from 0 to 1 to 2, and the
                // method returns 2.
                for (int i = 0; i < UI_DataCode.Instance.Modelselect.Items.Count; i++)
                {
                    string[] strs = UI_DataCode.Instance.Modelselect.Items[i].ToString().Split('.');
                    // Only names with exactly one dot take part. Any text before the dot is
                    // accepted, and only the number after it is compared.
                    if (strs.Length == 2)
                    {
                        var names = strs[0];
                        var num = strs[1];
                        // A second part that is not an integer makes Convert.ToInt32 throw, and
                        // the exception goes to the caller.
                        if (n == Convert.ToInt32(num))
                        {
                            n++;
                            isSame = true;
                            break;
                        }
                    }
                }
                // If 0 to 99 are all taken, n reaches 100 inside the loop. The while loop ends and
                // the method returns 100.
                m = n;
                if (!(isSame))
                {
                    return n;

                }
            }
            return m;
        }
        /// <summary>
        /// 删除文件
        /// </summary>
        internal void DelectModel()
        {
            // The file path and the list entry are both built from SelectedItem before the item is
            // taken out of the combo box. Once removed, it is no longer selected, so this order is
            // required. An item must be selected.
            File.Delete(DatacodeModel + UI_DataCode.Instance.Modelselect.SelectedItem + ".dcm");
            DataCodelname.Remove(UI_DataCode.Instance.Modelselect.SelectedItem.ToString());
            UI_DataCode.Instance.Modelselect.Items.Remove(UI_DataCode.Instance.Modelselect.SelectedItem);
            // Clears the displayed text, so no removed name stays in the box.
            UI_DataCode.Instance.Modelselect.Text = null;
        }
        /// <summary>
        /// 读取模板体
        /// </summary>
        internal void ReadSelctModel()
        {
            // A new instance is created on each read, and it replaces the one that the save
            // methods work on.
            ReadselctModel = new HDataCode2D();
            ReadselctModel.ReadDataCode2dModel(DatacodeModel + UI_DataCode.Instance.Modelselect.SelectedItem + ".dcm");
            GenparamNameReadModel = ReadselctModel.QueryDataCode2dParams("get_model_params");
            // Names and values are read in one call, so value i belongs to name i. Each pair
            // becomes one grid row, with the name in column 0 and the value in column 1.
            ModelAfterTrainingReadModel = ReadselctModel.GetDataCode2dParam(GenparamNameReadModel);
            UI_DataCode.Instance.dataGridView1.Rows.Clear();
            for (int i = 0; i < GenparamNameReadModel.Length; i++)
            {
                UI_DataCode.Instance.dataGridView1.Rows.Add(GenparamNameReadModel.ToOArr()[i], ModelAfterTrainingReadModel.ToSArr()[i]);
            }
        }
        /// <summary>
        /// 保存读取模板
        /// </summary>
        internal void WriteSelctModel()
        {
            // Every grid row, one per parameter that ReadSelctModel listed, is written back as a
            // name/value pair.
            for (int i = 0; i < UI_DataCode.Instance.dataGridView1.Rows.Count; i++)
            {
                // Both cells are cast to string. The value goes back to HALCON as text, whatever
                // type the parameter had when it was read.
                ReadselctModel.SetDataCode2dParam((string)UI_DataCode.Instance.dataGridView1.Rows[i].Cells[0].Value, (string)UI_DataCode.Instance.dataGridView1.Rows[i].Cells[1].Value);
            }

            // Overwrites the file of the model that is selected now. If a different item was
            // selected after ReadSelctModel, that file is the one replaced.
            ReadselctModel.WriteDataCode2dModel(DatacodeModel + UI_DataCode.Instance.Modelselect.SelectedItem + ".dcm");
        }
        /// <summary>
        /// 保留默认
        /// </summary>
        /// <param name="setenhanced"></param>
        internal void OverSetModel(string setenhanced)
        {
            // Applies the named default parameter set to the loaded model and saves it to the
            // selected file. This replaces any values written earlier from the grid, and the grid
            // is not reloaded here.
            ReadselctModel.SetDataCode2dParam("default_parameters", setenhanced);
            ReadselctModel.WriteDataCode2dModel(DatacodeModel + UI_DataCode.Instance.Modelselect.SelectedItem + ".dcm");
        }

        /// <summary>
        ///分支显示结果其他操作 
        /// </summary>
        /// <param name="e"></param>
        internal void Click_Result_Dgv(DataGridViewCellEventArgs e)
        {
            try
            {
                // Index -1 is the header row, which has no result.
                if (e.RowIndex == -1)
                {
                    return;
                }
                UI_DataCode.Instance.hWindow_Final1.ClearWindow();
                set_display_font(UI_DataCode.Instance.hWindow_Final1.getHWindowControl().HalconWindow, 20, "mono", "true", "false");
                int index = e.RowIndex;
                // Row r uses key r + 1, matching how ExeModule filled the dictionary. A missing
                // key, for example after the grid has been edited by hand, throws and is logged by
                // the catch.
                var Target = D_stringAndRegion[(e.RowIndex + 1).ToString()];
                // Redraws the input image of the last run, then the chosen contour on top of it.
                UI_DataCode.Instance.hWindow_Final1.HobjectToHimage(intputImage);
                UI_DataCode.Instance.hWindow_Final1.DispObj(Target);
                string str = UI_DataCode.Instance.dgv_barcordFindResult.Rows[index].Cells[0].Value.ToString();
                Double Row = Convert.ToDouble(UI_DataCode.Instance.dgv_barcordFindResult.Rows[index].Cells[3].Value);
                Double Col = Convert.ToDouble(UI_DataCode.Instance.dgv_barcordFindResult.Rows[index].Cells[4].Value);
                Double Angle = Convert.ToDouble(UI_DataCode.Instance.dgv_barcordFindResult.Rows[index].Cells[5].Value);

                // The text is placed at the result's centre as shown in the grid, after truncation
                // to whole pixels. For example, row 120.75 and column 64.20 become (120, 64).
                UI_DataCode.Instance.hWindow_Final1.getHWindowControl().HalconWindow.SetTposition((int)Row, (int)Col);
                UI_DataCode.Instance.hWindow_Final1.getHWindowControl().HalconWindow.WriteString(str);

            }
            catch (Exception ex)
            {
                Log.SaveError(ex);
            }
        }
        /// <summary>
        /// 执行二维码识别
        /// </summary>
        /// <returns></returns>
        public override bool ExeModule()
        {
            try
            {
                // When the tool is disabled, the method does nothing and still reports success.
                if (ModuleParam.IsUse)
                {
                    if (UI_DataCode.Instance == null)
                    {
                        UI_Out.M_instance.OutputMsg("未实例，需要重新配置参数", Color.Red);
                        return false;
                    }
                    HTuple startTime;
                    HOperatorSet.CountSeconds(out startTime);
                    // Getimage runs before the results are cleared, so a failed fetch still leaves
                    // L_result empty for this run.
                    Getimage();
                    if (L_result == null)
                        L_result = new List<DataCodeResult>();
                    L_result.Clear();
                    // Each saved model is searched on the same image. L_result is cleared only
                    // once before this loop, so results from all models pile up in it in model
                    // order.
                    for (int k = 0; k < DataCodelname.Count; k++)
                    {
                        if (ReadCodeModel == null)
                            ReadCodeModel = new HDataCode2D();
                        ReadCodeModel.ReadDataCode2dModel(DatacodeModel + DataCodelname[k] + ".dcm");
                        // The search stops after CheckNum symbols per model. With CheckNum 2 and
                        // three codes in view, one model adds at most two results.
                        m_SymbolXLDs = intputImage.FindDataCode2d(ReadCodeModel, "stop_after_result_num", CheckNum, out ResultHandles, out DecodedDataStrings);
                        // Results are collected and drawn only when Runtool is set. Otherwise
                        // L_result stays empty.
                        if (Runtool)
                        {
                            UI_DataCode.Instance.hWindow_Final1.DispObj(m_SymbolXLDs,"green");
                            HTuple Orientation;
                            // The orientations of all results are fetched in one tuple. Element i
                            // belongs to decoded string i.
                            HOperatorSet.GetDataCode2dResults(ReadCodeModel, "all_results", "orientation",out Orientation);
                            for (int i = 0; i < DecodedDataStrings.Length; i++)
                            {
                                DataCodeResult datacode;
                                datacode = new DataCodeResult();
                                datacode.ResultString = (string)DecodedDataStrings[i];
                                // HALCON object indices start at 1, so string i pairs with contour
                                // i + 1.
                                datacode.DataXld = new HXLD(m_SymbolXLDs.SelectObj(i + 1));
                                HTuple row, column, pointOrder;
                                // The contour's centroid becomes the result position. The point
                                // order output is what goes into DatacodeType and the grid's third
                                // column.
                                datacode.DataXld.AreaCenterXld(out row, out column, out pointOrder);
                                datacode.DataRow = row;
                                datacode.DataCol = column;
                                datacode.DatacodeType = pointOrder;
                                HTuple  Angle;
                                HOperatorSet.TupleSelect(Orientation, i, out Angle);
                                datacode.DataAngle = Angle;
                                L_result.Add(datacode);
                                UI_DataCode.Instance.hWindow_Final1.ShowString((int)datacode.DataRow, (int)datacode.DataCol, Colors, 100, "mono", datacode.ResultString);
                            }
                            if (D_stringAndRegion == null)
                                D_stringAndRegion = new Dictionary<string, HObject>();
                            // The dictionary and the grid are rebuilt from the whole accumulated
                            // list after every model. After the last model, they cover every
                            // result from every model.
                            D_stringAndRegion.Clear();
                            if (UI_DataCode.Instance.Visible)
                                UI_DataCode.Instance.dgv_barcordFindResult.Rows.Clear();
                            for (int i = 0; i < L_result.Count; i++)
                            {
                                if (UI_DataCode.Instance.Visible)
                                {
                                    UI_DataCode.Instance.dgv_barcordFindResult.Rows.Add();
                                    UI_DataCode.Instance.dgv_barcordFindResult.Rows[i].Cells[0].Value = L_result[i].ResultString;
                                    UI_DataCode.Instance.dgv_barcordFindResult.Rows[i].Cells[1].Value = L_result[i].ResultString.Length;
                                    UI_DataCode.Instance.dgv_barcordFindResult.Rows[i].Cells[2].Value = L_result[i].DatacodeType.ToString();
                                    UI_DataCode.Instance.dgv_barcordFindResult.Rows[i].Cells[3].Value = L_result[i].DataRow.ToString("0.00");
                                    UI_DataCode.Instance.dgv_barcordFindResult.Rows[i].Cells[4].Value = L_result[i].DataCol.ToString("0.00");
                                    UI_DataCode.Instance.dgv_barcordFindResult.Rows[i].Cells[5].Value = L_result[i].DataAngle.ToString("0.00");
                                }
                                // Keys are 1-based strings, matching the row-plus-one lookup in
                                // Click_Result_Dgv.
                                D_stringAndRegion.Add((i + 1).ToString(), L_result[i].DataXld);
                                Double Rows = 0;
                                Double Cols = 0;
                                // Each branch draws a 100-pixel arrow from the centre in the
                                // direction of the angle in degrees, with rows growing downward.
                                // All four branches reduce to the end point (row - 100·sin a, col
                                // + 100·cos a). For a = 30 the end is (row - 50, col + 86.6), and
                                // for a = -150 it is (row + 50, col - 86.6). Angles outside -180
                                // to 180 draw no arrow.
                                if (0 <= L_result[i].DataAngle && L_result[i].DataAngle <= 90)
                                {
                                    Cols = (Math.Abs(100 * Math.Cos(((HTuple)L_result[i].DataAngle).TupleRad())));
                                    Rows = (Math.Abs(100 * Math.Sin(((HTuple)L_result[i].DataAngle).TupleRad())));

                                    HOperatorSet.DispArrow(UI_DataCode.Instance.hWindow_Final1.getHWindowControl().HalconWindow, L_result[i].DataRow, L_result[i].DataCol, L_result[i].DataRow - Rows, L_result[i].DataCol + Cols, 1);
                                }
                                else if (L_result[i].DataAngle > 90 && L_result[i].DataAngle <= 180)
                                {

                                    Cols = (100 * Math.Cos(((HTuple)(180 - L_result[i].DataAngle)).TupleRad()));
                                    Rows = (100 * Math.Sin(((HTuple)(180 - L_result[i].DataAngle)).TupleRad()));
                                    HOperatorSet.DispArrow(UI_DataCode.Instance.hWindow_Final1.getHWindowControl().HalconWindow, L_result[i].DataRow, L_result[i].DataCol, L_result[i].DataRow - Rows, L_result[i].DataCol - Cols, 1);

                                }
                                else if (L_result[i].DataAngle < 0 && L_result[i].DataAngle >= -90)
                                {

                                    Cols = (100 * Math.Cos(((HTuple)Math.Abs(L_result[i].DataAngle)).TupleRad()));
                                    Rows = (100 * Math.Sin(((HTuple)Math.Abs(L_result[i].DataAngle)).TupleRad()));
                                    HOperatorSet.DispArrow(UI_DataCode.Instance.hWindow_Final1.getHWindowControl().HalconWindow, L_result[i].DataRow, L_result[i].DataCol, L_result[i].DataRow + Rows, L_result[i].DataCol + Cols, 1);
                                }
                                else if (L_result[i].DataAngle < -90 && L_result[i].DataAngle >= -180)
                                {

                                    Cols = (Math.Abs(100 * Math.Cos(((HTuple)L_result[i].DataAngle + 180).TupleRad())));
                                    Rows = (Math.Abs(100 * Math.Sin(((HTuple)L_result[i].DataAngle + 180).TupleRad())));
                                    HOperatorSet.DispArrow(UI_DataCode.Instance.hWindow_Final1.getHWindowControl().HalconWindow, L_result[i].DataRow, L_result[i].DataCol, L_result[i].DataRow + Rows, L_result[i].DataCol - Cols, 1);
                                }
                            }
                        }
                    }
                    // The remaining outputs are all taken from the first result. A run that
                    // decoded nothing, or ran with Runtool off, throws here on L_result[0]. The
                    // catch then logs it and returns false.
                    AddOutPutParam("二维码集合", DataType.DataCodeResult.ToString(), L_result);
                    AddOutPutParam("二维码", DataType.String.ToString(), L_result[0].ResultString);
                    AddOutPutParam("位置X", DataType.Double.ToString(), L_result[0].DataRow);
                    AddOutPutParam("位置Y", DataType.Double.ToString(), L_result[0].DataCol);
                    AddOutPutParam("角度", DataType.Double.ToString(), L_result[0].DataAngle);
                    HTuple endTime;
                    HOperatorSet.CountSeconds(out endTime);
                    // Clears the model that was read last in the loop. The next run reads each
                    // file into this same object again.
                    ReadCodeModel.ClearDataCode2dModel();
                    // Elapsed time in milliseconds, rounded to 5 decimals. For example, a start of
                    // 10.0 s and an end of 10.0125 s show 12.5.
                    UI_DataCode.Instance.cTextBox1.TextStr = Math.Round((double)(1000 * (endTime - startTime)), 5).ToString();
                }

                return true;
            }
            catch (Exception ex)
            {
                // Every failure in the run, including a null image, a missing model file or an
                // empty result list, is logged and reported as false.
                Log.SaveError(ex);
                return false;
            }
        }
    }

}
