using CmdCommon;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using Xunit;

namespace GTX300CMD.Tests
{
    /// <summary>
    /// Runs the program as Main does, on files in a temporary folder of each test's own, which is
    /// also where the printers live. Paths are relative, since a value that starts with "/" is a
    /// switch.
    /// </summary>
    public abstract class ProgramTest : IDisposable
    {
        protected readonly string root = Directory.CreateTempSubdirectory("gtx300").FullName;
        protected readonly string dir;

        protected ProgramTest() => dir = Path.GetRelativePath(Directory.GetCurrentDirectory(), root);

        // The native side reads the process environment, which Environment.SetEnvironmentVariable
        // leaves alone on Linux. Set once before any test runs, a test's own setenv later only
        // replaces the value.
        [DllImport("libc")]
        protected static extern int setenv(string name, string value, int overwrite);

        static ProgramTest() => setenv("GTX300_PRINTERS", Path.GetTempPath(), 1);

        protected string In(string name) => Path.Combine(dir, name);

        protected static int Run(params string[] args) => new CommandRunner(new CommandFactory()).Run(args);

        /// <summary>
        /// A command line split at spaces, "%" standing for the test's folder.
        /// </summary>
        protected int Line(string line) => Run(line.Replace("%", dir + "/").Split(' '));

        /// <summary>
        /// Runs the program in a process of its own and returns what it writes to standard output.
        /// </summary>
        protected string Output(params string[] args)
        {
            var info = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true };
            info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "GTX300CMD.dll"));
            foreach (var arg in args) info.ArgumentList.Add(arg);
            info.Environment["GTX300_PRINTERS"] = root;
            using var process = Process.Start(info);
            var output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            Assert.Equal(0, process.ExitCode);
            return output;
        }

        /// <summary>
        /// A 40x20 PNG, its left half red and its right half white.
        /// </summary>
        protected string Image(string name)
        {
            using var bitmap = new Bitmap(40, 20);
            using (var graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(Color.White);
                graphics.FillRectangle(Brushes.Red, 0, 0, 20, 20);
            }
            bitmap.Save(In(name), ImageFormat.Png);
            return In(name);
        }

        protected string Settings(string name, byte ink, int copies = 1)
        {
            Utility.SaveXML(In(name), new GTOPTION(0) { szJobName = "shirt", byInk = ink, uiCopies = copies });
            return In(name);
        }

        /// <summary>
        /// Print data made by print -A from the image.
        /// </summary>
        protected string Data(string name, byte ink = 2, int copies = 1, params string[] more)
        {
            string[] args = { "print", "-X", Settings(name + ".xml", ink, copies), "-I", Image(name + ".png"), "-A", In(name) };
            Assert.Equal(0, Run([.. args, .. more]));
            return In(name);
        }

        protected GTDATA Extract(string data)
        {
            Assert.Equal(0, Run("extract", "-A", data, "-X", data + ".xml"));
            return Utility.LoadXML(data + ".xml", new GTDATA(0));
        }

        /// <summary>
        /// The last line of a CSV file that the printer wrote, as its fields.
        /// </summary>
        protected static string[] Row(string file) => File.ReadAllLines(file)[^1].Split(',');

        public void Dispose() => Directory.Delete(root, true);
    }
}
