/// <summary>
/// Asks the user for three strings in the text window, replaces the first occurrence of the second
/// string inside the first with the third, and prints the result. _Main fills the shared prompts
/// array and reads one answer per prompt into input at the same index. It then calls replace, which
/// reads input and writes finaltext. All fields are static, so replace depends on _Main having
/// filled input slots 1 to 3 first, and _Main prints finaltext only after replace has set it.
/// </summary>
internal sealed class _SmallBasicProgram
{
	private static Microsoft.SmallBasic.Library.Primitive lineBreak;
	
	private static Microsoft.SmallBasic.Library.Primitive prompts;
	
	private static Microsoft.SmallBasic.Library.Primitive i;
	
	private static Microsoft.SmallBasic.Library.Primitive input;
	
	private static Microsoft.SmallBasic.Library.Primitive text;
	
	private static Microsoft.SmallBasic.Library.Primitive query;
	
	private static Microsoft.SmallBasic.Library.Primitive index;
	
	private static Microsoft.SmallBasic.Library.Primitive buffer;
	
	private static Microsoft.SmallBasic.Library.Primitive position;
	
	private static Microsoft.SmallBasic.Library.Primitive finaltext;
	
	internal static void _Main()
	{
		Microsoft.SmallBasic.Library.Internal.SmallBasicApplication.BeginProgram();
		// Character code 10 is a line feed, used below to build multi-line output.
		lineBreak = Microsoft.SmallBasic.Library.Text.GetCharacter(((Microsoft.SmallBasic.Library.Primitive)(10)));
		prompts = Microsoft.SmallBasic.Library.Primitive.SetArrayValue(((Microsoft.SmallBasic.Library.Primitive)("Write your string")), prompts, ((Microsoft.SmallBasic.Library.Primitive)(1)));
		prompts = Microsoft.SmallBasic.Library.Primitive.SetArrayValue(((Microsoft.SmallBasic.Library.Primitive)("String to be replaced")), prompts, ((Microsoft.SmallBasic.Library.Primitive)(2)));
		prompts = Microsoft.SmallBasic.Library.Primitive.SetArrayValue(((Microsoft.SmallBasic.Library.Primitive)("String for substitution")), prompts, ((Microsoft.SmallBasic.Library.Primitive)(3)));
		i = ((Microsoft.SmallBasic.Library.Primitive)(1));
		while (true)
		{
			// The loop runs once per entry in prompts, so adding a prompt adds a read, and input
			// slot i always holds the answer to prompt i.
			if (!Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean((i <= Microsoft.SmallBasic.Library.Array.GetItemCount(prompts)))) {
				break;
			}
			// Every prompt after the first is separated from the previous answer by a blank line.
			if (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean((i > ((Microsoft.SmallBasic.Library.Primitive)(1))))) {
				Microsoft.SmallBasic.Library.TextWindow.WriteLine(lineBreak);
			}
			Microsoft.SmallBasic.Library.TextWindow.WriteLine(Microsoft.SmallBasic.Library.Primitive.GetArrayValue(prompts, i) + lineBreak + ((Microsoft.SmallBasic.Library.Primitive)("--------------")) + lineBreak);
			input = Microsoft.SmallBasic.Library.Primitive.SetArrayValue(Microsoft.SmallBasic.Library.TextWindow.Read(), input, i);
			i = (i + ((Microsoft.SmallBasic.Library.Primitive)(1)));
		}
		replace();
		Microsoft.SmallBasic.Library.TextWindow.WriteLine(lineBreak + ((Microsoft.SmallBasic.Library.Primitive)("---RESULT---")) + lineBreak + lineBreak + finaltext);
		Microsoft.SmallBasic.Library.TextWindow.PauseIfVisible();
		Microsoft.SmallBasic.Library.Internal.SmallBasicApplication.EndProgram();
	}
	
