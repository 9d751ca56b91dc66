/*
 * Holds a fixed-height bitmap font as a table of glyphs keyed by one-byte character codes, and
 * converts text to codes through a settable Encoding. Text is measured, drawn onto a Graphics or
 * rendered to a Bitmap glyph by glyph, and any code without a glyph falls back to one shared
 * placeholder glyph. The font is written and read in one binary layout, and can also be loaded
 * from a second binary layout and from XML; a file-level loader picks among these by extension.
 * Every glyph is expected to share the font height: Add enforces it and HeightClip trims the font
 * and all glyphs together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Drawing;
using BrameNia.Utils;
using System.Xml;


namespace BrameNia.Fonting
{
    [Serializable]
    public class BitFont
    {
        /// <summary>
        /// File extension, without the dot, of the binary format written by SaveUnsafe;
        /// LoadByExtentionUnsafe matches it against the lower-cased extension.
        /// </summary>
        public const string FileExt = "lpfb";

        /// <summary>
        /// Font height in pixel rows; every glyph added through Add must have the same height.
        /// </summary>
        protected int height;
        /// <summary>
        /// Glyphs keyed by their one-byte code, so one font holds at most 256 distinct glyphs.
        /// </summary>
        private Dictionary<byte, BitChar> charTable;
        private Encoding enc;
        /// <summary>
        /// Placeholder glyph returned by the indexers for codes with no glyph; it is rebuilt
        /// whenever the height changes so it keeps matching the font.
        /// </summary>
        private BitChar unavailableChar;

        public Encoding Encoding
        {
            get { return enc; }
            set { enc = value; }
        }

        public BitChar UnavailableChar
        {
            get { return unavailableChar; }
        }
        


        public BitFont()
        {
            height = 16;
            charTable = new Dictionary<byte, BitChar>();
            enc = Encoding.ASCII;
            unavailableChar = BrameNia.Fonting.BitChar.Unavailable(height);
        }

        public BitFont(int height, Encoding enc)
        {
            this.height = height;
            charTable = new Dictionary<byte, BitChar>();
            this.enc = enc;
            unavailableChar = BrameNia.Fonting.BitChar.Unavailable(height);
        }

        /// <summary>
        /// Each glyph is cloned into the new font, while the encoding is passed on as the same
        /// object.
        /// </summary>
        public BitFont Clone()
        {
            BitFont f = new BitFont(height, enc);
            foreach (BitChar bc in charTable.Values)
            {
                f.charTable.Add(bc.CharCode, bc.Clone());
            }
            return f;
        }

        /// <summary>
        /// Cuts top rows and bottom rows from the font and from every glyph, e.g. height 16 with
        /// top 2 and bottom 3 becomes 11; the placeholder is rebuilt afterwards so it matches the
        /// new height.
        /// </summary>
        public void HeightClip(int top, int bottom)
        {
            height -= (top + bottom);
            foreach (BitChar bc in charTable.Values)
            {
                bc.HeightClip(top, bottom);
            }
            unavailableChar = BrameNia.Fonting.BitChar.Unavailable(height);
        }

        public int Height
        {
            get { return height; }
        }

        /// <summary>
        /// Returns the widest glyph in the table, or 0 for an empty font; the placeholder glyph is
        /// not counted.
        /// </summary>
        public int GetMaxCharWidth()
        {
            int maxWidth = 0;
            foreach (BitChar bc in charTable.Values)
            {
                if (maxWidth < bc.Width)
                {
                    maxWidth = bc.Width;
                }
            }
            return maxWidth;
        }

        public int CharCount
        {
            get { return charTable.Count; }
        }

        /// <summary>
        /// Decodes one code with the current encoding and throws unless exactly one char comes
        /// back.
        /// </summary>
        public char CharForCode(byte cc)
        {
            Encoding e = this.Encoding;
            char[] ca = e.GetChars(new byte[] { cc });
            if (ca == null || ca.Length != 1)
            {
                throw new Exception(L._("Encoding exception for char code '{0}'", cc));
            }
            return ca[0];
        }

        /// <summary>
        /// Encodes a single char and throws unless it yields exactly one byte, so characters that
        /// an encoding turns into several bytes cannot be used with this font.
        /// </summary>
        public byte CodeForChar(char ch)
        {
            byte[] ba = this.Encoding.GetBytes("" + ch);
            if (ba == null || ba.Length != 1)
            {
                throw new Exception(L._("Encoding exception for char '{0}'", ch));
            }
            return ba[0];
        }

        /// <summary>
        /// Never returns null: codes missing from the table give the placeholder glyph.
        /// </summary>
        public BitChar this[byte chCode]
        {
            get 
            {
                if (charTable.ContainsKey(chCode))
                {
                    return charTable[chCode];
                }

                return unavailableChar;                
            }
        }

        /// <summary>
        /// Goes through CodeForChar, so it can throw for a char the encoding cannot put into one
        /// byte, even though a missing code does not throw.
        /// </summary>
        public BitChar this[char ch]
        {
            get { return this[this.CodeForChar(ch)]; }
        }

        public bool Contains(byte cc)
        {
            return charTable.ContainsKey(cc);
        }

        public bool Contains(char ch)
        {
            return charTable.ContainsKey(this.CodeForChar(ch));
        }

        /// <summary>
        /// Glyphs of another height are refused, which keeps all glyphs the same height; a glyph
        /// with a code already present replaces the old one.
        /// </summary>
        public void Add(BitChar bc)
        {
            if (bc.Height == height)
            {
                charTable[bc.CharCode] = bc;
            }
            else
            {
                throw new ArgumentException(L._("Height of the char does not match font height"));
            }
        }

        /// <summary>
        /// Throws when the code is absent rather than ignoring it.
        /// </summary>
        public void Remove(byte cc)
        {
            if (charTable.ContainsKey(cc))
            {
                charTable.Remove(cc);
            }
            else
            {
                throw new ArgumentException(L._("Char {0} is not in the font", cc));
            }
        }

        public void Remove(char ch)
        {
            this.Remove(this.CodeForChar(ch));
        }

        public void Remove(BitChar bc)
        {
            this.Remove(bc.CharCode);
        }

        /// <summary>
        /// Sums glyph widths, counting the placeholder's width for missing chars, e.g. "ab" with
        /// widths 5 and 6 gives 11.
        /// </summary>
        public int PixelWidthForString(string str)
        {
            int w = 0;
            foreach (char c in str)
            {
                w += this[c].Width;
            }
            return w;
        }

        /// <summary>
        /// Glyphs are drawn left to right on one baseline y, with x advanced by each glyph's width;
        /// x is a local copy, so the caller's value is unchanged.
        /// </summary>
        public void DrawString(string str, int x, int y, Graphics g)
        {
            foreach (char c in str)
            {
                this[c].Draw(x, y, g);
                x += this[c].Width;
            }
        }

        /// <summary>
        /// Empty text returns null rather than a zero-width Bitmap; the Bitmap is sized by
        /// PixelWidthForString and the font height, and the caller owns and must dispose it.
        /// </summary>
        public Image StringImage(string str)
        {
            if (str.Length == 0)
            {
                return null;
            }
            Bitmap b = new Bitmap(this.PixelWidthForString(str), this.Height);
            using (Graphics g = Graphics.FromImage(b))
                this.DrawString(str, 0, 0, g);
            return b;
        }

        /// <summary>
        /// Decodes each stored code with the current encoding and sorts the result by char value;
        /// unlike CharForCode, it does not check how many chars a code decodes to.
        /// </summary>
        public char[] GetAvailableChars()
        {
            List<char> l = new List<char>();
            char c;
            foreach (byte cc in charTable.Keys)
            {
                c = this.enc.GetChars(new byte[] { cc })[0];
                l.Add(c);
            }
            l.Sort();
            return l.ToArray();
        }

        #region Loading and savings

        /// <summary>
        /// Any failure, including a font that is too large for the format, is rethrown as one
        /// general exception naming the file; FileMode.Create overwrites an existing file.
        /// </summary>
        public void SaveUnsafe(string fileName)
        {
            Stream s = null;
            try
            {
                s = new BufferedStream(new FileStream(fileName, FileMode.Create));
                SaveLpfbUnsafe(s);
            }
            catch
            {
                throw new Exception(L._("Error writeing font data to file {0}", fileName));
            }
            finally
            {
                // Closing the BufferedStream flushes it and closes the FileStream it wraps.
                if (s != null)
                {
                    s.Close();
                }
            }
        }

        private void SaveLpfbUnsafe(Stream s)
        {
            // Device format header: char count, one reserved zero byte, then font height, each a
            // single byte, so a font holds at most 255 characters; one with all 256 is refused
            // rather than written with a count of 0.
            if (this.CharCount > byte.MaxValue)
                throw new Exception(L._("A font holds at most {0} characters", byte.MaxValue));
            s.WriteByte((byte)this.CharCount);
            s.WriteByte((byte)0);	// Additonal space (for possible future use) currently fills unused slot
            s.WriteByte((byte)this.Height);
            // Each glyph record is its code, its width, its bytes per row, then the row data;
            // LoadLpfb reads exactly height times bytes-per-row data bytes, so GetBytesFormatLP
            // must return that many for the file to read back.
            BitChar bc;
            foreach (byte k in this.charTable.Keys)
            {
                bc = charTable[k];
                s.WriteByte(bc.CharCode);
                s.WriteByte((byte)bc.Width);
                s.WriteByte(bc.BytesPerRow);
                byte[] charBytes = bc.GetBytesFormatLP();
                s.Write(charBytes, 0, charBytes.Length);
            }
        }

        /// <summary>
        /// Returns the same layout that SaveUnsafe writes, or null when writing fails, such as for
        /// a font above 255 glyphs; LoadFromBytes reads it back.
        /// </summary>
        public byte[] GetLPBytes()
        {
            MemoryStream m = new MemoryStream();
            try
            {
                SaveLpfbUnsafe(m);
            }
            catch
            {
                return null;
            }
            return m.ToArray();
        }

        public static BitFont LoadFromBytes(byte[] barr)
        {
            return LoadLpfb(new MemoryStream(barr));
        }

        /// <summary>
        /// Any exception while reading gives null instead of propagating.
        /// </summary>
        public static BitFont LoadLpfb(Stream s)
        {
            try
            {
                BitFont ret = null;
                byte charCnt = (byte)s.ReadByte();
                s.ReadByte();    // Unused byte
                byte h = (byte)s.ReadByte(); ;
                for (int i = 0; i < charCnt; i++)
                {
                    byte cc = (byte)s.ReadByte();
                    byte w = (byte)s.ReadByte();
                    byte bpr = (byte)s.ReadByte();
                    // The data length comes from the file's own height and bytes per row, e.g.
                    // height 16 with 2 bytes per row reads 32 bytes.
                    int numBytes = h * bpr;
                    byte[] bc = new byte[numBytes];
                    s.Read(bc, 0, numBytes);
                    BitChar bitc = BitChar.CreateFromLPBytes(cc, bc, w, h);
                    // The font is created lazily with the first glyph, so a file declaring zero
                    // characters returns null, which the callers treat as a load failure.
                    // The format holds no encoding: Latin-1 decodes each of the 256 codes to its
                    // own char (ASCII made every code above 127 '?'); users such as a form set theirs.
                    if (ret == null)
                    {
                        ret = new BitFont(h, Encoding.GetEncoding(28591));
                    }
                    // Glyphs are stored directly rather than through Add, so no height check is
                    // made, and a repeated code throws and makes the whole load return null.
                    ret.charTable.Add(bitc.CharCode, bitc);
                }
                return ret;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Loads the binary layout from a file and throws on any failure, since LoadLpfb reports
        /// failure as null.
        /// </summary>
        public static BitFont LoadLpfbUnsafe(string path)
        {
            FileStream s = null;
            BitFont fnt = null;
            try
            {
                s = new FileStream(path, FileMode.Open, FileAccess.Read);
                // Looks for a prefix in front of the font data: up to 16 attempts read a byte, and
                // when it is 'E' the next byte is read too; an 'E' followed by 'S' makes the
                // loader skip three more bytes, and the font data is read from that point.
                bool badCode = true;
                for (int i=0;i<16;i++)
                {
                    char ch0 = (char)s.ReadByte();
                    if (ch0 == 'E')
                    {
                        char ch1 = (char)s.ReadByte();
                        if (ch1 == 'S')
                        {
                            s.Seek(3, SeekOrigin.Current);
                            badCode = false;
                            break;
                        }
                    }
                }
                if (badCode)
                {
                    // No prefix was found, so the font data is read from the start of the file.
                    s.Seek(0, SeekOrigin.Begin);
                }
                fnt = LoadLpfb(s);
            }
            catch
            {
                fnt = null;
            }
            finally
            {
                if (s != null)
                {
                    s.Close();
                }
            }
            if (fnt == null)
            {
                throw new Exception(L._("Failed to load LP font from file {0}", path));
            }
            return fnt;
        }

        /// <summary>
        /// The root element must carry CodeTable, Width, Height and four baseline attributes; a
        /// missing one throws, and every error is rethrown as one invalid-file exception.
        /// </summary>
        public static BitFont LoadXmlUnsafe(string fileName)
        {
            BitFont bf = null;
            XmlTextReader r = null;
            try
            {
                int cp = 0;
                byte width = 0;
                byte height = 0;
                r = new XmlTextReader(fileName);
                // A null resolver keeps the reader from resolving external resources named in the
                // XML.
                r.XmlResolver = null;
                r.MoveToContent();
                r.MoveToAttribute("CodeTable");
                if (r.ReadAttributeValue())
                {
                    cp = Convert.ToInt32(r.Value);
                }
                else
                {
                    throw new Exception("Wrong XML structure");
                }
                r.MoveToAttribute("Width");
                if (r.ReadAttributeValue())
                {
                    width = Convert.ToByte(r.Value);
                }
                else
                {
                    throw new Exception("Wrong XML structure");
                }
                r.MoveToAttribute("Height");
                if (r.ReadAttributeValue())
                {
                    height = Convert.ToByte(r.Value);
                }
                else
                {
                    throw new Exception("Wrong XML structure");
                }
                // CodeTable is passed to Encoding.GetEncoding as a code page number, and Width is
                // applied to every glyph in the file.
                BitFont rBF = new BitFont(height, Encoding.GetEncoding(cp));
                r.MoveToAttribute("TopBaseLine");
                if (r.ReadAttributeValue())
                {
                    byte tbl = Convert.ToByte(r.Value);
                }
                else
                {
                    throw new Exception("Wrong XML structure");
                }
                r.MoveToAttribute("BottomBaseLine");
                if (r.ReadAttributeValue())
                {
                    byte bbl = Convert.ToByte(r.Value);
                }
                else
                {
                    throw new Exception("Wrong XML structure");
                }
                r.MoveToAttribute("LeftBaseLine");
                if (r.ReadAttributeValue())
                {
                    byte lbl = Convert.ToByte(r.Value);
                }
                else
                {
                    throw new Exception("Wrong XML structure");
                }
                r.MoveToAttribute("RightBaseLine");
                if (r.ReadAttributeValue())
                {
                    byte rbl = Convert.ToByte(r.Value);
                }
                else
                {
                    throw new Exception("Wrong XML structure");
                }
                // Reading characters definitions
                if (r.ReadToFollowing("Char"))
                {
                    // Each Char element gives its code in the Code attribute and its bitmap as
                    // base64 text; glyphs go through Add, so a repeated code replaces the earlier
                    // glyph.
                    do
                    {
                        byte charCode = Convert.ToByte(r.GetAttribute("Code"));
                        byte[] rawData = Convert.FromBase64String(r.ReadString());
                        BitChar bc = BitChar.CreateFromXMLBytes(charCode, rawData, width, height);
                        rBF.Add(bc);
                    }
                    while (r.ReadToNextSibling("Char"));
                }
                bf = rBF;
            }
            catch (Exception)
            {
                throw new Exception(L._("File {0} is not a valid XML Font file", fileName));
            }
            finally
            {
                if (r != null)
                {
                    r.Close();
                }
            }
            return bf;

        }

        /// <summary>
        /// Reads a binary layout whose header starts with a two-byte code page, most significant
        /// byte first, e.g. bytes 0x01 and 0x02 give 258, followed by the glyph count, an unused
        /// byte, the height and three skipped bytes.
        /// </summary>
        public static BitFont LoadZekaUnsafe(string fileName)
        {
            BitFont f = null;
            Stream s = null;
            try
            {
                s = new BufferedStream(new FileStream(fileName, FileMode.Open, FileAccess.Read));
                int cpCode = s.ReadByte();
                cpCode <<= 8;
                cpCode += s.ReadByte();
                byte numChars = (byte)s.ReadByte();
                s.ReadByte();   // unused byte in Zeka format
                byte height = (byte)s.ReadByte(); ;
                BitFont lp = new BitFont(height, Encoding.GetEncoding(cpCode));
                s.ReadByte();
                s.ReadByte();
                s.ReadByte();

                for (int i = 0; i < numChars; i++)
                {
                    byte charCode = (byte)s.ReadByte();
                    byte width = (byte)s.ReadByte();
                    byte bytesPerRow = (byte)s.ReadByte();
                    // The bytes-per-row count is placed in front of the row data, the layout
                    // handed to CreateFromXMLBytes, so both loaders share one glyph decoder.
                    byte[] rawData = new byte[bytesPerRow * height + 1];
                    rawData[0] = bytesPerRow;
                    s.Read(rawData, 1, rawData.Length - 1);
                    BitChar bc = BitChar.CreateFromXMLBytes(charCode, rawData, width, height);
                    lp.Add(bc);
                }
                f = lp;
            }
            catch
            {
                throw new Exception(L._("Failed to load font in Zeka format from file {0}", fileName));
            }
            finally
            {
                if (s != null)
                {
                    s.Close();
                }
            }
            return f;
        }

        /// <summary>
        /// Checks that the file exists, then dispatches on its lower-cased extension, e.g.
        /// "FONT.LPFB" matches ".lpfb"; any other extension throws.
        /// </summary>
        public static BitFont LoadByExtentionUnsafe(string fileName)
        {
            FileInfo fi = new FileInfo(fileName);
            if (!fi.Exists)
            {
                throw new Exception(L._("File {0} doesn't exist", fileName));
            }
            switch (fi.Extension.ToLower())
            {
                case "." + BrameNia.Fonting.BitFont.FileExt:
                    {
                        return LoadLpfbUnsafe(fileName);
                    }
                case ".zfn":
                    {
                        return LoadZekaUnsafe(fileName);
                    }
                case ".xml":
                    {
                        return LoadXmlUnsafe(fileName);
                    }

            }
            throw new Exception(L._("Unsupported file format for font"));
        }
        #endregion
    }
}
