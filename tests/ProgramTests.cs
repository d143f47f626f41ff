/*
 * Runs the built autoSVGConv.dll as a separate dotnet process and checks the files it leaves in
 * the watched folder. The constructor gives each test its own random temp working folder, holding
 * the watched path and a "sub" folder inside it. Dispose kills the process and deletes that
 * folder. One test expects top-level SVGs to be replaced by PNGs while a nested SVG stays, and the
 * other expects an unreadable SVG to end the program.
 */
using SkiaSharp;
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using Xunit;

namespace autoSVGConv
{
    // Runs the built program as a user does, from a temp folder holding the watched folder.
    public class ProgramTests : IDisposable
    {
        private const String Watched = @"C:\xampp\htdocs\alim\public\assets\profiles\QRS";
        private readonly String work = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly Process process = new Process();

        public ProgramTests()
        {
            Directory.CreateDirectory(Path.Combine(work, Watched, "sub"));
            process.StartInfo = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "autoSVGConv.dll"))
                { WorkingDirectory = work, RedirectStandardOutput = true, RedirectStandardError = true };
        }

        public void Dispose()
        {
            process.Kill();
            Directory.Delete(work, true);
        }

        private String file(String name) => Path.Combine(work, Watched, name);

        private void writeSVG(String name, int width, int height)
        {
            File.WriteAllText(file(name), $"<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"{width}\" height=\"{height}\"/>");
        }

        [Fact]
        public async Task ConvertsTopLevelSVGsToPngAt160Dpi()
        {
            writeSVG("a.svg", 96, 48);
            writeSVG("b.svg", 30, 60);
            File.WriteAllText(file("b.png"), "old");
            writeSVG("sub/c.svg", 9, 9);
            process.Start();
            String output = "";
            // Output is read one character at a time, and the loop stops as soon as it ends with
            // "Sem ficheiros", so the read returns without waiting for the process to exit.
            Task read = Task.Run(() =>
            {
                int c;
                while (!output.EndsWith("Sem ficheiros") && (c = process.StandardOutput.Read()) >= 0)
                    output += (char)c;
            });

            // WhenAny hands back the read task only if it finished within 60 seconds; otherwise
            // the delay task comes back and the assertion fails.
            Assert.Same(read, await Task.WhenAny(read, Task.Delay(60000)));
            Assert.EndsWith("Sem ficheiros", output);
            Assert.Contains("A converter '" + Path.Combine(Watched, "a.svg") + "' ... OK", output);
            Assert.Contains("A converter '" + Path.Combine(Watched, "b.svg") + "' ... OK", output);
            Assert.False(File.Exists(file("a.svg")) || File.Exists(file("b.svg")));
            // Expected sizes are the SVG size times 160/96: 96×48 gives 160×80, and 30×60 gives
            // 50×100. b.png held "old" text beforehand, so decoding it shows it was overwritten.
            Assert.Equal(new SKSizeI(160, 80), SKBitmap.DecodeBounds(file("a.png")).Size);
            Assert.Equal(new SKSizeI(50, 100), SKBitmap.DecodeBounds(file("b.png")).Size);
            // Only files directly in the watched folder are converted.
            Assert.True(File.Exists(file("sub/c.svg")));
        }

        [Fact]
        public void UnreadableSVGEndsTheProgramAndStays()
        {
            File.WriteAllText(file("bad.svg"), "not an image");
            process.Start();

            // The program must end by itself within 60 seconds, with a nonzero exit code.
            Assert.True(process.WaitForExit(60000));
            Assert.NotEqual(0, process.ExitCode);
            Assert.True(File.Exists(file("bad.svg")));
            Assert.False(File.Exists(file("bad.png")));
        }
    }
}
