/*
 * Float and array extension helpers, plus a tagged text format for atlas parts and glyphs.
 * Encoding writes each field between a begin key and an end key taken from the two parallel key
 * arrays. Decoding and the Get helpers read the fields back through GetValue. Index 0 holds the id
 * or glyph, 1 to 4 the rect, 5 the rotated flag as 1 or 0, and 6 to 8 the glyph offsets and
 * advance.
 */
using UnityEngine;

namespace Talvolor
{
	public static class Generic
	{
	
	#region Extends
		/// <summary>
		/// Determines whether the specified value has no fractional part.
		/// </summary>
		/// <returns><c>true</c> if the value is a whole number; otherwise, <c>false</c>.</returns>
		/// <param name="value">Value.</param>
		public static bool IsRounded(this float value)
		{
			// For example, 3.0 returns true, while 3.5 casts to 3 and returns false.
			return value == (int)value;
		}
	
		public static float RoundTo(this float value, int to)
		{
			switch(to)
			{
				case 1:
					// Rounds by formatting to the given number of decimals and parsing the text
					// back. For example, 1.26 with to=1 becomes "1.3" and then 1.3. Any to outside
					// 1 to 6, including 0 or negative, gives seven decimals.
					return float.Parse( string.Format("{0:0.0}", value) );
				case 2:
					return float.Parse( string.Format("{0:0.00}", value) );
				case 3:
					return float.Parse( string.Format("{0:0.000}", value) );
				case 4:
					return float.Parse( string.Format("{0:0.0000}", value) );
				case 5:
					return float.Parse( string.Format("{0:0.00000}", value) );
				case 6:
					return float.Parse( string.Format("{0:0.000000}", value) );
				default:
					return float.Parse( string.Format("{0:0.0000000}", value) );
			}
		}

			/// <summary>
			/// Swaps elements from both ends toward the middle in place and returns the same array.
			/// With an odd length the middle element stays put.
			/// </summary>
			public static T[] Reverse<T>(this T[] array)
			{
				T temp;
				for (int i = 0; i < array.Length / 2; i++)
				{
					temp = array[i];
					array[i] = array[array.Length - i - 1];
					array[array.Length - i - 1] = temp;
				}
				return array;
			}
	#endregion
	
	
	#region Polygon texture parsing and encoding
	
		/// <summary>
		/// These properties build new arrays on every access, so the methods below copy them into
		/// locals once per call.
		/// </summary>
		public static string[] codingKeysBegin	{	get {	return new string[] {" --", " x-", " y-", " w-", " h-", " r-", " xx-", " yy-", " aa-"};				}	}
		public static string[] codingKeysEnd	{	get {	return new string[] {"-- ", "-x ", "-y ", "-w ", "-h ", "-r ", "-xx ", "-yy ", "-aa "};				}	}
			
		public static void TexturePartDecode(string codingLine, out string id, out Rect rect, out bool rotated)
		{
			string[] codingKeysBegin = Generic.codingKeysBegin;
			string[] codingKeysEnd = Generic.codingKeysEnd;
			
			id = GetValue(codingLine, codingKeysBegin[0], codingKeysEnd[0]);
			rect = GetRect(codingLine, codingKeysBegin, codingKeysEnd);
			// Any flag value other than 1 gives false, and non-integer text makes int.Parse throw.
			rotated = int.Parse(GetValue(codingLine, codingKeysBegin[5], codingKeysEnd[5])) == 1;
		}
		
		public static string TexturePartEncode(string id, Rect rect, bool rotated)
		{
			string[] codingKeysBegin = Generic.codingKeysBegin;
			string[] codingKeysEnd = Generic.codingKeysEnd;
			
			// Rect fields are cast to int, so fractions are dropped: an x of 10.7 is written as
			// 10.
			return codingKeysBegin[0] + id + codingKeysEnd[0] +
	              codingKeysBegin[1] + (int)rect.x + codingKeysEnd[1] +
	              codingKeysBegin[2] + (int)rect.y + codingKeysEnd[2] +
	              codingKeysBegin[3] + (int)rect.width + codingKeysEnd[3] +
	              codingKeysBegin[4] + (int)rect.height + codingKeysEnd[4] +
	              codingKeysBegin[5] + (rotated?1:0) + codingKeysEnd[5];
		}
		
