/*
 * Starts the built program as a child process in a chosen folder, writes the given input to it and
 * collects its exit code and printed lines. Other test classes build on Run and Root. The tests
 * here check the frame count, the order of shutdown and the copying of short and long strings.
 */
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

public class StartTests
{
    /// <summary>
    /// The project's folder, out/'s parent: the program finds its art in art/ there.
    /// </summary>
    internal static readonly string Root = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(Module).Assembly.Location), ".."));

    /// <summary>
    /// Runs the built program in this 32-bit Mono with the stand-ins' input; gives its exit code and
    /// what it printed.
    /// </summary>
    internal static (int, string) Run(string input, string directory = null)
    {
        // The executable of the running test host is started with the program's assembly as its
        // argument.
        var start = new ProcessStartInfo(Process.GetCurrentProcess().MainModule.FileName, typeof(Module).Assembly.Location)
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            UseShellExecute = false,
            WorkingDirectory = directory ?? Root,
        };
        using (var process = Process.Start(start))
        {
            process.StandardInput.Write(input);
            // Closing input ends the stream, after which the program must close its window and
            // exit.
            process.StandardInput.Close();
            // Reading all output before WaitForExit keeps a full pipe from blocking the child
            // forever.
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return (process.ExitCode, output);
        }
    }

    [Fact]
    public void ThreeInputLinesGiveThreeFramesThenTheWindowClosesCleanly()
    {
        var (code, output) = Run("16\n16\n16\n");
        Assert.Equal(0, code);
        Assert.Equal(3, Regex.Matches(output, "^Present$", RegexOptions.Multiline).Count);
        // After the last frame: DestroyWindow, quit message, class unregistered, then the device
        // and Direct3D released in that order.
        Assert.Matches("Present\n(.*\n)*DestroyWindow\n(.*\n)*PostQuitMessage 0\nUnregisterClassA Crossing\n"
            + "Release IDirect3DDevice9\nRelease IDirect3D9\n$", output);
    }

    [Theory]
    [InlineData("short")]
    [InlineData("a text longer than the fifteen characters of the inline buffer")]
    public unsafe void CopyConstructorCopiesShortAndLongStrings(string text)
    {
        std.basic_string source, copy;
        Module.Construct(&source, Module.CString(text));
        Module.Construct(&copy, &source);
        Assert.Equal(text, new string(Module.c_str(&copy), 0, (int)Module.size(&copy)));
        Assert.Equal(0, Module.c_str(&copy)[text.Length]);
        // Above 15 characters the copy's text must live outside the struct; at or below it, at
        // offset 4.
        Assert.Equal(text.Length > 15, Module.c_str(&copy) != (sbyte*)((nint)(&copy) + 4) /*_Bx._Buf*/);
        // The copy must own its own buffer, even an inline one.
        Assert.NotEqual((nint)Module.c_str(&source), (nint)Module.c_str(&copy));
    }
}
