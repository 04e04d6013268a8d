/*
 * Supplies the GTX300-specific values that PrinterUtilsBase asks for: the dummy driver name, the
 * .arx3 extension, the GTX300 keyword and a platen size lookup.
 */
using static CmdCommon.Json;
using System.Drawing;

namespace GTX300CMD
{
    using CmdCommon;

    internal class GTX300Utils : PrinterUtilsBase
    {
        public override string DummyDriver => _dummyDriver;

        public override string[] TargetExt => _targetExt;

        public override string KeywordHead => _keywordHead;

        public override SizeF GetPlatenSize(Map Option)
        {
            // Each size is the millimetre size in its comment divided by 25.4, rounded except in
            // the fallback: 530 / 25.4 gives 21, and 420 / 25.4 gives 16.54. Codes 0 and 8 give
            // the same size; 5, 6, 7 and anything above 8 get the fallback.
            return Option.GetByte("byPlatenSize") switch
            {
                0       => new SizeF(16, 21),           // 400×530 A
                1       => new SizeF(16, 18),           // 400×460 B
                2       => new SizeF(14, 16),           // 350×400 C
                3       => new SizeF(10, 12),           // 250×300 D
                4       => new SizeF(7, 8),             // 170×200 E
                8       => new SizeF(16, 21),           // 400×530 A
                _       => new SizeF(14, 16.54f),       // 350×420 Unknown
            };
        }

        private const string _dummyDriver = "Brother GTX300 FileOutput";
        private const string _keywordHead = "GTX300";
        private static readonly string[] _targetExt = new string[] { ".arx3" };
    }
}