		public static void GlyphPartDecode(string codingLine, out string glyph, out Rect rect, out bool rotated, out int xOffset, out int yOffset, out int xAdvance)
		{
			string[] codingKeysBegin = Generic.codingKeysBegin;
			string[] codingKeysEnd = Generic.codingKeysEnd;
			
			glyph = GetValue(codingLine, codingKeysBegin[0], codingKeysEnd[0]);
			rect = GetRect(codingLine, codingKeysBegin, codingKeysEnd);
			rotated = int.Parse(GetValue(codingLine, codingKeysBegin[5], codingKeysEnd[5])) == 1;
			// The offsets and advance are parsed as ints, so fractional or missing values throw.
			xOffset = int.Parse(GetValue(codingLine, Generic.codingKeysBegin[6], Generic.codingKeysEnd[6]));
			yOffset = int.Parse(GetValue(codingLine, Generic.codingKeysBegin[7], Generic.codingKeysEnd[7]));
			xAdvance = int.Parse(GetValue(codingLine, Generic.codingKeysBegin[8], Generic.codingKeysEnd[8]));
		}
		
		public static string GlyphPartEncode (string glyph, Rect rect, bool rotated, int xOffset, int yOffset, int xAdvance)
		{
			string[] codingKeysBegin = Generic.codingKeysBegin;
			string[] codingKeysEnd = Generic.codingKeysEnd;
			
			return codingKeysBegin[0] + glyph + codingKeysEnd[0] +
	              codingKeysBegin[1] + (int)rect.x + codingKeysEnd[1] +
	              codingKeysBegin[2] + (int)rect.y + codingKeysEnd[2] +
	              codingKeysBegin[3] + (int)rect.width + codingKeysEnd[3] +
	              codingKeysBegin[4] + (int)rect.height + codingKeysEnd[4] +
	              codingKeysBegin[5] + (rotated?1:0) + codingKeysEnd[5] +
	              codingKeysBegin[6] + xOffset + codingKeysEnd[6] +
	              codingKeysBegin[7] + yOffset + codingKeysEnd[7] +
	              codingKeysBegin[8] + xAdvance + codingKeysEnd[8];
		}
		
		
		/// <summary>
		/// Reads only the field that TexturePartDecode returns as id and GlyphPartDecode returns as
		/// glyph.
		/// </summary>
		public static string GetId (string codingLine)
		{
			return GetValue(codingLine, codingKeysBegin[0], codingKeysEnd[0]);
		}
		
		public static Rect GetRect (string codingLine)
		{
			return GetRect (codingLine, codingKeysBegin, codingKeysEnd);
		}
		
		public static Rect GetRect (string codingLine, string[] codingKeysBegin, string[] codingKeysEnd)
		{
			// Values are parsed as floats, though encoding writes whole numbers.
			return new Rect (float.Parse(GetValue(codingLine, codingKeysBegin[1], codingKeysEnd[1])),
			                 float.Parse(GetValue(codingLine, codingKeysBegin[2], codingKeysEnd[2])),
			                 float.Parse(GetValue(codingLine, codingKeysBegin[3], codingKeysEnd[3])),
			                 float.Parse(GetValue(codingLine, codingKeysBegin[4], codingKeysEnd[4])));
		}
		
		public static bool GetRotated (string codingLine)
		{
			return int.Parse (GetValue (codingLine, codingKeysBegin [5], codingKeysEnd [5])) == 1;
		}
		
		public static int GetXOffset (string codingLine)
		{
			return int.Parse (GetValue (codingLine, codingKeysBegin [6], codingKeysEnd [6]));
		}
		
		public static int GetYOffset (string codingLine)
		{
			return int.Parse (GetValue (codingLine, codingKeysBegin [7], codingKeysEnd [7]));
		}
		
		public static int GetXAdvance (string codingLine)
		{
			return int.Parse (GetValue (codingLine, codingKeysBegin [8], codingKeysEnd [8]));
		}
		
		public static string GetValue (string codingLine, string keyBegin, string keyEnd)
		{
			// Both keys match at their first occurrence, and the value is the text between them.
			// For example, in " --a-- x-5-x " the keys " x-" and "-x " yield "5". The longer xx,
			// yy and aa keys do not contain the x or y keys.
			int startIndex = codingLine.IndexOf (keyBegin) + keyBegin.Length;
			return codingLine.Substring (startIndex, codingLine.IndexOf (keyEnd) - startIndex);
		}
		
	#endregion
	}
}
