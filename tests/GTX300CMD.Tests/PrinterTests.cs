using System.IO;
using System.Linq;
using Xunit;

namespace GTX300CMD.Tests
{
    /// <summary>
    /// The jobs that talk to a printer: the stand-in's printer 127.0.0.1 in the test's folder.
    /// </summary>
    public class PrinterTests : ProgramTest
    {
        /// <summary>
        /// Points GTX300_PRINTERS at this test's own folder, replacing the value set once for all
        /// tests.
        /// </summary>
        public PrinterTests() => setenv("GTX300_PRINTERS", root, 1);

        private string[] Status(string part = "-S")
        {
            Assert.Equal(0, Run("status", "-N", "127.0.0.1", part, In("status.csv")));
            return Row(In("status.csv"));
        }

        private string[] Log(string kind)
        {
            Assert.Equal(0, Run("getlog", "-N", "127.0.0.1", "-L", In("log.csv")));
            return File.ReadLines(In("log.csv")).Where(line => line.Split(',')[1] == kind).ToArray();
        }

        [Fact]
        public void SendHoldsTheJob()
        {
            Assert.Equal(0, Run("send", "-N", "127.0.0.1", "-A", Data("a.arx3")));
            // Status()[2] is the number of held jobs: one after a send without D, two after a send
            // with D 1.
            Assert.Equal("1", Status()[2]);
            Assert.Equal(0, Run("send", "-N", "127.0.0.1", "-A", In("a.arx3"), "-D", "1"));
            Assert.Equal("2", Status()[2]);
            Assert.Equal(0, Run("flush", "-N", "127.0.0.1"));
            Assert.Equal(0, Run("send", "-N", "127.0.0.1", "-A", In("a.arx3"), "-D", "1"));
            // After a flush and one more send, printstart leaves no job held.
            Assert.Equal(0, Run("printstart", "-N", "127.0.0.1"));
            Assert.Equal("0", Status()[2]);
        }

        [Fact]
        public void PrintToThePrinter()
        {
            Assert.Equal(0, Run("print", "-X", Settings("a.xml", 2, 2), "-I", Image("a.png"), "-N", "127.0.0.1", "-O", "-100,50"));
            // The O part repeats the job name, ink, copies and platen size from the settings.
            Assert.Equal("shirt,2,2,16x21,0", string.Join(",", Status("-O")));
        }

        [Fact]
        public void ControlReachesThePrinter()
        {
            foreach (var name in new[] { "circulation", "autocleaning", "menulock", "menuunlock", "printdisable" })
                Assert.Equal(0, Run(name, "-N", "127.0.0.1"));
            // With menuunlock after menulock and printdisable last, printing is off, the menu is
            // unlocked and no job is held.
            Assert.Equal(new[] { "0", "0", "0" }, Status());
            Assert.Equal(new[] { "0", "1", "1", "0" }, Status("-M"));
            Assert.Equal(3, Log("operation").Length);
            Assert.True(Run("send", "-N", "127.0.0.1", "-A", Data("a.arx3")) < 0);
            Assert.Equal(0, Run("printenable", "-N", "127.0.0.1"));
            Assert.Equal(0, Run("send", "-N", "127.0.0.1", "-A", In("a.arx3")));
            Assert.Equal(0, Run("menulock", "-N", "127.0.0.1"));
            Assert.Equal(new[] { "1", "1", "1" }, Status());
            Assert.Equal(0, Run("flush", "-N", "127.0.0.1"));
            // flush empties the held jobs but leaves printing and the menu lock as they were.
            Assert.Equal(new[] { "1", "1", "0" }, Status());
            Assert.Equal("1", Status("-M")[3]);
        }

        [Fact]
        public void PrintStartPrintsTheHeldJob()
        {
            Assert.True(Run("printstart", "-N", "127.0.0.1") < 0);
            Assert.Equal(0, Run("send", "-N", "127.0.0.1", "-A", Data("a.arx3", copies: 2)));
            // K 3 prints three, then printstart without K prints the job's own two copies, so the
            // counter reads 5.
            Assert.Equal(0, Run("printstart", "-N", "127.0.0.1", "-K", "3"));
            Assert.Equal(0, Run("printstart", "-N", "127.0.0.1"));
            Assert.Equal(0, Run("number", "-N", "127.0.0.1", "-D", In("count.csv")));
            Assert.Equal("5", Row(In("count.csv"))[0]);
        }

        [Fact]
        public void NumberAndStatusWrite()
        {
            Assert.Equal(0, Run("number", "-N", "127.0.0.1", "-D", In("d.csv"), "-S", In("s.csv"), "-M", In("m.csv")));
            Assert.Equal("0", Row(In("d.csv"))[0]);
            Assert.Matches("^S[0-9A-F]{8}$", Row(In("s.csv"))[0]);
            // number writes the counter, the serial as S and eight hex digits, and an M value of
            // six hex pairs starting with 02.
            Assert.Matches("^02(:[0-9A-F]{2}){5}$", Row(In("m.csv"))[0]);
            // Empty paths send each part to standard output as a header line and a value line.
            Assert.Equal("counter\n0\nserial\n" + Row(In("s.csv"))[0] + "\n", Output("number", "-N", "127.0.0.1", "-D", "", "-S", ""));
            Assert.Equal("enabled,menulock,jobs\n1,0,0\n", Output("status", "-N", "127.0.0.1", "-S", ""));
        }

        [Fact]
        public void GetLogAndPickLog()
        {
            Assert.Equal(0, Run("circulation", "-N", "127.0.0.1"));
            Assert.Equal(0, Run("menulock", "-N", "127.0.0.1"));
            Assert.Equal(0, Run("send", "-N", "127.0.0.1", "-A", Data("a.arx3")));
            Assert.Single(Log("print"));
            File.AppendAllText(In("log.csv"), "100,maintenance,long ago\n");
            // picklog sorts the entries by kind into the P, O and M files. With the start date S
            // the appended entry at time 100 is left out, so the M file holds only circulation
            // after its header.
            Assert.Equal(0, Run("picklog", "-L", In("log.csv"), "-P", In("p.csv"), "-O", In("o.csv"), "-M", In("m.csv"), "-S", "1/1/2020"));
            Assert.EndsWith("job received: a.arx3", File.ReadAllLines(In("p.csv")).Single(line => line.Contains(",print,")));
            Assert.EndsWith(",operation,menu lock", File.ReadAllLines(In("o.csv"))[1]);
            Assert.EndsWith(",maintenance,circulation", File.ReadAllLines(In("m.csv")).Skip(1).Single());
            // With the end date E only the entry at time 100 remains.
            Assert.Equal(0, Run("picklog", "-L", In("log.csv"), "-M", In("m.csv"), "-E", "1/1/2001"));
            Assert.Equal(new[] { "time,kind,text", "100,maintenance,long ago" }, File.ReadAllLines(In("m.csv")));
        }

        [Fact]
        public void PrinterErrors()
        {
            // An unknown printer name, getlog without L and picklog on a missing log file each
            // fail with their command's own code.
            Assert.Equal(-3702, Run("flush", "-P", "nosuch"));
            Assert.Equal(-3903, Run("getlog", "-N", "127.0.0.1"));
            Assert.Equal(-4102, Run("picklog", "-L", In("missing.csv"), "-P", In("p.csv")));
        }
    }
}
