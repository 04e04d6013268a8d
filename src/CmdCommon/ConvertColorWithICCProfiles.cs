using ImageMagick;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;

namespace CmdCommon
{
    /// <summary>
    /// Represents ICC color profile conversion settings.
    /// </summary>
    public class ConvICCSettings
    {
        /// <summary>
        /// Path to the source ICC profile.
        /// </summary>
        [System.Xml.Serialization.XmlElement("szInputICC")]
        public string srcICCProf = "";
        /// <summary>
        /// Path to the target ICC profile.
        /// </summary>
        [System.Xml.Serialization.XmlElement("szOutputICC")]
        public string dstICCProf = "";
        /// <summary>
        /// Indicates whether to apply black point compensation.
        /// </summary>
        [System.Xml.Serialization.XmlElement("bBlkPtComp")]
        public bool blkPtComp = true;
        /// <summary>
        /// Specifies the rendering intent for color conversion.
        /// </summary>
        [System.Xml.Serialization.XmlElement("byRendIntent")]
        public int renderingIntent = (int)RenderingIntent.Perceptual;

    }

    /// <summary>
    /// Handles conversion between color spaces using ICC profiles.
    /// </summary>
    public class ConvertColorWithICCProfiles
    {
        /// <summary>
        /// Returns 0 on success or a negative code. On every early error return, bmp is left
        /// unchanged.
        /// </summary>
        public static int ConvertColor(string settingsFile, ref Bitmap bmp)
        {
            // This must be set before the first MagickImage is created so Magick.NET loads its
            // coder modules from the lib folder beside the executable. It affects this process
            // only.
            string magickModulePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\lib";
            System.Environment.SetEnvironmentVariable("MAGICK_CODER_MODULE_PATH", magickModulePath, System.EnvironmentVariableTarget.Process);

            ConvICCSettings iccSettings = new ConvICCSettings();
            if (!Utility.LoadXML(settingsFile, ref iccSettings))
                return (int)ErrorCode.PRINT_C_LOADXML_FAILED;
            // Both profile paths are required. An empty one gives -3128 before any file check.
            if (iccSettings.srcICCProf.IsEmpty() || iccSettings.dstICCProf.IsEmpty())
                return (int)ErrorCode.PRINT_C_ICC_MISSING;
            if (!iccSettings.srcICCProf.IsEmpty() && !iccSettings.srcICCProf.IsFileExist())
                return (int)ErrorCode.PRINT_C_INICC_MISSING;
            if (!iccSettings.dstICCProf.IsEmpty() && !iccSettings.dstICCProf.IsFileExist())
                return (int)ErrorCode.PRINT_C_OUTICC_MISSING;
            // The intent comes from XML as a plain int and must name a RenderingIntent member,
            // otherwise -3129.
            if (!System.Enum.IsDefined(typeof(ImageMagick.RenderingIntent), iccSettings.renderingIntent))
                return (int)ErrorCode.PRINT_C_RENDERINGINTENT_RANGE_INVALID;

            byte[] imageBuf;
            using (MemoryStream ms = new MemoryStream())
            {
                // The bitmap is round-tripped through PNG bytes so Magick.NET can read it without
                // GDI+ handles.
                bmp.Save(ms, ImageFormat.Png);
                imageBuf = ms.ToArray();
            }

            using (MagickImage mimg = new MagickImage(imageBuf))
            {
                mimg.RenderingIntent = (RenderingIntent)iccSettings.renderingIntent;
                mimg.BlackPointCompensation = iccSettings.blkPtComp;

                ColorProfile srcProf = new ColorProfile(iccSettings.srcICCProf);
                ColorProfile dstProf = new ColorProfile(iccSettings.dstICCProf);

                if (!mimg.TransformColorSpace(srcProf, dstProf))
                    return (int)ErrorCode.PRINT_C_INICC_APPLY_FAILED;

                // Strip drops embedded profiles and metadata from the converted image before it
                // goes back to a Bitmap.
                mimg.Strip();

                // The caller's reference now points to a new Bitmap built from the converted
                // bytes. GDI+ reads from the stream for the bitmap's lifetime, so it stays open.
                bmp = new Bitmap(new MemoryStream(mimg.ToByteArray()));
            }
            return 0;
        }

    }
}
