/*
 * Tests the commands that work on print data files. Most tests build data with print -A through
 * the shared helpers, then read it back with extract or printtime and compare fields, image sizes,
 * pixels or times. Later steps in a test use files made by earlier ones, so the steps must run in
 * order.
 */
using CmdCommon;
using ImageMagick;
using System.Drawing;
using System.IO;
using Xunit;

namespace GTX300CMD.Tests
{
    /// <summary>
    /// The jobs on print data files: print -A, extract, printtime, merge and separate.
    /// </summary>
    public class FileTests : ProgramTest
    {
        [Fact]
        public void ExtractReadsBackWhatPrintMade()
        {
            var data = Data("a.arx3", ink: 2, copies: 3);
            // extract writes the settings to X and the picture to I; without S or D the 40 by 20
            // picture comes back at its pixel size.
            Assert.Equal(0, Run("extract", "-A", data, "-X", In("a.xml"), "-I", In("a.png")));
            var info = Utility.LoadXML(In("a.xml"), new GTDATA(0));
            Assert.Equal(("shirt", (byte)2, 3, "16x21"), (info.szJobName, info.byInk, info.uiCopies, info.szPlatenSize));
            Assert.Equal((400, 400, 50), (info.uiInkColor, info.uiInkWhite, info.uiWhiteness));
            using (var png = new Bitmap(In("a.png")))
                Assert.Equal(new Size(40, 20), png.Size);
            Assert.Equal(0, Run("extract", "-A", data, "-I", In("s.png"), "-S", "00100010"));
            using (var png = new Bitmap(In("s.png")))
                Assert.Equal(new Size(10, 5), png.Size);
            // An empty X sends the XML to standard output, so Output runs the program in its own
            // process.
            Assert.Contains("<szJobName>shirt</szJobName>", Output("extract", "-A", data, "-X", ""));
        }

        [Fact]
        public void PrintTurnsScalesAndConvertsTheImage()
        {
            // The 40 by 20 picture turned by 90 degrees comes back 20 by 40.
            Data("d.arx3", 2, 1, "-D", "90");
            Assert.Equal(0, Run("extract", "-A", In("d.arx3"), "-I", In("d.png")));
            using (var png = new Bitmap(In("d.png")))
                Assert.Equal(new Size(20, 40), png.Size);

            Data("w.arx3", 2, 1, "-W", "1");
            // -W 1 gives 800 white, where the plain print in the previous test gave 400.
            Assert.Equal(800, Extract(In("w.arx3")).uiInkWhite);

            // One inch wide, ten high: 6000 dots, so 30 + 6000 / 20 seconds, twice for ink 2.
            Data("s.arx3", 2, 1, "-S", "02542540");
            Assert.Equal(0, Run("printtime", "-A", In("s.arx3"), "-T", In("s.txt")));
            Assert.Equal("660", File.ReadAllText(In("s.txt")));

            // Magick.NET's built-in sRGB and Adobe RGB 1998 profiles are written as files and
            // named as source and destination in the conversion settings passed with -C.
            File.WriteAllBytes(In("srgb.icc"), ColorProfiles.SRGB.ToByteArray());
            File.WriteAllBytes(In("adobe.icc"), ColorProfiles.AdobeRGB1998.ToByteArray());
            Utility.SaveXML(In("c.xml"), new ConvICCSettings { srcICCProf = In("srgb.icc"), dstICCProf = In("adobe.icc") });
            Data("c.arx3", 2, 1, "-C", In("c.xml"));
            Assert.Equal(0, Run("extract", "-A", In("c.arx3"), "-I", In("c.png")));
            using (var png = new Bitmap(In("c.png")))
            {
                // Red converted from sRGB to Adobe RGB keeps less of its red value, while white
                // stays white.
                Assert.InRange(png.GetPixel(0, 0).R, 200, 240);
                Assert.Equal(Color.White.ToArgb(), png.GetPixel(39, 0).ToArgb());
            }
            // A PNG given as the conversion settings makes the conversion fail, and Execute
            // returns its code unchanged.
            Assert.Equal(-3120, Run("print", "-X", Settings("x.xml", 0), "-I", Image("x.png"), "-A", In("x.arx3"), "-C", In("x.png")));
        }

        [Fact]
        public void PrintTimeGrowsWithCopies()
        {
            Assert.Equal(0, Run("printtime", "-A", Data("1.arx3", copies: 1), "-T", In("1.txt")));
            Assert.Equal(0, Run("printtime", "-A", Data("2.arx3", copies: 2), "-T", In("2.txt")));
            var one = int.Parse(File.ReadAllText(In("1.txt")));
            Assert.True(one > 0);
            // Twice the copies give exactly twice the time.
            Assert.Equal(2 * one, int.Parse(File.ReadAllText(In("2.txt"))));
        }

        [Fact]
        public void MergeStacksBothFiles()
        {
            var first = Data("1.arx3", copies: 1);
            var second = Data("2.arx3", copies: 2);
            // -W 7 adds 7 to the sum of the two files' times, and printtime reports the same value
            // as the merged settings.
            Assert.Equal(0, Run("merge", "-I", first, "-A", second, "-W", "7", "-O", In("m.arx3")));
            Assert.Equal(0, Run("printtime", "-A", In("m.arx3"), "-T", In("m.txt")));
            var each = Extract(first).uiTime + Extract(second).uiTime;
            Assert.Equal(each + 7, Extract(In("m.arx3")).uiTime);
            Assert.Equal((each + 7).ToString(), File.ReadAllText(In("m.txt")));
        }

        [Fact]
        public void SeparateSplitsWhiteFromColour()
        {
            Assert.Equal(0, Run("separate", "-I", Data("cw.arx3", ink: 2), "-W", In("w.arx3"), "-C", In("c.arx3")));
            Assert.Equal(1, Extract(In("w.arx3")).byInk);
            Assert.Equal(0, Extract(In("c.arx3")).byInk);
            // With ink 0, separate fails and leaves no white file.
            Assert.True(Run("separate", "-I", Data("c0.arx3", ink: 0), "-W", In("w0.arx3"), "-C", In("c0.arx3")) < 0);
            Assert.False(File.Exists(In("w0.arx3")));
        }

        [Fact]
        public void FileErrors()
        {
            // print's Check does not read the ink, so ink 9 fails at a later step.
            Assert.Equal(-1106, Run("print", "-X", Settings("x.xml", 9), "-I", Image("x.png"), "-A", In("x.arx3")));
            File.WriteAllText(In("n.arx3"), "GTX300 but not print data");
            // A text file with the print data extension but no print data makes extract fail.
            Assert.Equal(-2002, Run("extract", "-A", In("n.arx3"), "-X", In("n.xml")));
        }
    }
}
