/*
 * Checks how ScaleDef writes and reads scale forms and which short or bad files it refuses. It
 * also covers how DataVar reads its string form and keeps old values on bad fields, and how scale
 * forms are stored on the test printer. Further cases cover the errors when the printer's caps
 * lack scale forms. Sample gives one fixed definition, and AssertSame compares version, baud and
 * lines.
 */
using System;
using System.Linq;
using System.Text;
using BrameNia.Scaleing;
using Xunit;

namespace BrameNia.Tests
{
   public class ScaleTests
   {
      private static ScaleDef Sample()
      {
         ScaleDef sd = new ScaleDef { Version = "02", Baud = 4800 };
         sd.Lines.Add("<W");
         sd.Lines.Add(">05{01NN2###.##}kg");
         return sd;
      }

      private static void AssertSame(ScaleDef want, ScaleDef got)
      {
         Assert.Equal(want.Version, got.Version);
         Assert.Equal(want.Baud, got.Baud);
         Assert.Equal(want.Lines, got.Lines);
      }

      private static ScaleDef Load(string text)
      {
         return ScaleDef.LoadUnsafe(Encoding.ASCII.GetBytes(text));
      }

      [Fact]
      public void ScaleDefBytesLoadBackAndShortOrBadFilesAreRefused()
      {
         byte[] bytes = Sample().GetBytes();
         // Version, baud and then each line are written with a "\n" after each.
         Assert.Equal("02\n4800\n<W\n>05{01NN2###.##}kg\n", Encoding.ASCII.GetString(bytes));
         AssertSame(Sample(), ScaleDef.LoadUnsafe(bytes));
         // "\r\n" line ends load the same as "\n".
         AssertSame(Sample(), Load("02\r\n4800\r\n<W\r\n>05{01NN2###.##}kg\r\n"));

         // Fewer than three lines are refused, as are a baud that is not a number and a version
         // that is not two chars.
         Assert.Equal("Not enought lines for scale form", Assert.Throws<Exception>(() => Load("01\n9600\n")).Message);
         Assert.Equal("Invalid scale format", Assert.Throws<Exception>(() => Load("01\nfast\n<W\n")).Message);
         Assert.Equal("Invalid scale format", Assert.Throws<Exception>(() => Load("1\n9600\n<W\n")).Message);
      }

      [Fact]
      public void DataVarStringFormReadsBackAndBadOneKeepsOldValues()
      {
         DataVar dv = new DataVar();
         dv.SetFromString("07CI3##.#");
         Assert.Equal(new object[] { 7, SfDataType.BCD, SfPositioning.Inverted, 3, "##.#" },
            new object[] { dv.VarIndex, dv.DatType, dv.Poz, dv.DecIx, dv.Ptrn });
         Assert.Equal("07CI3##.#", dv.GetStringForm());

         dv.SetFromString("xxAN1abc");
         // A bad index in the first field keeps every old value.
         Assert.Equal("07CI3##.#", dv.GetStringForm());
         // Fields before the bad one take their new values; the rest keep the old.
         dv.SetFromString("12AX1abc");
         // 12 and A are taken; X is no positioning, so I, 3 and "##.#" stay.
         Assert.Equal("12AI3##.#", dv.GetStringForm());

         dv.SetFromString("01NNN");
         // A letter where the decimal index goes gives 0, and the string form still comes back as
         // it was given.
         Assert.Equal(0, dv.DecIx);
         Assert.Equal("01NNN", dv.GetStringForm());
      }

      [Fact]
      public void ScaleFormStoredOnPrinterReadsBackEqual()
      {
         LabelPrinter lp = TestPrinter.Connect();
         lp.Scales.Store("W1", Sample());
         Assert.Equal(new[] { "W1" }, lp.Scales.GetNames().ToArray());
         // The cache is cleared before reading back, as in the other round trips.
         lp.Scales.ClearCache();
         AssertSame(Sample(), lp.Scales.Get("W1"));
         Assert.Equal(Sample().GetBytes(), lp.Scales.GetBytes("W1"));

         // Storing an existing name again throws, and Get throws for a deleted one.
         Assert.Throws<Exception>(() => lp.Scales.Store("W1", Sample()));
         lp.Scales.Delete("W1");
         Assert.Empty(lp.Scales.GetNames());
         Assert.Throws<Exception>(() => lp.Scales.Get("W1"));
      }

      [Fact]
      public void ScaleCallWithUseScaleFormsOffThrows()
      {
         LabelPrinter lp = TestPrinter.Connect();
         // These caps lack scale forms, so every scale call below must throw.
         lp.LPCaps = LPCapsAccess.AllCaps.First(c => !c.SupportsScaleForms);
         try
         {
            Exception ex = Assert.Throws<Exception>(() => lp.Scales.GetNames());
            Assert.Equal("Call scale function with UseScaleForms not set", ex.Message);
            Assert.Throws<Exception>(() => lp.Scales.Store("W1", Sample()));
            Assert.Throws<Exception>(() => lp.Scales.Get("W1"));
            // UpdateAll still runs with these caps and does not throw.
            lp.UpdateAll();
         }
         finally
         {
            // The default caps are put back so later tests see them.
            lp.LPCaps = LPCapsAccess.Default;
         }
      }
   }
}
