namespace BrameNia
{
	using System;

	/// <summary>
	/// Pair for codepages
	/// </summary>
	[Serializable]
	public class CodePagePair
	{
		/// <summary>
		/// Initializes a new instance of the CodePagePair class.
		/// </summary>
		public CodePagePair()
		{
		}

		/// <summary>
		/// Initializes a new instance of the CodePagePair class.
		/// </summary>
		/// <param name="code">code page</param>
		/// <param name="val">Label value</param>
		public CodePagePair(int code, string val)
		{
			// No checks are made, so any integer and any string, including null, are stored as
			// given.
			this.CodePage = code;
			this.LabelValue = val;			
		}

		/// <summary>
		/// Gets or sets code page
		/// </summary>
		public int CodePage { get; set; }

		/// <summary>
		/// Gets or sets label value
		/// </summary>
		public string LabelValue { get; set; }

		/// <summary>
		/// ToString override
		/// </summary>
		/// <returns>LP code string</returns>
		public override string ToString()
		{
			// For example, code 850 with label "X" gives "850 = X".
			return this.CodePage + " = " + this.LabelValue;
		}
	}
}
