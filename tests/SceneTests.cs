/*
 * Runs the built program through StartTests.Run and checks the calls it prints, one per line. Two
 * tests parse the drawing and view transforms of rendered frames. The third takes an art file away
 * and checks the shutdown.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class SceneTests
{
    private static int Count(string output, string pattern)
    {
        // Anchoring the pattern to whole lines keeps a text such as Release from matching in the
        // middle of another line.
        return Regex.Matches(output, "^" + pattern + "$", RegexOptions.Multiline).Count;
    }

    [Fact]
    public void FrameDrawsTheStreetSixLightsAndTheTextFromTheCamera()
    {
        var (code, output) = StartTests.Run("16\n");
        Assert.Equal(0, code);
        Assert.Matches("^SetTransform 2 .*\nSetTransform 3 .*\nSetTransform 256 .*\n(.*\n){2}DrawSubset art/street.x 0\n(.*\n)*"
            + "DrawTextA Arrow keys.*\nPresent\n", output);
        // Three traffic lights with subsets 0 to 3 give 12 draws; three pedestrian lights with
        // subsets 0 to 2 give 9.
        Assert.Equal(12, Count(output, "DrawSubset art/trafficlight.x [0-3]"));
        Assert.Equal(9, Count(output, "DrawSubset art/pedlight.x [0-2]"));
        // One world transform for the street and one for each of the six lights.
        Assert.Equal(7, Count(output, "SetTransform 256 .*"));
        Assert.Equal(11, Count(output, "Release .*"));
    }

    [Fact]
    public void HeldArrowKeysMoveAndTurnTheViewAndNoKeyLeavesIt()
    {
        // Each line is a number and maybe a Win32 virtual-key code: 38 up, 37 left, 40 down. The
        // line "0" holds no key.
        var (code, output) = StartTests.Run("500 38\n1000 37\n0\n500 40\n");
        var views = Regex.Matches(output, "^SetTransform 2 (.*)$", RegexOptions.Multiline).Cast<Match>()
            .Select(view => view.Groups[1].Value.Split(' ').Select(float.Parse).ToArray()).ToArray();
        // One view for each input line.
        Assert.Equal(4, views.Length);
        Assert.Equal(17.5F, views[0][14], 3); // 2.5 forward from z = -20 along +z
        Assert.Equal(0.7071F, views[1][2], 3); // turned by pi/4: the view's z axis is (sin, 0, cos)
        Assert.Equal(0.7071F, views[1][10], 3);
        Assert.Equal(views[1], views[2]);
        Assert.Equal(views[2][14] + 2.5F, views[3][14], 3); // 2.5 back along the turned front
    }

    [Fact]
    public void MissingArtFileIsNamedAndTheProgramEndsWithoutALoop()
    {
        // Only three art files are copied, so the program hits the missing pedestrian light model.
        string directory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(Path.Combine(directory, "art"));
        foreach (string file in new[] { "street.x", "street.bmp", "trafficlight.x" })
        {
            File.Copy(Path.Combine(StartTests.Root, "art", file), Path.Combine(directory, "art", file));
        }

        var (code, output) = StartTests.Run("16\n", directory);
        // Deleting before the asserts removes the folder even when an assert fails.
        Directory.Delete(directory, true);
        Assert.Equal(0, code);
        // No Present and no DestroyWindow appear, but both Direct3D objects are still released,
        // the device first.
        Assert.Equal("MessageBoxA Missing file: art/pedlight.x\nUnregisterClassA Crossing\n"
            + "Release IDirect3DDevice9\nRelease IDirect3D9\n", output);
    }
}
