using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;

using BrameNia.GUI;

namespace BrameNia.Fonting
{
   /// <summary>
   /// Builds a 255-character bitmap font by rendering a system font onto a bitmap and tracing the
   /// drawn pixels.
   /// </summary>
   public class FontCreate
   {
      /// <summary>
      /// Returns null if either the font dialog or the encoding dialog is cancelled.
      /// </summary>
      public static BitFont New()
      {
         System.Windows.Forms.FontDialog fd = new FontDialog();
         if (fd.ShowDialog() == DialogResult.OK)
         {
            EncodingSelectDialog esd = new EncodingSelectDialog();
            if (esd.ShowDialog() == DialogResult.OK)
            {
               FontCreate fc = new FontCreate();
               fc.enc = esd.SelectedEncoding();
               return fc.FromFont(fd.Font);
            }
         }
         return null;
      }

      Rectangle refRect;
      Encoding enc;

      private BitFont FromFont(Font font)
      {
         //create a completely white bitmap, large enough for the band and width of a big font
         int side = Math.Max(64, 2 * font.Height + 32);
         Bitmap sample = new Bitmap(side, side);
         Graphics bmG = Graphics.FromImage(sample);
         bmG.FillRectangle(Brushes.White, 0, 0, sample.Width, sample.Height);

         // Draw a W on the bitmap to know some dimentions we will need.
         bmG.DrawString("W", font, Brushes.Black, 0, 0);
         // The bounds of "W" set the vertical band used for every character, so all characters
         // share one height and baseline.
         refRect = this.FindRectForBlack(sample);

         //height needs to be a multiple of 8
         int reqHeight = ((refRect.Height / 8) + 1) * 8;
         int diffHeight = reqHeight - refRect.Height;
         refRect.Y -= diffHeight / 2;
         refRect.Y -= 6; //add a little space on top
         if (refRect.Y < 0) refRect.Y = 0;
         // The extra 12 rows are room for descenders; glyphs take any height (the stock fonts are
         // 12 and 20 high), and the byte cast on the next line needs it within 255.
         refRect.Height = reqHeight + 12; //some room to fit descenders and accented letters

         BitFont ret = new BitFont((byte)refRect.Height, enc);

         // One character for each byte value 1-255, taken through the chosen encoding, so the font
         // covers the single-byte code page; code 0 draws nothing and is left out, as the glyph
         // count is written in one byte.
         for (int i = 1; i < 256; i++)
         {
            //draw a white square overwriting the last character
            char ch = enc.GetChars(new byte[] { Convert.ToByte(i) })[0];
            bmG.FillRectangle(Brushes.White, 0, 0, sample.Width, sample.Height);
            bmG.DrawString(ch + "", font, Brushes.Black, 0, 0);

            BitChar bc = FigureOutChar(sample, (byte)i);
            ret.Add(bc);
         }
         bmG.Dispose();
         sample.Dispose();
         return ret;
      }

      /// <summary>
      /// Shares the vertical band of the reference rectangle and centres the width, rounded up to a
      /// multiple of 8, on the character's own drawn pixels.
      /// </summary>
      private BitChar FigureOutChar(Bitmap b, byte actual)
      {
         Rectangle r = this.FindRectForBlack(b);
         r.Y = refRect.Y;
         r.Height = refRect.Height;

         //width needs to be a multiple of 8
         int reqWidth = ((r.Width / 8) + 1) * 8;
         int diffWidth = reqWidth - r.Width;
         r.X -= diffWidth / 2;
         if (r.X < 0) r.X = 0;
         r.Width = reqWidth;

         BitChar bc = new BitChar((byte)r.Width, (byte)r.Height, actual);
         // The top-left pixel is taken as the background colour, the same rule FindRectForBlack
         // uses.
         Color rawb = b.GetPixel(0, 0);

         //go through every pixel and see if it matches the background
         for (byte y = 0; y < r.Height; y++)
         {
            for (byte x = 0; x < r.Width; x++)
            {
               Color c = b.GetPixel(x + r.X, y + r.Y);
               if (c == rawb)
               {
                  bc[x, y] = false;
               }
               else
               {
                  bc[x, y] = true;
               }
            }
         }
         return bc;
      }

      /// <summary>
      /// Finds the smallest rectangle that contains all the pixels differing from the top-left pixel.
      /// </summary>
      private Rectangle FindRectForBlack(Bitmap b)
      {
         Color rawb = b.GetPixel(0, 0);
         int xMin = b.Width;
         int xMax = 0;
         int yMin = b.Height;
         int yMax = 0;

         for (int y = 0; y < b.Height; y++)
         {
            for (int x = 0; x < b.Width; x++)
            {
               Color tmp = b.GetPixel(x, y);

               if (tmp != rawb)
               {
                  if (xMin > x) xMin = x;
                  if (xMax < x) xMax = x;

                  if (yMin > y) yMin = y;
                  if (yMax < y) yMax = y;
               }
            }
         }
         // An empty bitmap (a blank character, such as a space) falls back to an 8-pixel width
         // from x = 0.
         if (xMin > xMax)
         {
            xMin = 0;
            xMax = 8;
         }

         // Width and height are max minus min, so they come out one pixel short of the true
         // extent.
         return new Rectangle(xMin, yMin, xMax - xMin, yMax - yMin);
      }
   }
}
