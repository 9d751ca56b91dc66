using System;
using System.Collections.Generic;
using System.Linq;
using BrameNia.Forming;
using BrameNia.Utils;
using System.Windows.Forms;

namespace BrameNia
{
	/// <summary>
	/// Fills a label text template with quoted literals, date, time and variable values; each call
	/// to Parse rebuilds the set of variables it touched.
	/// </summary>
	public class LPTextParser
	{
		public LPTextParser(BrameNia.Forming.FormDef form)
		{
			this.form = form;
		}

		FormDef form;

		Dictionary<string, FormVar> usedVars;
		/// <summary>
		/// Holds only the variables found by the latest Parse call; it is null before the first
		/// call.
		/// </summary>
		public FormVar [] UsedVars
		{
			get { return usedVars.Values.ToArray(); }
		}

		public string Parse(string text)
		{
			string resp = "";
			usedVars = new Dictionary<string,FormVar>();

			// A part that fails to format is reported in a message box and contributes nothing, so
			// the rest of the text still comes out.
			foreach(string s in MakeTextParts(text))
			{
				try
				{
					resp += TextParseOne(s);
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message);
				}
			}

			return resp;
		}

		static char[] CmdsFirstChar = new char[] { '"', 'V', 'C', 'T' };
		static string[] MonthNames = new string[]{"JAN","FEB","MAR","APR","MAY","JUN","JUL","AUG","SEP","OCT","NOV","DEC" };

		/// <summary>
		/// Splits text into tokens: "TT", quoted literals, and V/C/T runs that stop at the next
		/// quote, V, C or T. Any other character becomes "X". An unclosed quote ends the scan with
		/// "-".
		/// </summary>
		static string[] MakeTextParts(string text)
		{
			List<string> resp = new List<string>();
			int i = 0;
			while (i < text.Length)
			{
				// "TT" is checked before the V/C/T run, so it never swallows the following
				// characters as a T argument.
				if (i + 1 < text.Length && text.Substring(i, 2) == "TT")
				{	resp.Add("TT"); i += 2; continue; }
				switch (text[i])
				{
					case '"':
						int j = text.IndexOf('"', i+1);
						if (j == -1)
						{	resp.Add("-"); return resp.ToArray(); }
						j += 1;
						resp.Add(text.Substring(i, j-i));
						i = j;
						continue;

					case 'V':
					case 'C':
					case 'T':
						int k = i + 1;
						for (; k < text.Length; k++)
							if (CmdsFirstChar.Contains<char>(text[k]))
								break;
						int length = k - i;
						// A lone V, C or T with nothing after it cannot name anything and becomes
						// "X".
						if (length > 1)
							resp.Add(text.Substring(i, length));
						else
							resp.Add("X");
						i = k;
						continue;
				}
				resp.Add("X");
				i++;
			}
			return resp.ToArray();
		}

		private string TextParseOne(string s)
		{
			// Tokens are never empty, so s[0] is always present. A "T" token is at least two
			// characters long, since "TT" and runs longer than one are the only T tokens produced.
			switch (s[0])
			{
				case 'T':
					{
						switch (s[1])
						{
							case 'D':
								return FormatDate(s);
							case 'T':
								return FormatTime(); 
						}
						return "X";
					}

				case '"':
					// Trim removes the surrounding quotes; "-" and "X" tokens fall through to "+".
					return s.Trim('"');

				case 'C':
				case 'V':
					return FormatVar(s);

				default:
				case 'U':
					return "+";
			}
		}

		/// <summary>
		/// For a date-format code the next character is read without a bounds check, so a format
		/// ending in M, D or Y throws IndexOutOfRange. For example "DD.MN.Y2" gives "5.03.24": the
		/// day is not zero-padded, but MN is.
		/// </summary>
		private string FormatDate(string TD)
		{
			string resp = "";
			DateTime now = DateTime.Today;
			
			for (int i = 0; i < form.DateFormat.Length; i++)
				switch (form.DateFormat[i])
				{
					case 'M':
						i++;
						switch (form.DateFormat[i])
						{
							case 'E':
								resp += MonthNames[now.Month - 1];
								continue;
							case 'N':
								if (now.Month < 10)
									resp += "0" + now.Month;
								else
									resp += now.Month;
								continue;
						}
						throw new ArgumentException(L._("Invalid Date Format string: {0}", form.DateFormat));

					case 'D':
						i++;
						switch (form.DateFormat[i])
						{
							case 'D':
								resp += now.Day;
								continue;
						}
						throw new ArgumentException(L._("Invalid Date Format string: {0}", form.DateFormat));

					case 'Y':
						i++;
						string tmp = "" + now.Year;
						switch (form.DateFormat[i])
						{
							case '2':
								tmp = tmp.Substring(2);
								break;
							case '4':
								break;
							default:
								throw new ArgumentException(L._("Invalid Date Format string: {0}", form.DateFormat));
						}
						resp += tmp;
						break;
					default:
						resp += form.DateFormat[i];
						continue;
				}

			return resp;
		}

		/// <summary>
		/// Hour, minute and second are not padded, so 09:05:03 with "H:M:S" gives "9:5:3".
		/// </summary>
		private string FormatTime()
		{
			string resp = "";
			DateTime now = DateTime.Now;

			foreach (char c in form.TimeFormat)
				switch (c)
				{
					case 'H':
						resp += now.Hour;
						break;
					case 'M':
						resp += now.Minute;
						break;
					case 'S':
						resp += now.Second;
						break;
					default:
						resp += c; break;
				}
			return resp;
		}

		/// <summary>
		/// Reads one or two digits after the letter: "V12abc" looks up V12 and passes "abc" as
		/// modifiers. Leading zeros are dropped, so "V05" looks up V5. A missing or unknown
		/// variable yields "X".
		/// </summary>
		private string FormatVar(string vc)
		{
			int n = -1;
			int x = 0;

			if (vc.Length > 1)
				if (vc[1] >= '0' && vc[1] <= '9')
				{
					n = vc[1] - '0';
					x = 1;
				}

			if (vc.Length > 2)
				if (vc[2] >= '0' && vc[2] <= '9')
				{
					n *= 10;
					n += vc[2] - '0';
					x = 2;
				}

			if (n == -1)
				return "X";

			FormVar v = form.GetVarByName("" + vc[0] + n);

			if (v == null)
				return "X";

			usedVars[v.Name] = v;

			if (vc.Length > x + 1)
			{
				string m = vc.Substring(x + 1);
				return v.ParseWithModifiers(m);
			}

			return v.DisplayString;
		}
	}
}
