// Stand-in for the printer's native draw engine (DrawEngineWrap.DrawEngine), which cannot be had.
// It draws the EPL2 barcode command `B` into a 1 bpp buffer of 48-byte rows (384 dots, MSB first,
// a set bit is black), as an LP2844 in its 384-dot mode would. The bar patterns come from ZXing.Net.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using ZXing;
using ZXing.OneD;

namespace DrawEngineWrap
{
   public class DrawEngine
   {
      private const int BytesPerRow = 48;
      private const int Rows = 1200;
      private static DrawEngine inst;
      private readonly byte[] buffer = new byte[BytesPerRow * Rows];

      public static DrawEngine Inst()
      {
         if (inst == null)
            inst = new DrawEngine();
         return inst;
      }

      public void ClearBuffer()
      {
         Array.Clear(buffer, 0, buffer.Length);
      }

      public byte[] GetDrawBuffer()
      {
         return buffer;
      }

      /// <summary>
      /// Draws each line of cmd; only the barcode command B is known, anything else throws.
      /// </summary>
      public void Parse(string cmd)
      {
         foreach (string line in cmd.Split('\r', '\n'))
         {
            if (line.Trim().Length == 0)
               continue;
            if (line[0] != 'B')
               throw new ArgumentException("Unsupported command: " + line);
            ParseBarCode(line);
         }
      }

      // Bx,y,rotation,type,narrow,wide,height,B|N[L|C|R],"data"
      private void ParseBarCode(string line)
      {
         string[] pp = line.Substring(1).Split(new char[] { ',' }, 9);
         if (pp.Length != 9)
            throw new ArgumentException("Wrong number of arguments in barcode command: " + line);
         int x = Number(pp[0]), y = Number(pp[1]), rotation = Number(pp[2]);
         int narrow = Number(pp[4]), wide = Number(pp[5]), height = Number(pp[6]);
         if (rotation > 3 || narrow < 1 || wide < 1 || height < 1)
            throw new ArgumentException("Invalid barcode arguments: " + line);
         string type = pp[3].Trim();
         string data = pp[8].Trim();
         if (data.Length < 2 || data[0] != '"' || data[data.Length - 1] != '"')
            throw new ArgumentException("Barcode data must be quoted: " + pp[8]);
         data = data.Substring(1, data.Length - 2);
         string flag = pp[7].Trim();
         bool showText = flag.StartsWith("B");
         char textPos = flag.Length > 1 ? flag[1] : 'L';

         bool twoWidths;
         string text;
         bool[] modules = Encode(type, data, out twoWidths, out text);

         // Runs of equal modules become bars and gaps: narrow/wide for two-width symbologies,
         // narrow times the module count for the others.
         var runs = new List<KeyValuePair<bool, int>>();
         int barsWidth = 0;
         for (int i = 0; i < modules.Length;)
         {
            int j = i;
            while (j < modules.Length && modules[j] == modules[i])
               j++;
            int w = twoWidths ? (j - i == 1 ? narrow : wide) : (j - i) * narrow;
            runs.Add(new KeyValuePair<bool, int>(modules[i], w));
            barsWidth += w;
            i = j;
         }

         using (var font = new Font(FontFamily.GenericMonospace, 8 + 4 * narrow, GraphicsUnit.Pixel))
         {
            Size textSize = Size.Empty;
            if (showText)
            {
               using (var one = new Bitmap(1, 1))
               using (var measure = Graphics.FromImage(one))
                  textSize = Size.Ceiling(measure.MeasureString(text, font));
            }
            int gap = showText ? 2 : 0;
            using (var bmp = new Bitmap(Math.Max(barsWidth, textSize.Width), height + gap + textSize.Height))
            using (var g = Graphics.FromImage(bmp))
            {
               g.Clear(Color.White);
               int bx = 0;
               foreach (var run in runs)
               {
                  if (run.Key)
                     g.FillRectangle(Brushes.Black, bx, 0, run.Value, height);
                  bx += run.Value;
               }
               if (showText)
               {
                  int tx = 0;
                  if (textPos == 'C')
                     tx = (barsWidth - textSize.Width) / 2;
                  else if (textPos == 'R')
                     tx = barsWidth - textSize.Width;
                  g.TextRenderingHint = TextRenderingHint.SingleBitPerPixelGridFit;
                  g.DrawString(text, font, Brushes.Black, Math.Max(0, tx), height + gap);
               }
               g.Flush();
               Blit(bmp, x, y, rotation);
            }
         }
      }

      /// <summary>
      /// Copies the black pixels of bmp into the buffer, turned clockwise by rotation quarters
      /// around the anchor x,y, clipped to the buffer.
      /// </summary>
      private void Blit(Bitmap bmp, int x, int y, int rotation)
      {
         for (int v = 0; v < bmp.Height; v++)
         {
            for (int u = 0; u < bmp.Width; u++)
            {
               if (bmp.GetPixel(u, v).GetBrightness() >= 0.5f)
                  continue;
               int px, py;
               switch (rotation)
               {
                  case 1: px = x - 1 - v; py = y + u; break;
                  case 2: px = x - 1 - u; py = y - 1 - v; break;
                  case 3: px = x + v; py = y - 1 - u; break;
                  default: px = x + u; py = y + v; break;
               }
               if (px >= 0 && px < BytesPerRow * 8 && py >= 0 && py < Rows)
                  buffer[py * BytesPerRow + px / 8] |= (byte)(0x80 >> (px % 8));
            }
         }
      }

      private static bool[] Encode(string type, string data, out bool twoWidths, out string text)
      {
         twoWidths = false;
         text = data;
         try
         {
            switch (type)
            {
               case "3":
                  twoWidths = true;
                  return new Code39Writer().encode(data);
               case "2":
                  twoWidths = true;
                  return new ITFWriter().encode(data);
               case "1":
                  return new Code128Writer().encode(data);
               case "1A":
               case "1B":
               case "1C":
                  var set = new Dictionary<EncodeHintType, object> { { EncodeHintType.FORCE_CODE_SET, type.Substring(1) } };
                  return new Code128Writer().encode(data, set);
               case "1E":
                  var gs1 = new Dictionary<EncodeHintType, object> { { EncodeHintType.GS1_FORMAT, true } };
                  return new Code128Writer().encode(data, gs1);
               case "E30":
                  bool[] ean = new EAN13Writer().encode(data);
                  text = WithCheckDigit(data, 12);
                  return ean;
               case "UA0":
                  if (data.Length != 11 && data.Length != 12)
                     throw new ArgumentException("UPC-A data must be 11 or 12 digits long");
                  bool[] upc = new EAN13Writer().encode("0" + data);
                  text = WithCheckDigit(data, 11);
                  return upc;
            }
         }
         catch (Exception err)
         {
            throw new ArgumentException(string.Format("Barcode type {0} refuses the data \"{1}\": {2}", type, data, err.Message), err);
         }
         throw new ArgumentException(string.Format("Unknown barcode type '{0}'", type));
      }

      /// <summary>
      /// Appends the UPC/EAN check digit when data has the length without it.
      /// </summary>
      private static string WithCheckDigit(string data, int lengthWithout)
      {
         if (data.Length != lengthWithout)
            return data;
         int sum = 0;
         for (int i = 0; i < data.Length; i++)
            sum += (data[data.Length - 1 - i] - '0') * (i % 2 == 0 ? 3 : 1);
         return data + (10 - sum % 10) % 10;
      }

      private static int Number(string s)
      {
         int n;
         if (!int.TryParse(s.Trim(), out n) || n < 0)
            throw new ArgumentException("Invalid number in barcode command: " + s);
         return n;
      }
   }
}
