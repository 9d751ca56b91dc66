using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using BrameNia.Forming.GUI;
using System.Drawing;
using System.IO;
using BrameNia.Utils;
using System.Reflection;

namespace BrameNia.Forming
{
	class Joiner
	{
		/// <summary>
		/// Joins values with commas; a trailing comma is trimmed, so an empty string value at the
		/// end disappears as well.
		/// </summary>
		public static string CommaJoin(params object[] os)
		{	
			char c = ',';
			string resp = "";
			foreach(object o in os)
			{
				if (o is string)
					resp += o as string;
				else
					resp += o.ToString();

				resp += c;
			}

			return resp.TrimEnd(c);
		}
	}

	public class FormParser
	{
		FormDef form;
		LPCaps lpcaps;

		private void ParseD(string cmd)
		{	
			if (cmd[0]== 'D' && cmd.Length > 1)
				form.PrintDensity = int.Parse(cmd.Substring(1));
		}


		private string CommandPrintDensity()
		{
			return "D" + form.PrintDensity;
		}

		/// <summary>
		/// The reverse lookup on the code page map means the command text must match a map value
		/// exactly.
		/// </summary>
		private void ParseI(string cmd)
		{
			string x = cmd.Substring(1);
			foreach(int i in lpcaps.CodePagesMap.Keys)
				if (lpcaps.CodePagesMap[i] == x)
				{  form.CodePage = i; return;  }
			throw new Exception(L._("Printer CodePage '{0}' not supported on given printer model", x));
		}

		private string CommandLPCodeTable()
		{
			return "I" + lpcaps.CodePagesMap[form.CodePage];
		}
		
		private void ParseR(string cmd)
		{
			string[] args = cmd.Substring(1).Split(',');
			if (args.Length == 2)
			{
				try
				{
					form.OffsetPoint = new Point(int.Parse(args[0]), int.Parse(args[1]));
				}
				catch
				{
					throw new Exception(L._("Error parsing R command arguments"));
				}
				
				// Only 0,0 is accepted; opposite offsets such as 5,-5 are refused too.
				if (form.OffsetPoint.X != 0 || form.OffsetPoint.Y != 0)
				{
					throw new Exception(L._("Command R is not supported and arguments are diffrent than 0,0"));
				}
			}
			else
				throw new ArgumentException(L._("Invalid arguments for R command"));
		} 

		private string CommandOffsetPoint()
		{
			return "R" + form.OffsetPoint.X + "," + form.OffsetPoint.Y;
		}

		private void ParseZ(string cmd)
		{
			switch (cmd[1])
			{
				case 'B':
					form.PrintDirection = PrintDirection.Fliped; break;
				case 'T':
					form.PrintDirection = PrintDirection.Normal; break;
				default:
					throw new ArgumentException(L._("Invalid Value for Z command: {0}", cmd));
			}
		}

		private string CommandPrintDirection()
		{
			if (form.PrintDirection == PrintDirection.Normal)
				return "ZT";
			else if (form.PrintDirection == PrintDirection.Fliped)
				return "ZB";
			throw new Exception("Internal error in LPForm.CommandPrintDirection");
		}

		private void ParseTD(string cmd)
		{
			form.DateFormat = cmd.Substring(2);
		}

		private string CommandDateFormat()
		{
			return "TD" + form.DateFormat;
		}

		private void ParseTT(string cmd)
		{
			form.TimeFormat = cmd.Substring(2);
		}

		private string CommandTimeFormat()
		{
			return "TT" + form.TimeFormat;
		}

		private void ParseT(string cmd)
		{
			switch (cmd[1])
			{
				case 'D':
					ParseTD(cmd);
					break;
				case 'T':
					ParseTT(cmd);
					break;
				default:
					throw new ArgumentException(L._("Invalid T command: {0}", cmd));
			}
		}

		private void ParseQ(string cmd)
		{	
			try
			{
				string[] t = cmd.Substring(1).Split(',');
				// Q sets only the height and gap; the width comes from q. Either may come first
				// because each keeps the other dimension.
				form.Size = new Size(form.Size.Width, int.Parse(t[0]));
				form.Gap = int.Parse(t[1]);

			}
			catch {
				throw new Exception(L._("Invalid value for form height and gap"));
			}
		}

		private string CommandHeight()
		{
			if (form.Size.Height > lpcaps.MaxFormHeight)
				throw new Exception(L._("Form height is bigger than given printer model's max: {0}",lpcaps.MaxFormHeight));
			return "Q" + form.Size.Height + "," + form.Gap;
		}

		private void Parseq(string cmd)
			{
			try
			{
				form.Size = new Size(int.Parse(cmd.Substring(1)), form.Size.Height);
			}
			catch {
				throw new Exception(L._("Invalid argument for form width"));
			}
		}

		private string CommandWidth()
		{
			if (form.Size.Width > lpcaps.MaxFormWidth)
				throw new Exception(L._("Form width is bigger than given printer model's max: {0}", lpcaps.MaxFormWidth));
			return "q" + form.Size.Width;
		}
		
