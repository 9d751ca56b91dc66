/*
 * Reads fonts from a cache folder, where each font is stored as a file named after the font with
 * the binary font extension. Returns its raw bytes or a parsed BitFont, and returns null when no
 * such file exists.
 */
using System.IO;

namespace BrameNia.Fonting
{
   public class FontsCache
   {
      public static byte[] GetFontBytes(string fontName)
      {
         FileInfo fi = new FileInfo(LPSettings.Inst.FontsCacheFolder + "\\" + fontName + "." + LPN.FontFileExtBin);
         if (fi.Exists)
         {
            BufferedStream bffs = new BufferedStream(fi.OpenRead());
            byte[] ret = new byte[fi.Length];
            bffs.Read(ret, 0, ret.Length);
            bffs.Close();
            return ret;
         }
         return null;
      }

      public static BitFont GetBitFont(string fontName)
      {
         byte[] fb = GetFontBytes(fontName);
         if (fb != null)
            return BitFont.LoadFromBytes(fb);
         else
            return null;
      }
   }
}
