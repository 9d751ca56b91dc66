/*
 * Exercises BitFont and its loaders: saving LPFB files and loading them back, building from a
 * system font through FontCreate's private FromFont, refusing a font with all 256 glyphs, clipping
 * height and editing width, loading XML and Zeka files, the messages for bad files, and storing a
 * font on a printer. Most checks compare GetLPBytes before and after, so that byte form is the
 * common measure. Files go to a BrameNiaFontTests folder under the temp directory and are
 * overwritten on each run.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using BrameNia.Fonting;
using Xunit;

namespace BrameNia.Tests
{
   public class FontTests
   {
      static string Temp(string name)
      {
         string dir = Path.Combine(Path.GetTempPath(), "BrameNiaFontTests");
         Directory.CreateDirectory(dir);
         return Path.Combine(dir, name);
      }

      /// <summary>Height 4, glyphs 65 and 200, each 8 wide with a diagonal: rows 80 40 20 10.</summary>
      static BitFont Diagonal()
      {
         BitFont f = new BitFont(4, Encoding.GetEncoding(1252));
         foreach (byte cc in new byte[] { 65, 200 })
         {
            BitChar bc = new BitChar(8, 4, cc);
            // The indexer takes column first, then row, so row i has its bit at column i: 0x80,
            // 0x40, 0x20 and 0x10, most significant bit first.
            for (int i = 0; i < 4; i++) bc[i, i] = true;
            f.Add(bc);
         }
         return f;
      }

      [Fact]
      public void LpfbSavedLoadsBackWithSameGlyphBits()
      {
         BitFont f = Diagonal();
         // An extra pixel at column 7 of row 3 makes glyph 65 differ from 200, so the round trip
         // must keep more than the shared diagonal.
         f[(byte)65][7, 3] = true;
         string path = Temp("round.lpfb");
         f.SaveUnsafe(path);
         BitFont back = BitFont.LoadByExtentionUnsafe(path);
         Assert.Equal(f.GetLPBytes(), back.GetLPBytes());
         Assert.True(back[(byte)65][7, 3] && back[(byte)200][3, 3] && !back[(byte)200][7, 3]);
         // The file holds no encoding; each code still decodes to a char of its own.
         Assert.Equal(new byte[] { 65, 200 }, back.GetAvailableChars().Select(back.CodeForChar));
      }

      [Fact]
      public void NewFontFromSystemFontSavesAndLoadsBackWithAllGlyphs()
      {
         // FontCreate.New asks for the font and encoding in dialogs, then builds through FromFont.
         FontCreate fc = new FontCreate();
         BindingFlags nonPublic = BindingFlags.NonPublic | BindingFlags.Instance;
         // Sets the private enc field to code page 1250 in place of the dialog's choice, so
         // FromFont runs with no user.
         typeof(FontCreate).GetField("enc", nonPublic).SetValue(fc, Encoding.GetEncoding(1250));
         MethodInfo fromFont = typeof(FontCreate).GetMethod("FromFont", nonPublic);
         BitFont f = (BitFont)fromFont.Invoke(fc, new object[] { new Font("DejaVu Sans", 12) });
         string path = Temp("new.lpfb");
         f.SaveUnsafe(path);
         BitFont back = BitFont.LoadByExtentionUnsafe(path);
         // Equal glyph counts and equal bytes show the saved file loses neither glyphs nor pixels.
         Assert.Equal(f.CharCount, back.CharCount);
         Assert.Equal(f.GetLPBytes(), back.GetLPBytes());
         // A big size draws past a 64-pixel sample.
         Assert.Equal(255, ((BitFont)fromFont.Invoke(fc, new object[] { new Font("DejaVu Sans", 48) })).CharCount);
      }

      [Fact]
      public void FontWithAll256GlyphsIsRefusedOnSave()
      {
         // Code page 28591 gives each of the 256 byte values a character of its own, so every code
         // can carry a glyph.
         BitFont f = new BitFont(1, Encoding.GetEncoding(28591));
         for (int i = 0; i < 256; i++) f.Add(new BitChar(8, 1, (byte)i));
         // Once every code has a glyph, saving must throw and GetLPBytes must give null.
         Assert.ThrowsAny<Exception>(() => f.SaveUnsafe(Temp("all.lpfb")));
         Assert.Null(f.GetLPBytes());
      }

      [Fact]
      public void Cp856DecodesPastItsFirstKilobyte()
      {
         Encoding cp856 = BrameNia.Utils.OneStatics.GetEncoding(856);
         string text = new string('Д', 3000);
         // 3000 characters become at least 3000 bytes, decoded through a 4096-byte buffer, so the
         // text must come back unchanged well past its first kilobyte.
         Assert.Equal(text, new StreamReader(new MemoryStream(cp856.GetBytes(text)), cp856, false, 4096).ReadToEnd());
      }

      [Fact]
      public void HeightClipAndWidthEditChangeSavedBytes()
      {
         BitFont f = Diagonal();
         f.Remove((byte)200);
         // Clipping one row from the top and one from the bottom leaves height 2 and keeps the
         // diagonal rows 0x40 and 0x20 of glyph 65.
         f.HeightClip(1, 1);
         Assert.Equal(new byte[] { 1, 0, 2, 65, 8, 1, 0x40, 0x20 }, f.GetLPBytes());
         // Moves the pixels 2 columns right at width 12, so each row needs 2 bytes: column 1
         // (0x40) becomes column 3 (0x10), column 2 (0x20) becomes column 4 (0x08).
         f[(byte)65].WidthEdit(2, 12);
         Assert.Equal(new byte[] { 1, 0, 2, 65, 12, 2, 0x10, 0, 0x08, 0 }, f.GetLPBytes());
         // Moves them 3 columns back left at width 9, still 2 bytes a row: column 3 becomes column
         // 0 (0x80) and column 4 becomes column 1 (0x40).
         f[(byte)65].WidthEdit(-3, 9);
         Assert.Equal(new byte[] { 1, 0, 2, 65, 9, 2, 0x80, 0, 0x40, 0 }, f.GetLPBytes());
      }

      [Fact]
      public void XmlAndZekaFilesLoad()
      {
         byte[] de = { 0x3C, 0x24, 0x24, 0x24, 0x24, 0x7E, 0x42, 0 };
         string xml = Temp("f.xml");
         // Each Char body is base64 of a leading byte 1 followed by eight row bytes; code 196 uses
         // the rows in de.
         File.WriteAllText(xml, "<Font CodeTable=\"1251\" Width=\"7\" Height=\"8\" TopBaseLine=\"0\" BottomBaseLine=\"7\" "
            + "LeftBaseLine=\"0\" RightBaseLine=\"6\"><Char Code=\"65\">AQAAAAAAAAAA</Char><Char Code=\"196\">"
            + Convert.ToBase64String(new byte[] { 1 }.Concat(de).ToArray()) + "</Char></Font>");
         BitFont x = BitFont.LoadByExtentionUnsafe(xml);
         // Code 196 in code page 1251 is 'Д', so x['Д'] finds the second glyph; its width reads 8
         // although the Width attribute says 7.
         Assert.Equal(new object[] { 8, 2, 1251, 8 }, new object[] { x.Height, x.CharCount, x.Encoding.CodePage, x['Д'].Width });
         // Row 0 of de is 0x3C, which sets columns 2 to 5 but not 1; row 6 is 0x42, which sets
         // column 1.
         Assert.True(x['Д'][2, 0] && x['Д'][1, 6] && !x['Д'][1, 0]);

         // Code page 1251 big-endian, 1 glyph, height 8; glyph 196, 10 wide, 2 bytes a row.
         byte[] z = new byte[] { 0x04, 0xE3, 1, 0, 8, 0, 0, 0, 196, 10, 2 }.Concat(de.SelectMany(b => new byte[] { b, 0xE0 })).ToArray();
         string zfn = Temp("f.zfn");
         File.WriteAllBytes(zfn, z);
         BitFont k = BitFont.LoadByExtentionUnsafe(zfn);
         Assert.Equal(new object[] { 8, 1, 1251, 16 }, new object[] { k.Height, k.CharCount, k.Encoding.CodePage, k['Д'].Width });
         // The 0xE0 second byte of each row sets columns 8 to 10, yet column 10 reads clear and 9
         // set: pixels at and past the stored width 10 are dropped while Width reports 16.
         Assert.True(k['Д'][2, 0] && k['Д'][9, 0] && !k['Д'][10, 0]);
      }

      [Fact]
      public void FileThatIsNotAFontThrowsItsMessage()
      {
         // Each case writes a file with that name and content and expects the thrown message to
         // hold the given text; the .txt case shows the extension, not the content, picks the
         // loader.
         string[][] cases =
         {
            new[] { "bad.lpfb", "", "Failed to load LP font from file" },
            new[] { "bad.xml", "<html>no font</html>", "is not a valid XML Font file" },
            new[] { "bad.zfn", "", "Failed to load font in Zeka format" },
            new[] { "bad.txt", "text", "Unsupported file format for font" },
         };
         foreach (string[] c in cases)
         {
            File.WriteAllText(Temp(c[0]), c[1]);
            Exception ex = Assert.ThrowsAny<Exception>(() => BitFont.LoadByExtentionUnsafe(Temp(c[0])));
            Assert.Contains(c[2], ex.Message);
         }
         // A path with no file behind it throws a message of its own before any loader is chosen.
         Assert.Contains("doesn't exist", Assert.ThrowsAny<Exception>(() => BitFont.LoadByExtentionUnsafe(Temp("none.lpfb"))).Message);
      }

      [Fact]
      public void FontStoredOnPrinterReadsBackEqual()
      {
         LabelPrinter lp = TestPrinter.Connect();
         BitFont f = Diagonal();
         lp.Fonts.Store("Q", f);
         // After ClearCaches, GetNames and Get must still find font Q, with the same bytes as the
         // font that was stored.
         lp.ClearCaches();
         Assert.Contains("Q", lp.Fonts.GetNames());
         Assert.Equal(f.GetLPBytes(), lp.Fonts.Get("Q").GetLPBytes());
      }
   }
}