		private void ParseV(string cmd)
		{
			form.Vars.Add(new FVStr(cmd.Substring(1)));
		}
		
		private void ParseC(string cmd)
		{
			form.Vars.Add(new FVCnt(cmd.Substring(1)));
		}

		private void ParseA(string cmd)
		{
			form.Items.Add(new FIText(cmd.Substring(1)));
		}

		private void ParseB(string cmd)
		{
			form.Items.Add(new FIBarCode(cmd.Substring(1)));
		}

		private void ParseX(string cmd)
		{
			form.Items.Add(new FIFrameRect(cmd.Substring(1)));
		}

		private void ParseL(string cmd)
		{
			if (cmd[1] == 'S')
			{	ParseLS(cmd);
				return;
			}

			form.Items.Add(new FIFilledRect(cmd.Substring(1)));
		}

		private void ParseLS(string cmd)
		{
			form.Items.Add(new FILine(cmd.Substring(2)));
		}

		private void ParseG(string cmd)
		{	if (cmd[1] == 'G')
				try {
					form.Items.Add(new FIGraphic(cmd.Substring(2)));
				} catch (Exception ex) {
					throw new Exception(L._("Graphic Item create failed with msg:\n{0}", ex.Message));
				}
			else
				throw new Exception(L._("Command starts with G but is not GG"));
		}

		private void ParseOne(string cmd)
		{
			if (cmd.Length == 0)
				return;
 			// Lines starting with # or ; are comments.
 			if (cmd[0] == '#')
				return;
			if (cmd[0] == ';')
				return;

			try
			{	MethodInfo mi = this.GetType().GetMethod("Parse" + cmd[0], BindingFlags.NonPublic | BindingFlags.Instance);
				mi.Invoke(this, new object[] { cmd });
			}
			catch (Exception ex) {
				if (ex is NullReferenceException)
					MessageBox.Show(L._("Unknown Command: {0}", cmd), L._("Error parsing command"));
				else
				{
					string msg;
					// Errors thrown inside the invoked method arrive wrapped, so the inner message
					// is shown instead.
					if (ex is System.Reflection.TargetInvocationException)
						msg = ex.InnerException.Message;
					else
						msg = ex.Message;
					MessageBox.Show(L._("Command: {0}\n{1}", cmd, msg), L._("Error parsing command"));
				}
			}
		}

		public static FormDef ParseBytes(byte[] barr, LPCaps lpcaps)
		{
			FormParser fp = new FormParser(lpcaps);
			// The encoding is fixed to ASCII for reading. GetBytes later writes with whatever
			// TextEncoding the form holds.
			fp.form.TextEncoding = Encoding.ASCII;

			foreach (byte[] bb in OneStatics.BytesToByteLines(barr))
			{
				string s = fp.form.TextEncoding.GetString(bb).Trim();
				fp.ParseOne(s);
			}

			return fp.form;
		}

		public static FormDef ParseLines(string[] cmds, LPCaps lpcaps)
		{
			FormParser fp = new FormParser(lpcaps);
			foreach (string s in cmds)
				fp.ParseOne(s);
			return fp.form;
		}

		public static void ParseItemLines(FormDef form, string[] cmds)
		{
			FormParser fp = new FormParser(form, null);
			foreach (string s in cmds)
				fp.ParseOne(s);
		}

		private FormParser(LPCaps lpcaps) 
		{	form = new FormDef(); 
			this.lpcaps = lpcaps;
		}

		private FormParser(FormDef form, LPCaps lpcaps)
		{
			this.form = form;
			this.lpcaps = lpcaps;
		}

		public static byte[] GetBytes(FormDef form, LPCaps lpcaps)
		{
			FormParser fp = new FormParser(form, lpcaps);
			MemoryStream ms = new MemoryStream();
			foreach (string s in fp.ArrayOfCommands())
			{
				byte[] bb = form.TextEncoding.GetBytes(s);
				ms.Write(bb, 0, bb.Length);
				// Every command, including the last one, ends with a single LF.
				ms.WriteByte(0x0A);
				ms.Flush();
			}
			return ms.ToArray();
		}

		/// <summary>
		/// The header commands come first and then the variables, so the items that refer to
		/// variables follow their definitions. The height and width commands throw when the model's
		/// maximum is exceeded.
		/// </summary>
		private IList<string> ArrayOfCommands()
		{
			List<string> ll = new List<string>();
			ll.Add(CommandDateFormat());
			ll.Add(CommandHeight());
			ll.Add(CommandLPCodeTable());
			ll.Add(CommandOffsetPoint());
			ll.Add(CommandPrintDensity());
			ll.Add(CommandPrintDirection());
			ll.Add(CommandTimeFormat());
			ll.Add(CommandWidth());
			foreach (FormVar v in form.Vars)
				ll.Add(v.GenerateCommand());
			foreach (FormItem fi in form.Items)
				ll.Add(fi.GenerateCommand());
			return ll;
		}
	}
}
