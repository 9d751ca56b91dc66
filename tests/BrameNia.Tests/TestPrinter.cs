using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BrameNia.Tests
{
   /// <summary>
   /// Joins the program to the stand-in printer that stubs/run.sh started (BRAMENIA_PORT), the way
   /// Settings and Connect do, with the printer's store emptied.
   /// </summary>
   static class TestPrinter
   {
      public static LabelPrinter Connect()
      {
         if (LPSettings.Inst == null) LPSettings.Init();
         if (LPCapsAccess.Default == null) LPCapsAccess.Init();
         LPSettings.Inst.COM_Name = Environment.GetEnvironmentVariable("BRAMENIA_PORT");
         LabelPrinter.TryCreate();
         LabelPrinter.Inst.Reset();
         LabelPrinter.Inst.UpdateAll();
         return LabelPrinter.Inst;
      }

      /// <summary>The stand-in's print log, one line a print.</summary>
      public static string[] PrintLog()
      {
         string log = Environment.GetEnvironmentVariable("BRAMENIA_PRINTS_LOG");
         return File.Exists(log) ? File.ReadAllLines(log) : new string[0];
      }
   }
}
