/*
 * Holds the CSV special characters, with Delimiter and Quote exposed as views onto the array's
 * first two slots.
 */
namespace Mono.Csv
{
	public abstract class CsvFileCommon
	{
		private const int DelimiterIndex = 0;
		private const int QuoteIndex     = 1;

		/// <summary>
		/// Slot order matters: setting Delimiter to ';' overwrites SpecialChars[0] in place.
		/// </summary>
		protected char[] SpecialChars = new char[]{',', '"', '\r', '\n'};

		public char Delimiter
		{
			get { return SpecialChars [DelimiterIndex]; }
			set { SpecialChars [DelimiterIndex] = value; }
		}

		public char Quote
		{
			get { return SpecialChars [QuoteIndex]; }
			set { SpecialChars [QuoteIndex] = value; }
		}
	}
}
