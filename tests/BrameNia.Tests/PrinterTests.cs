/*
 * Checks the test printer through LabelPrinter: a new connection reads the model, free memory and
 * stored items, and each item kind can be stored, read back without change and deleted. It also
 * checks that a port where no printer answers is refused and that DirectCommand and DirectSend
 * reach the printer. RoundTrip runs the same store, read and delete steps for forms, fonts,
 * graphics and scales.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace BrameNia.Tests
{
   public class PrinterTests
   {
      static readonly byte[] Form = Encoding.ASCII.GetBytes("N\nq400\nA10,10,0,3,1,1,N,\"X\"");

      [Fact]
      public void ConnectListsModelMemoryAndStoredItems()
      {
         LabelPrinter lp = TestPrinter.Connect();
         // Free memory is taken before storing, so after reconnecting it must be lower by exactly
         // the form's byte count.
         int free = lp.TotalFreeMemory;
         lp.Forms.StoreBytes("F1", Form);

         // A new connection, as Connect and Refresh make it, lists what the printer holds.
         LabelPrinter.TryCreate();
         lp = LabelPrinter.Inst;
         lp.UpdateAll();
         Assert.StartsWith("Zeka", lp.LPCaps.PrinterModel);
         Assert.Equal(new[] { "F1" }, lp.Forms.GetNames());
         Assert.Empty(lp.Fonts.GetNames().Concat(lp.Graphs.GetNames()).Concat(lp.Scales.GetNames()));
         Assert.Equal(Form.Length, lp.Forms.Memory());
         Assert.Equal(free - Form.Length, lp.TotalFreeMemory);
      }

      [Fact]
      public void EachKindIsStoredReadBackEqualAndDeleted()
      {
         LabelPrinter lp = TestPrinter.Connect();
         RoundTrip(lp.Forms, "F1", Form);
         // lpfb: 1 glyph, height 2; glyph 'A' 8 wide, 1 byte a row.
         RoundTrip(lp.Fonts, "f", new byte[] { 1, 0, 2, 65, 8, 1, 0x81, 0xFF });
         // All 256 byte values, so any byte changed in transfer fails the comparison.
         RoundTrip(lp.Graphs, "G1", Enumerable.Range(0, 256).Select(i => (byte)i).ToArray());
         RoundTrip(lp.Scales, "S1", Encoding.ASCII.GetBytes("01\n9600\n<W\n"));
      }

      static void RoundTrip(ItemFuncs items, string name, byte[] data)
      {
         items.StoreBytes(name, data);
         Assert.Contains(name, items.GetNames());
         // The printer does not overwrite a name: storing it again throws.
         Assert.Throws<Exception>(() => items.StoreBytes(name, data));
         items.ClearCache();
         Assert.Equal(data, items.GetBytes(name));
         items.Delete(name);
         Assert.DoesNotContain(name, items.GetNames());
      }

      [Fact]
      public void PortWithoutPrinterIsRefused()
      {
         TestPrinter.Connect();
         // A fresh pseudo-terminal: a port nothing answers on.
         LPSettings.Inst.COM_Name = "/dev/ptmx";
         // The refused port throws ArgumentException and leaves no printer instance.
         Exception ex = Assert.Throws<ArgumentException>(() => LabelPrinter.TryCreate());
         Assert.Equal("No Printer on given serial port", ex.Message);
         Assert.Null(LabelPrinter.Inst);
      }

      [Fact]
      public void DirectCommandAndDirectSendReachThePrinter()
      {
         LabelPrinter lp = TestPrinter.Connect();
         // With true, the reply to TI comes back as lines, here exactly one.
         Assert.StartsWith("Zeka ", lp.DirectCommand("TI", true).Single());
         // The raw FS ... FE bytes store form D1, and UpdateAll reads the names again.
         lp.DirectSend(new MemoryStream(Encoding.ASCII.GetBytes("\r\nFS\"D1\"\nN\nFE\n")));
         lp.UpdateAll();
         Assert.Equal(new[] { "D1" }, lp.Forms.GetNames());
         // A stream that fails while the transfer runs fails the transfer.
         string fn = Path.GetTempFileName();
         File.WriteAllBytes(fn, new byte[10]);
         using (var writeOnly = new FileStream(fn, FileMode.Open, FileAccess.Write))
            Assert.Throws<NotSupportedException>(() => lp.DirectSend(writeOnly));
      }
   }
}
