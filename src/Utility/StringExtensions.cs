using System;
using System.Text;


namespace Utility {
	public static class StringExtensions {
		public static string NewlineEscape(this string str) {
			// Each "_NL_" marker becomes a newline.
			return str.Replace("_NL_", "\n");
		}
		
		public static string IntStringWithCommas(this int integer) {
			char[] digits = integer.ToString().ToCharArray();
			StringBuilder builder = new StringBuilder();
			for(int i = 0; i < digits.Length; ++i) {
				builder.Append(digits[i]);
				// A comma follows a digit (not a minus sign) whenever the count of digits after it is
				// a non-zero multiple of 3: 1234567 gives 1,234,567.
				if(((digits.Length - 1 - i) % 3 == 0) && (i < digits.Length - 1) && digits[i] != '-') {
					builder.Append(',');
				}
			}
			return builder.ToString();
		}
	}
}
