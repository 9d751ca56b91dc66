/*
 * Renders barcode command strings through DrawEngineOne.ImageForCommand and checks the bitmaps it
 * returns. Type 3 bars and gaps must take exactly the narrow and wide widths given, readable text
 * must appear below the bars only with the B flag, and an unknown type must give null. A pixel
 * counts as black when it is not fully transparent.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using BrameNia.Utils;
using Xunit;

namespace BrameNia.Tests
{
   public class BarcodeTests
   {
      static bool Black(Bitmap img, int x, int y)
      {
         return img.GetPixel(x, y).A != 0;
      }

      // Widths of the bars and gaps along row y, from the first bar to the last.
      static SortedSet<int> RunWidths(Bitmap img, int y)
      {
         var widths = new SortedSet<int>();
         int x = 0;
         while (!Black(img, x, y)) x++;
         while (x < img.Width)
         {
            int start = x;
            bool colour = Black(img, x, y);
            while (x < img.Width && Black(img, x, y) == colour) x++;
            // A white run that reaches the right edge is trailing space rather than a gap, so it
            // is left out; a black run ending at the edge is kept.
            if (x < img.Width || colour) widths.Add(x - start);
         }
         return widths;
      }

      [Fact]
      public void Code39BarWidthsFollowNarrowAndWide()
      {
         // Fields: x 0, y 0, rotation 0, type 3, narrow 2, wide 5, height 40, no text, data "12";
         // row 20 crosses the bars, so the width set must be exactly {2, 5}.
         var img = (Bitmap)DrawEngineOne.ImageForCommand("B0,0,0,3,2,5,40,N,\"12\"\r\n");
         Assert.Equal(new[] { 2, 5 }, RunWidths(img, 20));
         img = (Bitmap)DrawEngineOne.ImageForCommand("B0,0,0,3,1,3,40,N,\"12\"\r\n");
         Assert.Equal(new[] { 1, 3 }, RunWidths(img, 20));
      }

      [Fact]
      public void ReadableDigitsOnlyWhenAsked()
      {
         Func<string, int> blackRowsBelowBars = flag =>
         {
            var img = (Bitmap)DrawEngineOne.ImageForCommand("B0,0,0,3,2,5,40," + flag + ",\"12\"\r\n");
            int rows = 0;
            // Row 42 is below the 40-row bars, so only text can be black here.
            for (int y = 42; y < img.Height; y++)
               for (int x = 0; x < img.Width; x++)
                  if (Black(img, x, y)) { rows++; break; }
            return rows;
         };
         Assert.Equal(0, blackRowsBelowBars("N"));
         Assert.True(blackRowsBelowBars("B") > 5);
      }

      [Fact]
      public void UnknownTypeGivesNull()
      {
         // ImageForCommand reports the refusal in a message box, which a timer closes.
         var closer = new System.Windows.Forms.Timer { Interval = 300 };
         // Each tick closes every modal form still open, so the blocked call can return.
         closer.Tick += (s, e) =>
         {
            foreach (var f in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().ToList())
               if (f.Modal) f.Close();
         };
         closer.Start();
         try
         {
            Assert.Null(DrawEngineOne.ImageForCommand("B0,0,0,ZZ,2,5,40,N,\"12\"\r\n"));
         }
         finally
         {
            // Disposing in finally stops the timer even when the assertion fails.
            closer.Dispose();
         }
      }
   }
}
