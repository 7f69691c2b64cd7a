/*
 * Reads the image file at imagePath into an HImage and publishes it as this tool's 图像 output with
 * type name Image; any failure is logged and gives false.
 */
using System;
using System.ComponentModel;
using HalconDotNet;

namespace ZenviNo
{
    /// <summary>
    /// 采集图像：读取命令行给出的图像文件，输出“图像”
    /// </summary>
    [Serializable]
    [DisplayName("采集图像")]
    public class AcqImage : ToolBase
    {
        internal string imagePath;

        public override bool ExeModule()
        {
            try
            {
                HImage image = new HImage();
                image.ReadImage(imagePath);
                // Later tools reach this image through the link 采集图像.图像.
                AddOutPutParam("图像", DataType.Image.ToString(), image);
                return true;
            }
            catch (Exception ex)
            {
                Log.SaveError(ex);
                return false;
            }
        }
    }
}
