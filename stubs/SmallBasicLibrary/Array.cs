// Stand-in for the Small Basic library: Array, with only the member that
// src/_SmallBasicProgram.cs calls.
namespace Microsoft.SmallBasic.Library
{
    public static class Array
    {
        public static Primitive GetItemCount(Primitive array) => array.ItemCount;
    }
}
