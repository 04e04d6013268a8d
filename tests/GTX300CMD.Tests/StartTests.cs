/*
 * Tests dispatch by command name, the JSON round trip and each command's checks, which fail before
 * the native library is called. Line splits at spaces and replaces % with the test folder, so
 * quotes stay in a value. The constructor's files give each check the input it needs.
 */
using CmdCommon;
using System.IO;
using Xunit;

namespace GTX300CMD.Tests
{
    /// <summary>
    /// The start, and the checks of each command that come before the native library.
    /// </summary>
    public class StartTests : ProgramTest
    {
        public StartTests()
        {
            // f is text with no extension and not XML, d.arx3 is empty but has the print data
            // extension, and s.xml holds valid settings.
            File.WriteAllText(In("f"), "not xml");
            File.WriteAllText(In("d.arx3"), "");
            Settings("s.xml", 0);
        }

        [Fact]
        public void StartDispatchesByName()
        {
            // No arguments return 0, while an unknown name and a switch in the command's place
            // both fail. Names ignore case, since PrInT reaches print's key check.
            Assert.Equal(0, Run());
            Assert.Equal(-3002, Run("nosuch"));
            Assert.Equal(-3001, Run("-X", "a"));
            Assert.Equal(-3101, Run("PrInT", "-Q"));
        }

        [Fact]
        public void JsonGivesBackTheStringsItWrote()
        {
            var map = new Json.Map { { "szFileName", @"C:\temp\new/a.png" } };
            // Backslashes and slashes in a string survive a round trip through MapToJson and
            // JsonToMap.
            Assert.Equal(map["szFileName"], Json.JsonToMap(Json.MapToJson(map))["szFileName"]);
        }

        /// <summary>
        /// Each line fails one step of Send.Check, in order: an unknown key, neither P nor N, an
        /// unknown printer, N as two quote characters, A without the extension, and D not a
        /// boolean.
        /// </summary>
        [Theory]
        [InlineData(-3301, "send -Q")]
        [InlineData(-3305, "send -A %d.arx3")]
        [InlineData(-3302, "send -P nosuch")]
        [InlineData(-3306, "send -N \"\"")]
        [InlineData(-3303, "send -N 127.0.0.1 -A %f")]
        [InlineData(-3304, "send -N 127.0.0.1 -A %d.arx3 -D maybe")]
        public void SendChecks(int code, string line) => Assert.Equal(code, Line(line));

        /// <summary>
        /// -T with no value is not null, so it fails as invalid rather than missing.
        /// </summary>
        [Theory]
        [InlineData(-4901, "printtime -Q")]
        [InlineData(-4902, "printtime -A %f -T %t")]
        [InlineData(-4903, "printtime -A %d.arx3")]
        [InlineData(-4904, "printtime -A %d.arx3 -T")]
        public void PrintTimeChecks(int code, string line) => Assert.Equal(code, Line(line));

        /// <summary>
        /// W and C must carry the print data extension, and a C that is absent fails too.
        /// </summary>
        [Theory]
        [InlineData(-4401, "separate -Q")]
        [InlineData(-4402, "separate -I %f")]
        [InlineData(-4403, "separate -I %d.arx3 -W %w.png")]
        [InlineData(-4404, "separate -I %d.arx3 -W %w.arx3")]
        public void SeparateChecks(int code, string line) => Assert.Equal(code, Line(line));

        /// <summary>
        /// \0 gives a NUL character as the value, which is neither empty nor a valid file path.
        /// </summary>
        [Theory]
        [InlineData(-4301, "status -Q")]
        [InlineData(-4307, "status -S")]
        [InlineData(-4302, "status -P nosuch")]
        [InlineData(-4308, "status -N \"\"")]
        [InlineData(-4303, "status -N 127.0.0.1")]
        [InlineData(-4304, "status -N 127.0.0.1 -S \0")]
        [InlineData(-4305, "status -N 127.0.0.1 -O \0")]
        [InlineData(-4306, "status -N 127.0.0.1 -M \0")]
        public void StatusChecks(int code, string line) => Assert.Equal(code, Line(line));

        /// <summary>
        /// -K 1 alone fails on P and N before K is looked at.
        /// </summary>
        [Theory]
        [InlineData(-4501, "printstart -Q")]
        [InlineData(-4504, "printstart -K 1")]
        [InlineData(-4502, "printstart -P nosuch")]
        [InlineData(-4505, "printstart -N \"\"")]
        [InlineData(-4503, "printstart -N 127.0.0.1 -K x")]
        public void PrintStartChecks(int code, string line) => Assert.Equal(code, Line(line));

        [Theory]
        [InlineData(-3101, "print -Q")]
        [InlineData(-3102, "print -X %missing")]
        [InlineData(-3103, "print -X %f -I %missing")]
        [InlineData(-3104, "print -X %f -I %f")]
        [InlineData(-3105, "print -X %f -I %f -P nosuch")]
        [InlineData(-3106, "print -X %f -I %f -A %o.png")]
        [InlineData(-3116, "print -X %f -I %f -A %o.arx3 -L 00000000 -O 0,0")]
        [InlineData(-3107, "print -X %f -I %f -A %o.arx3 -L 0000")]
        [InlineData(-3117, "print -X %f -I %f -A %o.arx3 -O 5")]
        [InlineData(-3108, "print -X %f -I %f -A %o.arx3 -S 01000100 -R 1000")]
        [InlineData(-3109, "print -X %f -I %f -A %o.arx3 -S 0100")]
        [InlineData(-3110, "print -X %f -I %f -A %o.arx3 -R 100")]
        [InlineData(-3112, "print -X %f -I %f -A %o.arx3 -D 361")]
        [InlineData(-3111, "print -X %f -I %f -A %o.arx3 -W maybe")]
        [InlineData(-3115, "print -X %f -I %f -A %o.arx3 -W 1 -D 90")]
        [InlineData(-3118, "print -X %f -I %f -N \"\"")]
        [InlineData(-3119, "print -X %f -I %f -A %o.arx3 -C %missing")]
        [InlineData(-3201, "print -X %f -I %f -A %o.arx3")]
        [InlineData(-3202, "print -X %s.xml -I %f -A %o.arx3")]
        public void PrintChecks(int code, string line) => Assert.Equal(code, Line(line));
    }
}
