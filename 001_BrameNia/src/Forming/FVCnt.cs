/*
 * Holds a counter form variable: an integer value named "C" plus its slot, built from defaults or
 * from a comma-separated argument string and written back by GenerateCommand in the same field
 * order. The Value setter parses text to int, checks its decimal length against maxLen, stores it
 * and fires the change event.
 */
using System;

using BrameNia.Utils;

namespace BrameNia.Forming{
	public class FVCnt: FormVar{
		private const int MaxLenAllowed = 32;
		int step;
		int val;

		public int Step{
			get{ 
				return step; 
			} 
			set {
				step = value;
			}
		}
	
		// setter parses val to int and saves string
		public override string Value{
			get{
				return "" + val;
			}
			set{	
				int n;
				try {
					n = int.Parse(value);	// it will trow if not number
				} catch (Exception e) when (e is FormatException || e is OverflowException){
					throw new ArgumentException(L._("Non number value given to Counter Variable '{0}'", Prompt));
				}
				// The length counts a minus sign and drops leading zeros: with maxLen 3, "-99"
				// passes but "-100" throws, and "007" becomes 7 of length 1.
				if (("" + n).Length > maxLen){
					throw new ArgumentException(L._("Counter variable value '{0}' to long. Max length given is {1}", n, maxLen));
				} else {
					val = n;
					FireValueChanged();
				}
			}
		}

		public override string Name{
			get{
				return "C" + _slot;
			}
		}

		// FV's gestalts from constructors
		public FVCnt(int n) {
			_slot = n;
			maxLen = MaxLenAllowed;
			justify = 'N';
			fillChar = ' ';
			prompt = "CNT" + _slot;
			step = 1;
		}

		// '20,R,A/D' and '5,L,0,NTH/900'
		public FVCnt(string cmdArgs) {
			// Example "3,8,R0,1,\"Count\"" gives slot 3, maxLen 8, justify 'R', fillChar '0', step
			// 1 and prompt Count.
			string[] splited = cmdArgs.Split(new char[]{','});
			_slot = int.Parse(splited[0]);
			maxLen = int.Parse(splited[1]);
			justify = splited[2][0];
			if (splited[2].Length == 2)
				fillChar = splited[2][1];
			else 
				fillChar = ' ';
			step = int.Parse(splited[3]);
			prompt = splited[4].Trim('\"');
		}


		// inverse of FVCnt(string cmdArgs)
		public override string GenerateCommand(){
			// A space fill is left out, so "R" parses back to fill ' '.
			if (fillChar != ' ')
				return "C" + Joiner.CommaJoin(new object[]{_slot, maxLen, "" + justify + fillChar, step, '"' + prompt + '"'});
			else
				return "C" + Joiner.CommaJoin(new object[]{_slot, maxLen, justify, step, '"' + prompt + '"'});
		}

	}
}
