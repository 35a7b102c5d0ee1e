/*
 * xUnit tests for replace.exe, run through Run.Mono with empty input, each in a fresh temp folder
 * that serves as the working directory and holds the files the test writes. After each call they
 * read those files back to check what changed. The variable-mode test instead invokes the
 * program's entry point in this process, so that the environment variable it sets and its open
 * windows are visible to the test.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

public class ReplaceTests
{
    /// <summary>
    /// Returns the program's console output with line endings changed to "\n"; dir is the working
    /// directory that relative patterns are read against.
    /// </summary>
    static string Replace(string dir, params string[] args) => Run.Mono("replace.exe", dir, "", args);

    static string Read(string path) => File.ReadAllText(path);

    [Theory]
    [InlineData()]
    [InlineData("/?")]
    [InlineData("?")]
    [InlineData("-?")]
    public void PrintsHelp(params string[] args)
    {
        // With no arguments and with each of the three help switches, the usage line must appear.
        Assert.Contains("replace [/?|?|-?]", Replace(Run.TempDir(), args));
    }

    [Fact]
    public void ReplacesPlainTextInFileFolderAndWildcardNames()
    {
        string dir = Run.TempDir();
        Directory.CreateDirectory(Path.Combine(dir, "sub"));
        Directory.CreateDirectory(Path.Combine(dir, "all"));
        File.WriteAllText(Path.Combine(dir, "a.txt"), "Cat a.b axb");
        File.WriteAllText(Path.Combine(dir, "sub", "b.txt"), "cat");
        File.WriteAllText(Path.Combine(dir, "sub", "b.log"), "cat");
        File.WriteAllText(Path.Combine(dir, "sub", "ab.txt"), "cat");
        File.WriteAllText(Path.Combine(dir, "all", "c.dat"), "cat");
        File.WriteAllText(Path.Combine(dir, "all", "d"), "cat");

        // Matching ignores case by default: "cAT" replaces "Cat".
        Replace(dir, "a.txt", "cAT", "dog");
        // The dot is literal, so "A.B" replaces "a.b" but leaves "axb".
        Replace(dir, "a.txt", "A.B", "x");
        // Plain ASCII text saved in a two-byte encoding would contain zero bytes.
        Assert.DoesNotContain((byte)0, File.ReadAllBytes(Path.Combine(dir, "a.txt")));
        Assert.Equal("dog x axb", Read(Path.Combine(dir, "a.txt")));

        // The wildcard filters only that folder: b.txt matches, while b.log (wrong extension) and
        // ab.txt (wrong start) stay unchanged.
        Replace(dir, "sub/b*.txt", "cat", "owl");
        Assert.Equal("owl", Read(Path.Combine(dir, "sub", "b.txt")));
        Assert.Equal("cat", Read(Path.Combine(dir, "sub", "b.log")));
        Assert.Equal("cat", Read(Path.Combine(dir, "sub", "ab.txt")));

        // A bare pattern is resolved against the working directory, here the sub folder.
        Replace(Path.Combine(dir, "sub"), "*.log", "cat", "emu");
        Assert.Equal("emu", Read(Path.Combine(dir, "sub", "b.log")));

        // A folder name alone rewrites every file in it, with or without an extension.
        Replace(dir, "all", "cat", "yak");
        Assert.Equal("yak", Read(Path.Combine(dir, "all", "c.dat")));
        Assert.Equal("yak", Read(Path.Combine(dir, "all", "d")));

        // A folder that does not exist must not be created.
        Replace(dir, "none/*.txt", "cat", "yak");
        Assert.False(Directory.Exists(Path.Combine(dir, "none")));
    }

    [Fact]
    public void PlainTextEscapesPatternCharacters()
    {
        string dir = Run.TempDir();
        // Each needle holds a regular-expression metacharacter and must be matched literally;
        // "C++" and "a|b", for example, would match something else as patterns.
        File.WriteAllText(Path.Combine(dir, "a.txt"), "[x] C++ (y) C:\\dir ^a $5 a|b");
        Replace(dir, "a.txt", "[x]", "X");
        Replace(dir, "a.txt", "C++", "D");
        Replace(dir, "a.txt", "(y)", "Y");
        Replace(dir, "a.txt", "C:\\dir", "E");
        Replace(dir, "a.txt", "$5", "F");
        Replace(dir, "a.txt", "a|b", "G");
        Replace(dir, "a.txt", "^a", "H");
        Assert.Equal("X D Y E H F G", Read(Path.Combine(dir, "a.txt")));
    }

    [Fact]
    public void OptionLetterRMakesARegularExpressionAndIMakesItCaseSensitive()
    {
        string dir = Run.TempDir();
        File.WriteAllText(Path.Combine(dir, "a.txt"), "abc ABC a.c A.C");
        // /i makes plain matching case sensitive: only the literal "a.c" becomes "_", and "A.C" is
        // left.
        Replace(dir, "a.txt", "a.c", "_", "/i");
        Assert.Equal("abc ABC _ A.C", Read(Path.Combine(dir, "a.txt")));
        // /r treats "a.c" as a pattern and still ignores case, so "abc", "ABC" and "A.C" all
        // become "-", while "_" no longer fits.
        Replace(dir, "a.txt", "a.c", "-", "/r");
        Assert.Equal("- - _ -", Read(Path.Combine(dir, "a.txt")));
    }

    [Fact]
    public void VariableModeShowsTwoBoxesAndSetsTheNewValue()
    {
        Environment.SetEnvironmentVariable("REPLACE_TEST", "hello world");
        int closed = 0;
        // This timer ticks on the test thread, so it can close windows only while the program runs
        // a message loop for them.
        var timer = new Timer { Interval = 200 };
        timer.Tick += (sender, e) =>
        {
            // The list is copied first because closing a form removes it from OpenForms during the
            // loop.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                form.Close();
                closed++;
            }
        };
        timer.Start();
        typeof(replace.Program).Assembly.EntryPoint.Invoke(null, new object[] { new[] { "REPLACE_TEST", "world", "there", "/v" } });
        Assert.Equal(2, closed);
        Assert.Equal("hello there", Environment.GetEnvironmentVariable("REPLACE_TEST"));
        // For an unset variable the run must still show two windows, 4 in total; its value is not
        // checked.
        typeof(replace.Program).Assembly.EntryPoint.Invoke(null, new object[] { new[] { "REPLACE_UNSET", "world", "there", "/v" } });
        timer.Stop();
        Assert.Equal(4, closed);
    }
}