	/// <summary>
	/// Splits text around the first match of query into the part before it (buffer slot 1) and the
	/// part after it (buffer slot 2), then joins the two with the substitution from input slot 3.
	/// </summary>
	internal static void replace()
	{
		// text holds the whole text typed first, and query the piece to
		// find typed second.
		text = Microsoft.SmallBasic.Library.Primitive.GetArrayValue(input, ((Microsoft.SmallBasic.Library.Primitive)(1)));
		query = Microsoft.SmallBasic.Library.Primitive.GetArrayValue(input, ((Microsoft.SmallBasic.Library.Primitive)(2)));
		// Text.GetIndexOf gives the 1-based position of the first match, or 0 when query is
		// absent, which the check below relies on.
		index = Microsoft.SmallBasic.Library.Text.GetIndexOf(text, query);
		// Both pieces are reset to empty so that a repeated call does not append to an earlier
		// result.
		buffer = Microsoft.SmallBasic.Library.Primitive.SetArrayValue(((Microsoft.SmallBasic.Library.Primitive)("")), buffer, ((Microsoft.SmallBasic.Library.Primitive)(1)));
		buffer = Microsoft.SmallBasic.Library.Primitive.SetArrayValue(((Microsoft.SmallBasic.Library.Primitive)("")), buffer, ((Microsoft.SmallBasic.Library.Primitive)(2)));
		if (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean((index > ((Microsoft.SmallBasic.Library.Primitive)(0))))) {
			position = ((Microsoft.SmallBasic.Library.Primitive)(1));
			while (true)
			{
				if (!Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean((position <= Microsoft.SmallBasic.Library.Text.GetLength(text)))) {
					break;
				}
				// For text "hello world" and query "lo", index is 4, so positions 1 to 3 go to the
				// first piece, giving "hel".
				if (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean((position < index))) {
					buffer = Microsoft.SmallBasic.Library.Primitive.SetArrayValue(Microsoft.SmallBasic.Library.Primitive.GetArrayValue(buffer, ((Microsoft.SmallBasic.Library.Primitive)(1))) + Microsoft.SmallBasic.Library.Text.GetSubText(text, position, ((Microsoft.SmallBasic.Library.Primitive)(1))), buffer, ((Microsoft.SmallBasic.Library.Primitive)(1)));
				}
				else {
					// The match covers positions index to index - 1 + length of query, here 4 and
					// 5, which are skipped; positions 6 to 11 give " world".
					if (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean((position > (index - ((Microsoft.SmallBasic.Library.Primitive)(1))) + Microsoft.SmallBasic.Library.Text.GetLength(query)))) {
						buffer = Microsoft.SmallBasic.Library.Primitive.SetArrayValue(Microsoft.SmallBasic.Library.Primitive.GetArrayValue(buffer, ((Microsoft.SmallBasic.Library.Primitive)(2))) + Microsoft.SmallBasic.Library.Text.GetSubText(text, position, ((Microsoft.SmallBasic.Library.Primitive)(1))), buffer, ((Microsoft.SmallBasic.Library.Primitive)(2)));
					}
				}
				position = (position + ((Microsoft.SmallBasic.Library.Primitive)(1)));
			}
			// With substitution "p" the example yields "help world"; only the first match is
			// replaced, and any later matches stay in the second piece.
			finaltext = Microsoft.SmallBasic.Library.Primitive.GetArrayValue(buffer, ((Microsoft.SmallBasic.Library.Primitive)(1))) + Microsoft.SmallBasic.Library.Primitive.GetArrayValue(input, ((Microsoft.SmallBasic.Library.Primitive)(3))) + Microsoft.SmallBasic.Library.Primitive.GetArrayValue(buffer, ((Microsoft.SmallBasic.Library.Primitive)(2)));
		}
		else {
			// With no match the text is returned unchanged and the substitution is ignored.
			finaltext = text;
		}
	}
	
	public _SmallBasicProgram()
	{
	}
}
