/*
 * Tests for the Small Basic program, run under mono with its three answers piped in as lines. They
 * check the prompts and the text printed after the result marker.
 */
using Xunit;

public class SmallBasicProgramTests
{
    static string RunProgram(string input) => Run.Mono("SmallBasicProgram.exe", Run.TempDir(), input);

    /// <summary>
    /// Keeps only what follows the marker and its blank line.
    /// </summary>
    static string Result(string input) => RunProgram(input).Split(new[] { "---RESULT---\n\n" }, 2, System.StringSplitOptions.None)[1];

    [Fact]
    public void AsksThreeQuestionsAndReplacesTheFirstMatch()
    {
        // Replacing "cd" with "XY" in "12cd34" gives "12XY34".
        string output = RunProgram("12cd34\ncd\nXY\n");
        Assert.Contains("Write your string", output);
        Assert.Contains("String to be replaced", output);
        Assert.Contains("String for substitution", output);
        Assert.EndsWith("---RESULT---\n\n12XY34\n", output);
    }

    [Fact]
    public void AbsentOrEmptyPieceLeavesTheTextUnchanged()
    {
        Assert.Equal("abcdef\n", Result("abcdef\nzz\nXY\n"));
        // An empty piece counts as not found, so the text is printed unchanged.
        Assert.Equal("abcdef\n", Result("abcdef\n\nXY\n"));
    }
}
