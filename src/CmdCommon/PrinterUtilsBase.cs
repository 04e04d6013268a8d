/*
 * Base for per-model printer helpers. Subclasses supply the dummy driver name, the platen size,
 * the target extensions and KeywordHead, and GetPlatenScale turns the platen size into whole print
 * units.
 */
using System.Drawing;

namespace CmdCommon
{
    public abstract class PrinterUtilsBase
    {
        //焼き回数オプション
        public const int ConfigMMC = 0x00_01_00_00;
        //白黒反転OSDオプション
        public const int ConfigReversal = 0x00_02_00_00;

        public abstract string DummyDriver { get; }

        /// <summary>
        /// プラテンサイズを取得する
        /// </summary>
        public abstract SizeF GetPlatenSize(Json.Map Option);

        /// <summary>
        /// The scale is fixed at 600, whatever the option holds.
        /// </summary>
        public int GetPrintScale(Json.Map Option)
        {
            return 600;
        }

        /// <summary>
        /// プラテンの縮尺値を取得する
        /// </summary>
        public Size GetPlatenScale(Json.Map Option)
        {
            var scale = GetPrintScale(Option);
            var size = GetPlatenSize(Option);
            // Each side is multiplied by 600 and truncated, so 14.5 by 16 gives 8700 by 9600.
            return new Size((int)(size.Width * scale), (int)(size.Height * scale));
        }

        public abstract string[] TargetExt { get; }

        /// <summary>
        /// 見出し一致文字列;
        /// </summary>
        public abstract string KeywordHead { get; }
    }
}
