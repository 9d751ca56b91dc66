/*
 * Checks that LabelPrinter.Print sends each request's prompt values and counts to the test
 * printer, and that it refuses a request with a prompt left empty. It also covers parsing of the
 * prints-left reply, the column choice for printing from a table and the loading of tab-separated
 * files. StoreForm stores a form PT with the prompts Name and Count, and Request fills a
 * PrintRequest whose prompt values are keyed by prompt text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using BrameNia.Utils;
using Xunit;

namespace BrameNia.Tests
{
   public class PrintTests
   {
      private static LabelPrinter StoreForm()
      {
         LabelPrinter lp = TestPrinter.Connect();
         lp.Forms.StoreBytes("PT", Encoding.ASCII.GetBytes(
            "q400\nQ200,24\nV00,15,N,\"Name\"\nC0,5,N,+1,\"Count\"\nA20,20,0,3,1,1,N,V00\n"));
         return lp;
      }

      private static PrintRequest Request(string name, string count, int sets, int same)
      {
         PrintRequest r = new PrintRequest { NumSets = sets, NumSame = same };
         r.Prvaps["Name"] = name;
         // A null count leaves the Count prompt without a value.
         if (count != null) r.Prvaps["Count"] = count;
         return r;
      }

      [Fact]
      public void PrintSendsVariablesAndCountsOfEachRequest()
      {
         LabelPrinter lp = StoreForm();
         // The log is shared by all tests on the printer, so only lines added after this count are
         // checked.
         int before = TestPrinter.PrintLog().Length;
         // Each request gives one log line: NumSets becomes sets, NumSame becomes copies and the
         // mode becomes media.
         lp.Print("PT", new[] { Request("Ann", "7", 2, 3), Request("Bo", "8", 1, 1) }, PrintMode.Label);
         lp.Print("PT", new[] { Request("Cy", "9", 1, 2) }, PrintMode.Paper);
         Assert.Equal(new[]
         {
            "print\tform=PT\tmedia=label\tsets=2\tcopies=3\tName=Ann\tCount=7",
            "print\tform=PT\tmedia=label\tsets=1\tcopies=1\tName=Bo\tCount=8",
            "print\tform=PT\tmedia=paper\tsets=1\tcopies=2\tName=Cy\tCount=9",
         }, TestPrinter.PrintLog().Skip(before));
      }

      [Fact]
      public void PrintStopsWhenAPromptHasNoValue()
      {
         LabelPrinter lp = StoreForm();
         int before = TestPrinter.PrintLog().Length;
         Exception x = Assert.ThrowsAny<Exception>(() =>
            lp.Print("PT", new[] { Request("Ann", null, 1, 1) }, PrintMode.Label));
         Assert.Contains("'Count'", x.Message);
         // No line reaches the log, so the missing value is found before anything is printed.
         Assert.Equal(before, TestPrinter.PrintLog().Length);
      }

      [Fact]
      public void PrintsLeftParsesTheReply()
      {
         TestPrinter.Connect();
         LabelPrinterCommunication lpc = new LabelPrinterCommunication(LPSettings.Inst.CreateSerialPort());
         lpc.BeginCommands();
         try
         {
            // The stand-in answers PI with "0,0,0": nothing left.
            Assert.Equal(0, lpc.PrintsLeft());
            // A TI reply ("Zeka V1.00") read in place of the PI reply is not three numbers.
            ComFuncs.SendCommand(lpc.COM, "TI");
            // PrintsLeft reads the TI line in place of the PI reply and throws, leaving the PI
            // reply unread.
            Exception x = Assert.ThrowsAny<Exception>(() => lpc.PrintsLeft());
            Assert.Equal(L._("Invalid responce for prints left command"), x.Message);
            ComFuncs.ReadLine(lpc.COM); // the PI reply that came after
         }
         finally
         {
            // The finally block ends the command session even when an assertion fails.
            lpc.EndCommands();
         }
      }

      [Fact]
      public void ColumnsDialogLeavesOutCountColumnsTheFileHasNot()
      {
         // Two prompt columns followed by the two count columns, "#Sets#" and "#Same#".
         string[] names = { "Name", "Count", "#Sets#", "#Same#" };
         System.Data.DataTable t = new System.Data.DataTable();
         t.Columns.Add(); t.Columns.Add();
         t.Rows.Add("Ann", "7");
         // A table with two columns keeps only Name and Count; once it has four columns, all four
         // names are used.
         var three = new BrameNia.GUI.DataTableColumnsSelectDialog(names, t).GetResultTable();
         Assert.Equal(new[] { "Name", "Count" }, three.Columns.Cast<System.Data.DataColumn>().Select(c => c.ColumnName));
         t.Columns.Add(); t.Columns.Add();
         var five = new BrameNia.GUI.DataTableColumnsSelectDialog(names, t).GetResultTable();
         Assert.Equal(names, five.Columns.Cast<System.Data.DataColumn>().Select(c => c.ColumnName));
         // Row values are copied in column order.
         Assert.Equal(new object[] { "Ann", "7" }, three.Rows[0].ItemArray);
      }

      [Fact]
      public void StringTableLoaderReadsTabbedRowsAndRefusesRaggedOnes()
      {
         string fn = Path.GetTempFileName();
         try
         {
            File.WriteAllText(fn, "Ann\t7\t2\nBo\t8\t1\n");
            System.Data.DataTable t = StringTableLoader.FromFile(fn);
            Assert.Equal(3, t.Columns.Count);
            Assert.Equal(new object[] { "Bo", "8", "1" }, t.Rows[1].ItemArray);

            // The second row has two fields and the first has three.
            File.WriteAllText(fn, "Ann\t7\t2\nBo\t8\n");
            Exception x = Assert.ThrowsAny<Exception>(() => StringTableLoader.FromFile(fn));
            Assert.Equal(L._("Invalid table data in file. Row sizes are diffrent"), x.Message);
         }
         finally
         {
            // The temp file is removed even when an assertion fails.
            File.Delete(fn);
         }
      }
   }
}
