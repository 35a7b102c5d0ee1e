// Stand-in for the Small Basic library: Text, with only the members that
// src/_SmallBasicProgram.cs calls. Positions count from 1.
using System;

namespace Microsoft.SmallBasic.Library
{
    public static class Text
    {
        public static Primitive GetCharacter(Primitive characterCode) => ((char)characterCode.ToNumber()).ToString();

        public static Primitive GetLength(Primitive text) => text.ToString().Length;

        public static Primitive GetSubText(Primitive text, Primitive start, Primitive length)
        {
            string value = text.ToString();
            int from = (int)start.ToNumber() - 1;
            int count = (int)length.ToNumber();
            if (from < 0 || from >= value.Length || count <= 0)
            {
                return "";
            }
            return value.Substring(from, Math.Min(count, value.Length - from));
        }

        // 0 when the piece is absent or empty.
        public static Primitive GetIndexOf(Primitive text, Primitive subText)
        {
            string piece = subText.ToString();
            return piece.Length == 0 ? 0 : text.ToString().IndexOf(piece, StringComparison.Ordinal) + 1;
        }
    }
}
