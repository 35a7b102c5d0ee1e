// Stand-in for the Small Basic library: Primitive, with only the members that
// src/_SmallBasicProgram.cs calls.
using System.Collections.Generic;
using System.Globalization;

namespace Microsoft.SmallBasic.Library
{
    public struct Primitive
    {
        private readonly string text;
        // Set only for values made from a number or by arithmetic; typed or cut text stays text.
        private readonly bool isNumber;
        private readonly Dictionary<string, Primitive> items;

        private Primitive(string text, bool isNumber, Dictionary<string, Primitive> items)
        {
            this.text = text;
            this.isNumber = isNumber;
            this.items = items;
        }

        internal int ItemCount => items == null ? 0 : items.Count;

        internal decimal ToNumber()
        {
            decimal.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out decimal number);
            return number;
        }

        private static Primitive FromNumber(decimal number) => new Primitive(number.ToString(CultureInfo.InvariantCulture), true, null);

        private static Primitive FromBoolean(bool value) => value ? "True" : "False";

        public static implicit operator Primitive(int number) => FromNumber(number);

        public static implicit operator Primitive(string text) => new Primitive(text, false, null);

        /// <summary>
        /// Typed or cut text that reads as a number is still joined here, unlike Small Basic, where
        /// "1" + "2" gives 3 because both operands parse as numbers.
        /// </summary>
        public static Primitive operator +(Primitive left, Primitive right) =>
            left.isNumber && right.isNumber ? FromNumber(left.ToNumber() + right.ToNumber()) : (Primitive)(left.ToString() + right.ToString());

        public static Primitive operator -(Primitive left, Primitive right) => FromNumber(left.ToNumber() - right.ToNumber());

        public static Primitive operator <(Primitive left, Primitive right) => FromBoolean(left.ToNumber() < right.ToNumber());

        public static Primitive operator >(Primitive left, Primitive right) => FromBoolean(left.ToNumber() > right.ToNumber());

        public static Primitive operator <=(Primitive left, Primitive right) => FromBoolean(left.ToNumber() <= right.ToNumber());

        public static Primitive operator >=(Primitive left, Primitive right) => FromBoolean(left.ToNumber() >= right.ToNumber());

        public static bool ConvertToBoolean(Primitive value) => string.Equals(value.ToString(), "True", System.StringComparison.OrdinalIgnoreCase);

        public static Primitive SetArrayValue(Primitive value, Primitive array, Primitive index)
        {
            var items = array.items == null ? new Dictionary<string, Primitive>() : new Dictionary<string, Primitive>(array.items);
            items[index.ToString()] = value;
            return new Primitive(null, false, items);
        }

        public static Primitive GetArrayValue(Primitive array, Primitive index) =>
            array.items != null && array.items.TryGetValue(index.ToString(), out Primitive value) ? value : "";

        public override string ToString() => text ?? "";
    }
}
