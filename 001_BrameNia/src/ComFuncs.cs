using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Text;

using BrameNia.Utils;

namespace BrameNia{
public class ComFuncs{

	// try opening serial port or throws
	public static void OpenCom(SerialPort sp){
		if (!sp.IsOpen){
			sp.Open(); 
			// Open normally throws on failure; this check turns a silently closed port into an
			// exception too.
			if (!sp.IsOpen) 
				throw new Exception(L._("Port not open after calling open command"));
		}
	}

	// send some data any way
	public static void SendData(SerialPort sp, string data){
		byte[] bytes = Encoding.ASCII.GetBytes(data);
		sp.BaseStream.Write(bytes, 0, bytes.Length);    // command
		// Unlike SendCommand, no CR LF is sent before the data.
		sp.BaseStream.WriteByte(0x0a);              // LF
		sp.BaseStream.Flush();
	}

	// sends command with preceeding CR LF and trailing LF
	public static void SendCommand(SerialPort sp, string cmd){
		SendCommand(sp, cmd, true);
	}
	public static void SendCommand(SerialPort sp, string cmd, bool addLF){
		Stream s = sp.BaseStream;
		byte[] bytes = Encoding.ASCII.GetBytes(cmd);
		// CR LF is sent before the command, so each command starts on a fresh line.
		s.WriteByte(0x0d);                              // CR
		s.WriteByte(0x0a);                              // LF
		s.Write(bytes, 0, bytes.Length);    // command
		if (addLF)
			s.WriteByte(0x0a);              // LF
		s.Flush();

	}

	// -> empty list: no reply read
	public static IList<string> SendCommandAndReadReply(SerialPort sp, string cmd, bool addLF){

		SendCommand(sp, cmd, addLF);
		// Reading ends only on a read timeout, so every call waits at least ReadTimeout after the
		// last byte; an infinite timeout never returns.
		byte[] bytes = ReadBytesUntillTimeout(sp);
		List<string> rep = new List<string>();
		if (bytes != null){
			foreach(var line in OneStatics.BytesToByteLines(bytes)){
				rep.Add(Encoding.ASCII.GetString(line));
			}
		}
		return rep;
	}

	public static string ReadLine(SerialPort sp){
		try {
			string line = sp.ReadLine();    // this can throw Timeout
			// Only CR is trimmed, as ReadLine already drops the NewLine sequence.
			return line.Trim('\x0d');
		} catch (TimeoutException){
		  return null;    // EOL not found -> Timeout    
		}   
	}

	public static byte[] ReadBytesUntillTimeout(SerialPort sp){
		List<byte> reply = new List<byte>();
		try{ // read reply from printer
			while (true){
				reply.Add((byte) sp.ReadByte() );
			}   
		}catch (TimeoutException) {;}
		// Null rather than an empty array means nothing arrived before the timeout.
		if (reply.Count == 0)
			return null;
		return reply.ToArray();
	}
}
}
