// Stand-in for the Small Basic library: TextWindow, with only the members that
// src/_SmallBasicProgram.cs calls. The console is the text window.
using System;

namespace Microsoft.SmallBasic.Library
{
    public static class TextWindow
    {
        private static bool used;

        public static void WriteLine(Primitive data)
        {
            used = true;
            Console.WriteLine(data.ToString());
        }

        public static Primitive Read()
        {
            used = true;
            return Console.ReadLine() ?? "";
        }

        // Waits for a key only when the window was used and a terminal can give one.
        public static void PauseIfVisible()
        {
            if (used && !Console.IsInputRedirected)
            {
                Console.WriteLine("Press any key to continue...");
                Console.ReadKey(true);
            }
        }
    }
}
