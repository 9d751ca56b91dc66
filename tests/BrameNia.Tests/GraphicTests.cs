/*
 * Checks that MonoPCX turns bitmaps into 1-bit PCX bytes and back, that MiniCxImg tells mono from
 * colour images and that non-image bytes give null. It also checks that a graphic stored on the
 * test printer reads back with the bytes and pixels it was stored with. Black and AssertSamePixels
 * compare images pixel by pixel, with an option for inverted ones.
 */
using System.Drawing;
using System.Text;
using ManagedCxImage;
using Xunit;

namespace BrameNia.Tests
{
   public class GraphicTests
   {
      // 37 x 21 (widths that fill no whole PCX byte or word): a black block and a black dot on white.
      static Bitmap Sample()
      {
         var bmp = new Bitmap(37, 21);
         using (Graphics g = Graphics.FromImage(bmp))
         {
            g.Clear(Color.White);
            g.FillRectangle(Brushes.Black, 3, 2, 10, 15);
         }
         // The bottom-right pixel is the last bit of the last row, where row padding would show
         // up.
         bmp.SetPixel(36, 20, Color.Black);
         return bmp;
      }

      static bool Black(Image img, int x, int y)
      {
         return ((Bitmap)img).GetPixel(x, y).GetBrightness() < 0.5f;
      }

      static void AssertSamePixels(Image expected, Image actual, bool inverted)
      {
         Assert.Equal(expected.Size, actual.Size);
         for (int y = 0; y < expected.Height; y++)
            for (int x = 0; x < expected.Width; x++)
               Assert.True(Black(expected, x, y) != inverted == Black(actual, x, y), "pixel " + x + "," + y);
      }

      [Fact]
      public void InvertedImageSavedAsPcxLoadsBackWithSamePixels()
      {
         Bitmap src = Sample();
         // The image is inverted before saving, so the loaded pixels are the opposite of src.
         byte[] pcx = MonoPCX.GetBytes(MonoPCX.Invert(src));
         using (MiniCxImg cx = MiniCxImg.Load(pcx))
            Assert.True(cx.IsMonochrome());
         AssertSamePixels(src, MonoPCX.Load(pcx), true);
      }

      [Fact]
      public void ColourImageBecomesOneBitPerPixel()
      {
         var colour = new Bitmap(30, 10);
         using (Graphics g = Graphics.FromImage(colour))
         {
            g.Clear(Color.Yellow);
            g.FillRectangle(Brushes.Red, 0, 0, 15, 10);
         }
         using (var ms = new System.IO.MemoryStream())
         {
            colour.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
            using (MiniCxImg cx = MiniCxImg.Load(ms.ToArray()))
               Assert.False(cx.IsMonochrome());
         }
         // Writing a colour bitmap as PCX brings it to one bit per pixel and keeps its 30 x 10
         // size.
         using (MiniCxImg cx = MiniCxImg.Load(MonoPCX.GetBytes(colour)))
         {
            Assert.True(cx.IsMonochrome());
            Assert.Equal(30, cx.GetWidth());
            Assert.Equal(10, cx.GetHeight());
         }
      }

      [Fact]
      public void BytesThatAreNoImageGiveNull()
      {
         byte[] text = Encoding.ASCII.GetBytes("this is no image");
         Assert.Null(MiniCxImg.Load(text));
         Assert.Null(MonoPCX.Load(text));
         // An empty array gives null as well and does not throw.
         Assert.Null(MonoPCX.Load(new byte[0]));
      }

      [Fact]
      public void GraphicStoredOnPrinterReadsBackEqual()
      {
         LabelPrinter lp = TestPrinter.Connect();
         Bitmap src = Sample();
         lp.Graphs.Store("LOGO", src);
         Assert.Contains("LOGO", lp.Graphs.GetNames());
         // The printer returns exactly the bytes MonoPCX.GetBytes makes from the bitmap.
         Assert.Equal(MonoPCX.GetBytes(src), lp.Graphs.GetBytes("LOGO"));
         AssertSamePixels(src, lp.Graphs.Get("LOGO"), false);
      }
   }
}
