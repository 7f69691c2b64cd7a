/*
 * These tests drive the program's two-dimensional code tool through its WinForms user interface.
 * The constructor gives each test its own temporary working folder. Draw renders ZXing barcodes
 * onto a PNG. Start builds the main form around that image and takes tool index 1 of job 流程1, and
 * may open its editor. Each test then clicks buttons or calls tool methods directly. It checks the
 * output log, the model files under DataCodeModel, grid rows, job outputs, or screenshots of the
 * display, which Window takes and Same compares.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZXing;
using ZXing.Common;

namespace ZenviNo
{
    /// <summary>
    /// 每个测试在新的工作目录里启动程序：流程1、主窗口，并打开查找二维码的参数窗口
    /// </summary>
    public class DataCodeTests
    {
        /// <summary>
        /// xUnit creates a new instance for every test, so each test gets a fresh folder and starts
        /// with no model files or Error.log from other tests.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        DataCode tool;
        /// <summary>
        /// The property reads the static on each access, because Start resets UI_DataCode.Instance
        /// to null before a new editor is opened.
        /// </summary>
        UI_DataCode ui => UI_DataCode.Instance;
        /// <summary>
        /// This is the text of the output window; assertions search it for run and error messages.
        /// </summary>
        string Out => UI_Out.M_instance.rtb_out.Text;
        public DataCodeTests()
        {
            Directory.CreateDirectory(dir);
            // The relative paths the tests check, DataCodeModel and Error.log, resolve under this
            // folder.
            Environment.CurrentDirectory = dir;
        }

        /// <summary>
        /// This reads the first line of every model file and sorts them, so the comparisons with
        /// code type names do not depend on file enumeration order.
        /// </summary>
        string[] Models => Directory.GetFiles(Path.Combine(dir, "DataCodeModel")).Select(File.ReadAllLines).Select(l => l[0]).OrderBy(t => t).ToArray();

        /// <summary>
        /// 画一张图：每个码为 (码制, 内容, 左, 上, 旋转角)
        /// </summary>
        string Draw(params (BarcodeFormat format, string text, int x, int y, float angle)[] codes)
        {
            // Draw() with no codes gives a blank white 700×400 image, used where no code should be
            // decoded.
            Bitmap image = new Bitmap(700, 400);
            using (Graphics g = Graphics.FromImage(image))
            {
                g.Clear(Color.White);
                foreach (var c in codes)
                {
                    g.ResetTransform();
                    // The origin moves to the centre of the 150×150 code, so rotation turns it
                    // about its centre; for (400, 100) the centre is (475, 175) and the unrotated
                    // code spans 400–550 by 100–250.
                    g.TranslateTransform(c.x + 75, c.y + 75);
                    g.RotateTransform(c.angle);
                    g.DrawImage(new BarcodeWriter { Format = c.format, Options = new EncodingOptions { Width = 150, Height = 150 } }.Write(c.text), -75, -75);
                }
            }
            // A new GUID name means each call writes a separate file, so a test can draw several
            // images.
            string path = Path.Combine(dir, Guid.NewGuid() + ".png");
            image.Save(path);
            return path;
        }

        void Start(string imagePath, bool openEditor = true)
        {
            // Jobs and the editor singleton are static, so they are reset before each new main
            // form to keep a previous test's job out of FindJobByName.
            Cthread.L_jobs.Clear();
            UI_DataCode.Instance = null;
            Program.CreateMainForm(imagePath).Show();
            // The cast fails if the tool at index 1 is not a DataCode.
            tool = (DataCode)Cthread.FindJobByName("流程1").L_tools[1];
            if (openEditor)
                UI_Job.M_instance.OpenTool(tool);
        }

        void Create(string trainingImage)
        {
            // Setting the field directly skips the file dialog, which
            // Selectpath_SetsTheTrainingImage exercises instead.
            tool.imageDirectoryPath = trainingImage;
            ui.btn_create.PerformClick();
        }

        void CreateTicked(params CheckBox[] types)
        {
            // Unticking Allcheck first leaves only the listed types ticked; Create keeps the
            // editor's default ticks.
            ui.Allcheck.Checked = false;
            foreach (CheckBox type in types)
                type.Checked = true;
            ui.btn_create.PerformClick();
        }

        /// <summary>
        /// 选链接：下拉时列出流程中的图像输出
        /// </summary>
        void Link()
        {
            // The job runs first so its image output exists when the link list is filled.
            UI_Job.M_instance.btn_run.PerformClick();
            // OnDropDown is non-public and there is no real user click, so it is invoked by
            // reflection to fill the list.
            ui.linkControls1.GetType().GetMethod("OnDropDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(ui.linkControls1, new object[] { EventArgs.Empty });
            // The items take the form "tool.output".
            ui.linkControls1.SelectedItem = "采集图像.图像";
        }

        Bitmap Window()
        {
            Control window = ui.hWindow_Final1.getHWindowControl();
            Bitmap shot = new Bitmap(window.Width, window.Height);
            // DrawToBitmap goes through the control's OnPaint, so the shot shows the scaled canvas
            // as the user sees it.
            window.DrawToBitmap(shot, new Rectangle(0, 0, shot.Width, shot.Height));
            return shot;
        }

        /// <summary>
        /// Pixel index i maps to (i % width, i / width); for width 10, i = 23 is pixel (3, 2).
        /// </summary>
        static bool Same(Bitmap a, Bitmap b) => Enumerable.Range(0, a.Width * a.Height).All(i => a.GetPixel(i % a.Width, i / a.Width) == b.GetPixel(i % a.Width, i / a.Width));

        [Fact]
        public void Start_RunsJobBeforeEditorAndReopensEditorWithoutDuplicates()
        {
            // Passing false runs the job before any editor exists.
            Start(Draw((BarcodeFormat.QR_CODE, "A1", 50, 50, 0)), false);
            Assert.Equal("流程1", UI_Job.M_instance.tbc_jobs.SelectedTab.Text);
            UI_Job.M_instance.btn_run.PerformClick();
            Assert.Contains("采集图像 运行成功", Out);
            // Running without a trained model logs the message that the parameters need
            // configuring.
            Assert.Contains("未实例，需要重新配置参数", Out);
            UI_Job.M_instance.OpenTool(tool);
            Assert.True(ui.Visible);
            Create(Draw((BarcodeFormat.QR_CODE, "A1", 50, 50, 0)));
            ui.Close();
            Assert.False(ui.Visible);
            // Reopening after Close must show the one model once, not a duplicated list.
            UI_Job.M_instance.OpenTool(tool);
            Assert.Equal(new object[] { "模板.0" }, ui.Modelselect.Items.Cast<object>());
        }

        [Fact]
        public void Link_ShowsImage_WrongLinkIsReported()
        {
            Start(Draw((BarcodeFormat.QR_CODE, "A1", 50, 50, 0)));
            // The screenshot is taken before linking, so a changed window proves the linked image
            // was displayed.
            Bitmap empty = Window();
            Link();
            Assert.Equal("采集图像.图像", tool.Linkstring);
            Assert.False(Same(empty, Window()));
            // This output name does not exist, so Getimage must log the lookup failure.
            tool.Linkstring = "采集图像.其他";
            tool.Getimage();
            Assert.Contains("获取对象失败", Out);
        }

        [Fact]
        public void CreateAllTypes_KeepsOnlyTheDecodingModel_UnderTheLowestFreeNumber()
        {
            Start(Draw());
            // Each Create trains on an image holding a single code, and only the model of the type
            // that decoded it is saved, so two creates leave two files.
            Create(Draw((BarcodeFormat.AZTEC, "AZ", 200, 100, 0)));
            Create(Draw((BarcodeFormat.DATA_MATRIX, "DM", 200, 100, 0)));
            Assert.Equal(new[] { "Aztec Code", "Data Matrix ECC 200" }, Models);
            ui.Modelselect.SelectedItem = "模板.0";
            // Deleting 模板.0 frees the lowest number, so the PDF417 model is saved as 模板.0 and
            // listed after 模板.1.
            ui.btn_delete.PerformClick();
            Create(Draw((BarcodeFormat.PDF_417, "PDF", 200, 100, 0)));
            Assert.Equal(new object[] { "模板.1", "模板.0" }, ui.Modelselect.Items.Cast<object>());
            Assert.Equal(new[] { "Data Matrix ECC 200", "PDF417" }, Models);
        }

        [Fact]
        public void Selectpath_SetsTheTrainingImage()
        {
            string image = Draw();
            Start(image);
            // The button opens a modal dialog that blocks this thread, so a WinForms timer,
            // ticking on the dialog's message loop, fills in and confirms it.
            Timer timer = new Timer { Interval = 500, Enabled = true };
            timer.Tick += (sender, e) =>
            {
                timer.Stop();
                // Mono 的文件对话框：填入文件名，再点“Open”
                Control[] dialog = Application.OpenForms.Cast<Form>().Single(f => f.Text == "请选择图像文件路径").Controls.Cast<Control>().ToArray();
                dialog.OfType<ComboBox>().First(c => c.Text == "").Text = image;
                Button open = dialog.OfType<Button>().Single(b => b.Text == "Open");
                // BeginInvoke queues the click so that it runs after this Tick handler returns.
                open.BeginInvoke(new Action(open.PerformClick));
            };
            ui.btn_selectPath.PerformClick();
            // PerformClick returns only after the dialog has closed, so the path is already
            // stored.
            Assert.Equal(image, tool.imageDirectoryPath);
            Assert.Equal(image, ui.tbx_imagePath.Text);
        }

        [Fact]
        public void CreateTickedTypes_SavesEachTickedModel()
        {
            Start(Draw());
            // With ticked types, a model is saved for each one even on a blank image, unlike
            // Create.
            CreateTicked(ui.QRCode, ui.GS1AztecCode);
            Assert.Equal(new object[] { "模板.0", "模板.1" }, ui.Modelselect.Items.Cast<object>());
            Assert.Equal(new[] { "GS1 Aztec Code", "QR Code" }, Models);
        }

        [Fact]
        public void ModelParameters_ReadEditSavePresetDelete()
        {
            Start(Draw());
            CreateTicked(ui.QRCode);
            ui.Modelselect.SelectedItem = "模板.0";
            // A QR model lists 18 parameter rows, with polarity first.
            Assert.Equal(18, ui.dataGridView1.Rows.Count);
            Assert.Equal("polarity", ui.dataGridView1.Rows[0].Cells[0].Value);
            string file = Path.Combine(dir, "DataCodeModel", "模板.0.dcm");
            ui.dataGridView1.Rows[0].Cells[1].Value = "light_on_dark";
            ui.btn_save.PerformClick();
            Assert.Contains("polarity=light_on_dark", File.ReadAllLines(file));
            // This preset rewrites the file, setting polarity to any and row 16 to "1".
            ui.btn_maximum.PerformClick();
            Assert.Contains("polarity=any", File.ReadAllLines(file));
            Assert.Equal("1", ui.dataGridView1.Rows[16].Cells[1].Value);
            // Delete acts on the selected model and removes both its file and its list entry.
            ui.btn_delete.PerformClick();
            Assert.False(File.Exists(file));
            Assert.Empty(ui.Modelselect.Items);
        }

        [Fact]
        public void RunJob_ReadsEveryCodeUpToCheckNum_AndHandsOnOutputs()
        {
            // GDI+ rotates clockwise for positive angles on screen, so -30 turns the right code
            // 30° counter-clockwise; the angle assertion below expects 30.
            string image = Draw((BarcodeFormat.QR_CODE, "LEFT", 50, 100, 0), (BarcodeFormat.QR_CODE, "RIGHT", 400, 100, -30));
            Start(image);
            Create(image);
            Link();
            UI_Job.M_instance.btn_run.PerformClick();
            Assert.Contains("查找二维码 运行成功", Out);
            var results = (List<DataCodeResult>)Cthread.FindJobByName("流程1").GeOutPutParamByName("查找二维码.二维码集合", DataType.DataCodeResult);
            Assert.Equal(new[] { "LEFT", "RIGHT" }, results.Select(r => r.ResultString).OrderBy(s => s));
            Assert.Equal(2, ui.dgv_barcordFindResult.Rows.Count);
            // The single-string output equals the first entry of the collection.
            Assert.Equal(results[0].ResultString, Cthread.FindJobByName("流程1").GeOutPutParamByName("查找二维码.二维码", DataType.String));
            Assert.Equal(30, results.Single(r => r.ResultString == "RIGHT").DataAngle, 0);
            // Lowering this control to 1 leaves one result on the next run.
            ui.cNumericUpDown6.Value = 1;
            Assert.True(tool.ExeModule());
            Assert.Single(tool.L_result);
            // With a broken link the run fails and ExeModule returns false.
            tool.Linkstring = "采集图像.其他";
            Assert.False(tool.ExeModule());
        }

        [Fact]
        public void Run_NoCodeFound_ReturnsFalseAndLogsTheError()
        {
            Start(Draw());
            // Only Data Matrix is ticked and the image is blank, so the run finds nothing.
            CreateTicked(ui.DataMatrixECC200);
            Link();
            Assert.False(tool.ExeModule());
            Assert.Contains("ArgumentOutOfRangeException", File.ReadAllText(Path.Combine(dir, "Error.log")));
        }

        [Fact]
        public void ClickResultRow_ShowsThatCode_HeaderClickDoesNothing()
        {
            string image = Draw((BarcodeFormat.QR_CODE, "LEFT", 50, 100, 0), (BarcodeFormat.QR_CODE, "RIGHT", 400, 100, 0));
            Start(image);
            Create(image);
            Link();
            ui.btn_run.PerformClick();
            Bitmap all = Window();
            // The log is deleted so that the final assertion sees only errors from the two clicks.
            File.Delete(Path.Combine(dir, "Error.log"));
            // Row index -1 is a header click and must leave the display as it is.
            tool.Click_Result_Dgv(new DataGridViewCellEventArgs(0, -1));
            Assert.True(Same(all, Window()));
            // Clicking row 1 redraws that code alone, so the window differs from the all-codes
            // shot.
            tool.Click_Result_Dgv(new DataGridViewCellEventArgs(0, 1));
            Assert.False(Same(all, Window()));
            Assert.False(File.Exists(Path.Combine(dir, "Error.log")));
        }
    }
}
