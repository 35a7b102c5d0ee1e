// Stand-in for the Small Basic library: the host calls that src/_SmallBasicProgram.cs makes
// around its program. The console needs no setting up.
using System;

namespace Microsoft.SmallBasic.Library.Internal
{
    public static class SmallBasicApplication
    {
        public static void BeginProgram()
        {
        }

        public static void EndProgram()
        {
            Console.Out.Flush();
        }
    }
}
