/*
 * Holds a string form variable named "V" plus its slot. The Value setter rejects text longer than
 * maxLen, then stores it and fires the change event. The string constructor reads
 * "slot,maxLen,justify[fill],prompt", and GenerateCommand writes the same fields back, quoting the
 * prompt.
 */
using System;

using BrameNia.Utils;

namespace BrameNia.Forming{
	public class FVStr: FormVar{
		private const int MaxLenAllowed = 64;
		string val;

		// setter checks val.Lenght againts maxLen
		public override string Value{
			get{	
				return val;
			}
			set{	
				if (value.Length > maxLen)
					throw new ArgumentException(L._("String variable value '{0}' to long. Max length given is {1}", value, maxLen + ""));
				else{
					val = value;
					FireValueChanged();
				}
			}
		}

		public override string Name{
			get{
				return "V" + _slot;
			}
		}

		// FV's gestalts from constructors
		public FVStr(int n) {
			_slot = n;
			maxLen = MaxLenAllowed;
			justify = 'N';
			fillChar = ' ';
			prompt = "STR" + _slot;
		}

		// "3,20,R,Wind Direction"
		public FVStr(string cmdArgs) {
			string[] splited = cmdArgs.Split(new char[]{','});
			_slot = int.Parse(splited[0]);
			maxLen = int.Parse(splited[1]);
			justify = splited[2][0];
			if (splited[2].Length == 2)
				fillChar = splited[2][1];
			else 
				fillChar = ' ';
			prompt = splited[3].Trim('\"');

			// For "3,20,R,x" the value starts as "3", set without the length check or event.
			val = "" + _slot; // init value
		}

		// inverse of FVStr(string cmdArgs)
		public override string GenerateCommand(){
			if (fillChar != ' ')
				return "V" + Joiner.CommaJoin(new object[]{_slot, maxLen, "" + justify + fillChar, '"' + prompt + '"'});
			else
				return "V" + Joiner.CommaJoin(new object[]{_slot, maxLen, justify, '"' + prompt + '"'});
		}

	}

}
