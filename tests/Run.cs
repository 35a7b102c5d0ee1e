/*
 * Helpers for the tests. One runs a built program under mono with given input, arguments and
 * working directory and returns its output. The other makes a fresh temp folder per test, which is
 * not deleted afterwards.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

static class Run
{
    // Runs a program built beside the tests with mono and returns what it prints.
    public static string Mono(string exe, string workDir, string input, params string[] args)
    {
        // The path and each argument are wrapped in double quotes, so an argument containing
        // spaces stays one argument.
        var info = new ProcessStartInfo("mono", string.Join(" ", new[] { Path.Combine(AppDomain.CurrentDomain.BaseDirectory, exe) }.Concat(args).Select(a => "\"" + a + "\"")))
        {
            WorkingDirectory = workDir,
            UseShellExecute = false,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        using (var process = Process.Start(info))
        {
            process.StandardInput.Write(input);
            // Closing input lets a program that reads to end of input finish instead of waiting.
            process.StandardInput.Close();
            // Output is read fully before WaitForExit so that a full output pipe cannot stall the
            // child.
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            // Windows line endings become "\n" so that assertions can use one form.
            return output.Replace("\r\n", "\n");
        }
    }

    public static string TempDir()
    {
        // A random name keeps tests apart when they run in parallel.
        string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(dir);
        return dir;
    }
}
