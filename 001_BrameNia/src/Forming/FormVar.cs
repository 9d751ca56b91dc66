using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

using BrameNia.Utils;

namespace BrameNia.Forming{
	public abstract class FormVar {
		public delegate void ValueChangedHandler(FormVar fv);
		private ValueChangedHandler am;
		protected int _slot;
		protected int maxLen;
		protected char justify;
		protected char fillChar;
		protected string prompt;

		// properties
		public abstract string Value {get; set;}
		public abstract string Name { get;}

		public abstract string GenerateCommand();

		public event ValueChangedHandler ValueChanged {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				am += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				am -= value;
			}
		}

		public int Slot {
			get {
				return _slot;
			}
		}

		public int MaxLen {
			get{
				return maxLen;
			}
			set{
				maxLen = value;
			}
		}

		public char Justify {
			get{
				return justify;
			}
			set{
				justify = value;
			}
		}

		public char FillChar {
			get{
				return fillChar;
			}
			set{
				fillChar = value;
			}
		}

		public string Prompt {
			get{
				 return prompt;
			}
			set{
				prompt = value;
			}
		}

		public string DisplayString{
			get{
				// The result is never shorter than Value, so with maxLen below Value.Length 'L',
				// 'R' and 'C' return Value unchanged.
				switch (justify) {
				case 'N': // no filling
					return Value;

				case 'L': // left justified 
					string pStr = Value;
					while (pStr.Length < maxLen)
						pStr += fillChar;
					return pStr;

				case 'R': // right justified
					pStr = "";
					int no = maxLen - Value.Length;
					for (int i = 0; i < no; i++)
						pStr += fillChar;
					pStr += Value;
					return pStr;

				case 'C': // centered
					pStr = "";
					// Integer division puts the odd fill char on the right: Value "ab", maxLen 5
					// gives one fill before and two after.
					no = (maxLen - Value.Length)/2;
					for (int i = 0; i < no; i++)
						pStr += fillChar;
					pStr += Value;
					while (pStr.Length < maxLen)
						pStr += fillChar;
					return pStr;

				default:	
					throw new System.ArgumentException("Variable justify filled not allowed");
				}
			}
		}

		private static char[] ModsFirstChars = new char[]{'>', '<', 'R', 'L', 'M', '#', 'X'};

		// will split >0L20>1X#?R5 -> {>0,L20,>1,X#?,R5 }
		private static string[] SplitModifiers(string modifs){ 

			List<string> mods = new List<string>();

			int i = 0; 
			int lastFC = -1;

			while (i < modifs.Length) {
				if (ModsFirstChars.Contains(modifs[i])) { 
					if (lastFC == -1) {
						lastFC = i;		// first first char 'this is a "new starter"'
						// The chars of '>' and '<' (one) and of 'X' (two) may be any char, a first
						// char too, so they are stepped over: "X#?" stays one modifier.
						i = Math.Min(i + (modifs[i] == 'X' ? 2 : modifs[i] == '>' || modifs[i] == '<' ? 1 : 0), modifs.Length - 1);
					}
					else {
						mods.Add(modifs.Substring(lastFC, i-lastFC));
						lastFC = -1;
						// The char that closed the previous modifier is read again so it opens the
						// next one.
						i--;			// repeat 'new starter'
					}
				}
				i++;
			}
			// A trailing modifier has no following first char, so it is flushed here.
			if (lastFC != -1) 
				mods.Add(modifs.Substring(lastFC, i-lastFC));

			return mods.ToArray();
		}

		// returns error string ("+ERR+") if modifs are not valid
		public string ParseWithModifiers(string modifs){
			string str = DisplayString;
			string errStr = "+ERR+";

			string[] mods = SplitModifiers(modifs);

			foreach (var mod in mods){
				if (mod.Length == 1){			// simple, no parameters
					if (mod[0] == '#'){			// Remove zeros (weights)
						bool isNum;
						try {
							int.Parse(str);
							isNum = true;
						} catch (FormatException){
							isNum = false;
						} catch (OverflowException){
							isNum = true;	// digits past the int range are a number too
						}

						if (isNum){
							// An all-zero string such as "000" keeps one zero.
							str = str.TrimStart('0');
							if (str.Length == 0)
								str = "0";
						} else {
							// Only strings that are empty or start with '.' get a leading zero, so
							// ".5" becomes "0.5"; other non-integers pass unchanged.
							if (str.Length != 0 && str[0] != '.')
								continue;	// do nothing for not "natural" number
							str = "0" + str;	// add the zero before .
						}
					}
					else 
						return errStr;
				}
				else {
					try {
						int n;
						switch (mod[0]) {
						case '>':
							str = str.TrimStart(mod[1]);	// the char is in mod[1];
							break;
						case '<':
							str = str.TrimEnd(mod[1]);
							break;
						case 'R':
							n = int.Parse(mod.Substring(1));
							// 'R' keeps the first n chars; n larger than the length throws and
							// yields the error string.
							str = str.Substring(0, n);
							break;
						case 'L':
							n =	int.Parse(	mod.Substring(1));
							str = str.Substring(n);
							break;
						case 'M':
							// Format is M<start>.<len>, so "M2.3" on "abcdefg" gives "cde".
							string[] tmp = (mod.Substring(1)).Split('.');
							int start = int.Parse(tmp[0]);
							int len = int.Parse(tmp[1]);
							str = str.Substring(start, len);
							break;
						case 'X':
							// Needs exactly two chars after 'X'; a shorter modifier throws and
							// yields the error string.
							str = str.Replace(mod[1], mod[2]);
							break;
						}
					
					} catch (Exception) {
						return errStr;
					}
				}
			}
			return str;
		}

		public void FireValueChanged(){
			// Handlers are read without the lock the event accessors take.
			if (am != null)
				am(this);
		}

	}
	
}
