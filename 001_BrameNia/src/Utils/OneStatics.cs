using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Cryptography;

namespace BrameNia.Utils
{
    public static class OneStatics
    {

        #region Image
        
        public static void RotateImage(int degees, Image image)
        {
            // Angles other than 90, 180 and 270 leave the image unchanged. The image is rotated in
            // place.
            switch (degees)
            {
                case 90:
                    image.RotateFlip(RotateFlipType.Rotate90FlipNone);
                    break;
                case 180:
                    image.RotateFlip(RotateFlipType.Rotate180FlipNone);
                    break;
                case 270:
                    image.RotateFlip(RotateFlipType.Rotate270FlipNone);
                    break;
                default:
                    break;
            }
        }
#endregion
        #region Download

        public static string CalcMD5(byte[] barr)
        {
            byte[] hash;
            // Compute the hash of the bytes.
            using (var md5 = MD5.Create())
                hash = md5.ComputeHash(barr);

            // convert to string
            StringBuilder sb = new StringBuilder();
            // This gives 32 uppercase hex characters.
            for (int i = 0; i < hash.Length; i++)
                sb.Append(hash[i].ToString("X2"));

            return sb.ToString();    
        }
        #endregion

        #region Windows.forms

        private const char LF = '\n';
        private const char CR = '\r';
       
        #endregion

        #region Encodings
        // adds the non pages cp856 to the output of .NET's Encoding class
        static Encoding cp856enc = new EncodingCP856();

        public static Encoding GetEncoding(int codePage)
        {
            // overide for cp856
            if (codePage == 856) return cp856enc;

            return Encoding.GetEncoding(codePage);
        }
        static Dictionary<string, Encoding> allEncodings = null;
        public static Dictionary<string, Encoding> AllEncodings
        {
            get
            {
                // The table is built once on first access and then cached.
                if (allEncodings == null)
                {
                    allEncodings = new Dictionary<string, Encoding>();
                    EncodingCP856 cp856 = new EncodingCP856();
                    // CP856 is added first, so a built-in encoding with the same name is skipped.
                    allEncodings.Add(cp856.EncodingName, cp856);

                    foreach (EncodingInfo ei in Encoding.GetEncodings())
                    {
                        Encoding e = ei.GetEncoding();
                        // Only single-byte encodings are kept, and the first one for each display
                        // name wins.
                        if (e.IsSingleByte && !AllEncodings.ContainsKey(e.EncodingName) )
                            allEncodings.Add(e.EncodingName, e);
                    }
                }
                return allEncodings;
            }
        }

  

        /// <summary>
        /// Creates an encoding names array for the printer's valid codepages followed by
        /// a GuiStringListSeparator object.
        /// </summary>
        /// <param name="lpcaps">caps file of printer </param>
        /// <returns>array of objects </returns>
        public static object[] EncodingNamesPlusSeparator(LPCaps lpcaps)
        {
            List<object> list = new List<object>();
            // This yields one name per code page key, in the map's enumeration order.
            foreach(int cp in lpcaps.CodePagesMap.Keys)
                list.Add(GetEncoding(cp).EncodingName);
            list.Add(new GuiStringListSeparator());

            return list.ToArray();
        }

        /// <summary>
        /// This is a list entry that shows a dashed line so it can be told apart from encoding
        /// names.
        /// </summary>
        class GuiStringListSeparator
        {
            public override string ToString()
            {
                return "-----------------";
            }
        }
        #endregion

        #region Other
        #region BytesToByteLines
        /// <summary>
        /// returns a list of LP body type bytes [] used by most of the data buffer commands
        /// a body is any text or data that is to be sent to be printed by the printer   
        /// </summary>
        /// <param name="barr">array of raw data </param>
        /// <returns>list of byte arrays</returns>
        public static IList<byte[]> BytesToByteLines(byte[] barr)
        {
            List<byte[]> ret = new List<byte[]>();
            List<byte> buffer = new List<byte>();

            // Both CR and LF end a line. Empty lines are dropped, so CRLF does not yield an empty
            // entry.
            foreach(byte b in barr)
                if (b == 10 || b == 13)
                {
                    List<byte> cleaner = new List<byte>();
                    foreach (byte tbyte in buffer)
                    {
                        switch (tbyte)
                        {
                            case 10: continue;
                            case 13: break;
                            default: cleaner.Add(tbyte); break;
                        }
                    }
                    if (cleaner.Count != 0)
                        ret.Add(cleaner.ToArray());
                    buffer.Clear();
                }
                else
                    buffer.Add(b);
            // A last line with no CR or LF after it is a line too.
            if (buffer.Count != 0)
                ret.Add(buffer.ToArray());
                    
            return ret;    
        }
        #endregion
        #region Controls
        public static void CenterLabel(this Label lab)
        {
            Control parent = lab.Parent;
            // Only the horizontal position is set, using the parent's outer width.
            lab.Left = (parent.Width - lab.Width) / 2;
        }
        #endregion
        #endregion
    }
}
