/*
 * Converts a variable descriptor between a packed string and fields. The layout is a two-digit
 * index, a type letter, a positioning letter, a decimal digit or 'N', then the pattern text.
 * SetFromString parses this layout, and GetStringForm rebuilds it. Any parse error is swallowed,
 * which leaves the fields that were set before the failure unchanged.
 */
namespace BrameNia.Scaleing {
	using System;
	using System.Text;

	class DataVar {
		public int VarIndex;
		public SfDataType DatType;
		public SfPositioning Poz;
		public int DecIx;
		public string Ptrn;

		public void SetFromString(string d) {
			try {
				// For example, "03AN2xyz" gives index 3.
				VarIndex = short.Parse(d.Substring(0, 2));
				switch (d[2]) {
				case 'A':
					DatType = SfDataType.ASCII;
					break;
				case 'N':
					DatType = SfDataType.Digits;
					break;
				case 'C':
					DatType = SfDataType.BCD;
					break;
				default:
					throw new Exception();
				}
				switch (d[3]) {
				case 'I':
					Poz = SfPositioning.Inverted;
					break;
				case 'N':
					Poz = SfPositioning.Normal;
					break;
				default:
					throw new Exception();
				}
				// 'N' or any other non-digit gives zero, while '2' gives 2.
				if (d[4] == 'N' || !char.IsDigit(d[4]))
					DecIx = 0;
				else
					DecIx = d[4] - '0';
				Ptrn = d.Substring(5);
			} catch {

			}
		}

		public string GetStringForm() {
			System.Text.StringBuilder sb = new StringBuilder(128);
			sb.Append(VarIndex.ToString("D2"));
			switch (DatType) {
			case SfDataType.ASCII:
				sb.Append('A');
				break;
			case SfDataType.Digits:
				sb.Append('N');
				break;
			case SfDataType.BCD:
				sb.Append('C');
				break;
			}
			switch (Poz) {
			case SfPositioning.Normal:
				sb.Append('N');
				break;
			case SfPositioning.Inverted:
				sb.Append('I');
				break;
			}
			// Zero is written back as 'N', so a parsed non-digit round-trips as 'N'.
			if (DecIx == 0)
				sb.Append('N');
			else
				sb.Append(DecIx);
			sb.Append(Ptrn);
			return sb.ToString();
		}
	}
}
