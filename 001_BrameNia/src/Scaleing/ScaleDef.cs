/*
 * Holds a scale definition made of a version string, a baud rate and free text lines. GetBytes
 * writes it as ASCII, one value per line. LoadUnsafe rebuilds it from that layout: version first,
 * baud second, then the remaining lines. Clone copies the definition into a new, separate lines
 * list.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using BrameNia.Utils;

namespace BrameNia.Scaleing
{
    public class ScaleDef : IMonCloner
    {
        public const string FileExt = "sfd";
        public string Version { get; set; }
        public int Baud { get; set; }
        private List<string> lines;
        public List<string> Lines
        {
            get
            {
                return lines;
            }
        }
        public ScaleDef()
        {
            // These defaults apply to a new definition; LoadUnsafe and Clone overwrite both.
            lines = new List<string>();
            this.Baud = 9600;
            this.Version = "01";
        }
        #region IMonCloner Members

        public IMonCloner Clone()
        {
            ScaleDef sd = new ScaleDef();
            sd.Baud = this.Baud;
            sd.Version = this.Version;
            foreach (string s in lines)
            {
                // Each line is copied into a new string, so the clone's list is independent of
                // this one.
                sd.lines.Add(new string(s.ToCharArray()));
            }
            return sd;
        }
        public byte[] GetBytes()
        {
            MemoryStream ms = new MemoryStream();
            byte[] barr;
            barr = Encoding.ASCII.GetBytes(Version);
            ms.Write(barr, 0, barr.Length);
            // Each value ends with a 0x0A newline; for example, Version "01", Baud 9600 and one
            // line "AB" give "01\n9600\nAB\n".
            ms.WriteByte((byte)0xa);
            barr = Encoding.ASCII.GetBytes(this.Baud.ToString());
            ms.Write(barr, 0, barr.Length);
            ms.WriteByte((byte)0xa);

            foreach (string s in lines)
            {
                barr = Encoding.ASCII.GetBytes(s);
                ms.Write(barr, 0, barr.Length);
                ms.WriteByte((byte)0xa);
            }
            ms.Flush();
            return ms.ToArray();
        }

        public static ScaleDef LoadUnsafe(byte[] barr)
        {
            List<string> lines = new List<string>();
            foreach (byte[] barl in OneStatics.BytesToByteLines(barr))
            {
                // Leading and trailing whitespace is trimmed from every line before parsing.
                lines.Add(Encoding.ASCII.GetString(barl).Trim());
            }
            // Fewer than three lines is rejected before any field is parsed.
            if (lines.Count < 3)
            {
                throw new Exception(L._("Not enought lines for scale form"));
            }
            ScaleDef sd = new ScaleDef();
            try
            {
                // Only the first two characters become the version, so "012" loads as "01". A
                // shorter version or a non-numeric baud throws, and either error is reported as an
                // invalid format.
                sd.Version = lines[0].Substring(0, 2);
                sd.Baud = Int32.Parse(lines[1]);
            }
            catch
            {
                throw new Exception(L._("Invalid scale format"));
            }
            // All lines from the third one on are kept in order, including empty ones.
            for (int i = 2; i < lines.Count; i++)
            {
                sd.Lines.Add(lines[i]);
            }
            return sd;
        }
        #endregion
    }
}
