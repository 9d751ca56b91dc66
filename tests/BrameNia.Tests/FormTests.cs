/*
 * Tests that form commands parse into a FormDef and write back unchanged, and that forms save to
 * packs, render, clone and rename. They also cover variable expansion, the edit control and
 * dialogs, and the preview. Caps loads the model capabilities once, and Parse and Text pass them
 * to FormParser, so every test reads and writes commands with the same caps. Find searches a
 * control tree and Mouse drives a control's protected mouse handlers, which lets the editor tests
 * act as a user without a message loop. Tests that use the printer call TestPrinter.Connect first.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using BrameNia.Fonting;
using BrameNia.Forming;
using BrameNia.Forming.GUI;
using BrameNia.GUI;
using BrameNia.Utils;
using BrameNia.Utils.GUI;
using Xunit;

namespace BrameNia.Tests
{
   public class FormTests
   {
      // In the order FormParser.GetBytes writes them.
      static readonly string[] Ejf = { "TDY4-MN-DD", "Q240,24", "I8,1,001", "R0,0", "D8", "ZB", "TTH:M", "q400",
         "V0,10,R*,\"Name\"", "C0,5,L0,2,\"Count\"", "A10,10,0,A,1,1,N,\"Hi, \\\"you\\\"\"", "A10,40,1,3,1,1,R,\"N:\"V00",
         "B10,80,0,1,2,4,50,BC,\"123\"", "LO10,150,150,3", "LS10,170,2,150,220", "X200,10,3,390,100", "LE200,120,60,40",
         "GG300,150,\"LOGO\"" };

      static LPCaps Caps()
      {
         // Init runs only while Default is null, so all tests after the first reuse the same caps
         // object.
         if (LPCapsAccess.Default == null) LPCapsAccess.Init();
         return LPCapsAccess.Default;
      }

      static FormDef Parse(params string[] lines) { return FormParser.ParseLines(lines, Caps()); }

      /// <summary>
      /// The bytes are read as ASCII, so every comparison in these tests is against a plain string
      /// with "\n" line ends.
      /// </summary>
      static string Text(FormDef f) { return Encoding.ASCII.GetString(FormParser.GetBytes(f, Caps())); }

      /// <summary>
      /// Depth first: each child is tested and then searched before its next sibling, so the first
      /// match in that order wins; a child of type T that fails the predicate is still searched, a
      /// null predicate accepts any T, and no match gives null.
      /// </summary>
      static T Find<T>(Control c, Func<T, bool> p = null) where T : Control
      {
         foreach (Control k in c.Controls)
         {
            T t = k as T;
            if (t != null && (p == null || p(t))) return t;
            if ((t = Find(k, p)) != null) return t;
         }
         return null;
      }

      /// <summary>
      /// Brightness under 0.5 counts as black, so anti-aliased or grey edge pixels can fall on
      /// either side.
      /// </summary>
      static bool Black(Image img, int x, int y) { return ((Bitmap)img).GetPixel(x, y).GetBrightness() < 0.5f; }

      static void Mouse(Control c, string ev, int x, int y)
      {
         // OnMouseDown, OnMouseMove and OnMouseUp are protected on Control, so they are reached
         // through reflection; ev must complete one of those names, and x and y are client
         // coordinates of a single left click.
         typeof(Control).GetMethod("OnMouse" + ev, BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(c, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
      }

      [Fact]
      public void EjfParsesAndWritesBackTheSameCommands()
      {
         FormDef f = Parse(Ejf);
         // Every command, the last one included, ends with "\n" in the output.
         Assert.Equal(string.Join("\n", Ejf) + "\n", Text(f));
         // The leading 'A' is cut off first; the comma inside the quotes does not split, and the
         // quoted field keeps its quotes and backslashes.
         Assert.Equal(new[] { "10", "10", "0", "A", "1", "1", "N", "\"Hi, \\\"you\\\"\"" }, FormItem.SplitCommand(Ejf[10].Substring(1)));
         Assert.Equal(Ejf[16], FormItem.Parse(Ejf[16]).GenerateCommand());
         // The I8,1,001 line in Ejf yields code page 850, both as the number and in the encoding
         // the form uses for text.
         Assert.Equal(850, f.CodePage);
         Assert.Equal(850, f.TextEncoding.CodePage);
         // A new form still writes a width line, 400 dots.
         Assert.Contains("q400", Text(new FormDef()));
         // A file whose last line has no line end keeps that line.
         Assert.Single(FormParser.ParseBytes(Encoding.ASCII.GetBytes("q100\nX10,10,3,50,40"), Caps()).Items);
      }

      [Fact]
      public void FwcSavesAndLoadsBackWithItsFontsAndGraphics()
      {
         FormContext ctx = FormContext.ContextWithStockFontsFrom(Caps());
         ctx.AddFont("A", Caps().StockFonts[0]);
         ctx.AddGraphic("LOGO", new Bitmap(16, 8));
         FormDef f = Parse(Ejf);
         string file = Path.GetTempFileName();
         QuickSerializer.SaveUnsafe(file, FormSavePack.CreateUnsafe(f, ctx));
         var back = (FormSavePack)QuickSerializer.LoadUnsafe(file, typeof(FormSavePack));
         // The pack holds only the font added as "A"; the item that uses stock font 3 adds no
         // entry.
         Assert.Equal(new[] { "A" }, back.FontsBin.Keys);
         Assert.NotNull(BitFont.LoadFromBytes(back.FontsBin["A"]));
         // Graphics are packed as PCX bytes, so MonoPCX reads them back to check the 16 x 8 size.
         Assert.Equal(new Size(16, 8), MonoPCX.Load(back.GraphsBin["LOGO"]).Size);
         Assert.Equal(Text(f), Text(back.Form));
      }

      [Fact]
      public void ImageHasTheItemsPixelsAndThePointFindsTheTopItem()
      {
         FormContext ctx = FormContext.ContextWithStockFontsFrom(Caps());
         var g = new Bitmap(8, 8);
         using (Graphics gr = Graphics.FromImage(g)) gr.Clear(Color.Black);
         ctx.AddGraphic("G8", g);
         // q100 and Q60 set a 100 x 60 image; items in order are the LO box, the X frame, the 8 x
         // 8 black graphic G8 at 50,10 and a GG naming a graphic the context does not have.
         FormDef f = Parse("q100", "Q60,24", "LO10,10,20,20", "X5,5,1,35,35", "GG50,10,\"G8\"", "GG70,40,\"NONE\"");
         Bitmap img = (Bitmap)f.GetImage(ctx);
         Assert.Equal(new Size(100, 60), img.Size);
         // 15,15 lies in the LO box, 5,20 on the frame's left edge of width 1, and 53,13 inside
         // G8, which covers 50..57 by 10..17.
         Assert.True(Black(img, 15, 15) && Black(img, 5, 20) && Black(img, 53, 13));
         // 3,3 is outside the frame, 7,7 inside its hollow interior, and 48,13 just left of G8.
         Assert.False(Black(img, 3, 3) || Black(img, 48, 13) || Black(img, 7, 7));
         // A missing graphic is drawn in orange, so 75,45 inside the NONE item shows it.
         Assert.Equal(Color.Orange.ToArgb(), img.GetPixel(75, 45).ToArgb());
         // 15,15 hits both the LO box and the frame, and the later item in the list, the frame, is
         // returned.
         Assert.Same(f.Items[1], f.GetItemSelectedBy(new Point(15, 15)));
         Assert.Same(f.Items[2], f.GetItemSelectedBy(new Point(52, 12)));
         Assert.Null(f.GetItemSelectedBy(new Point(90, 5)));
      }

      [Fact]
      public void ChangedCloneLeavesTheOriginal()
      {
         FormDef f = Parse(Ejf);
         f.GetVarByName("V0").Value = "Bob";
         string before = Text(f);
         // The clone copies the variable values set before cloning, and every change below is made
         // only on the clone.
         var c = (FormDef)f.Clone();
         Assert.Equal("Bob", c.GetVarByName("V0").Value);
         c.Items[0].MoveTo(99, 99);
         c.Items.RemoveAt(1);
         c.GetVarByName("V0").Value = "Al";
         c.Size = new Size(200, 100);
         Assert.Equal(before, Text(f));
         Assert.Equal("Bob", f.GetVarByName("V0").Value);
      }

      [Fact]
      public void RenamingAUsedFontOrGraphicRenamesItInTheItems()
      {
         FormDef f = Parse(Ejf);
         // The texts use fonts A and 3, but only A is listed; renaming A leaves the item on font 3
         // as it was.
         Assert.Equal(new[] { "A" }, f.UsedFontNames());
         f.RenameUsedFont("A", "B");
         f.RenameUsedGraphic("LOGO", "NEW");
         Assert.Equal("B", ((FIText)f.Items[0]).FontName);
         Assert.Equal("3", ((FIText)f.Items[1]).FontName);
         Assert.Equal(new[] { "NEW" }, f.UsedGraphicNames());
      }

      [Fact]
      public void VariablesExpandInText()
      {
         // V0 is 5 wide, right-aligned and padded with '*'; C0 is 5 wide, left-aligned and padded
         // with '0'.
         FormDef f = Parse("V0,5,R*,\"Name\"", "C0,5,L0,1,\"Count\"");
         f.GetVarByName("V0").Value = "ab";
         f.GetVarByName("C0").Value = "42";
         var p = new LPTextParser(f);
         // "ab" pads to "***ab" and "42" to "42000"; quoted parts are copied as they are.
         Assert.Equal("N:***ab 42000", p.Parse("\"N:\"V00\" \"C0"));
         // >* strips the leading '*' and <0 the trailing '0', giving "ab" and "42"; M2.2 yields
         // "*a", the third and fourth chars of "***ab".
         Assert.Equal("ab 42 X *a", p.Parse("V00>*\" \"C0<0\" \"V9\" \"V0M2.2"));
         // Only the form's two variables count; the undefined V9 adds none.
         Assert.Equal(2, p.UsedVars.Length);
         // 'X' takes any two chars, a modifier's first char too.
         Assert.Equal("RRRab", p.Parse("V00X*R"));
         FormDef big = Parse("V0,12,N,\"Big\"");
         big.GetVarByName("V0").Value = "012345678901";
         // The 12-digit value comes back with its leading zero dropped under the '#' modifier.
         Assert.Equal("12345678901", new LPTextParser(big).Parse("V00#"));
      }

      [Fact]
      public void DrawnItemIsAddedAndUndoTakesTheFormBack()
      {
         var ed = new FormEditControl(new FormDef(), FormContext.ContextWithStockFontsFrom(Caps()), null);
         // Checking this radio button selects the frame tool that the drag below uses.
         Find<RadioButton>(ed, r => r.Name == "rbFrameRect").Checked = true;
         var panel = Find<DoubleBufferedPanel>(ed);
         Mouse(panel, "Down", 10, 10);
         Mouse(panel, "Move", 10, 10);
         Mouse(panel, "Move", 50, 40);
         // A drag from 10,10 to 50,40 makes one frame, and the generated command shows its default
         // line width of 4.
         Mouse(panel, "Up", 50, 40);
         // The list is virtual, so VirtualListSize tracks the number of items in the form.
         var items = Find<ListView>(ed, l => l.Name == "lvItems");
         Assert.Equal(1, items.VirtualListSize);
         Assert.Equal("X10,10,4,50,40", ed.SelectedItem.GenerateCommand());
         ed.Undo();
         Assert.Equal(0, items.VirtualListSize);
         ed.Redo();
         Assert.Equal(1, items.VirtualListSize);
         ed.ZoomPercent = 150;
         // A new form is 400 x 240, so 150 percent gives 600 x 360.
         Assert.Equal(new Size(600, 360), panel.ClientSize);
      }

      [Fact]
      public void PropertyChangeRedrawsTheItem()
      {
         FormContext ctx = FormContext.ContextWithStockFontsFrom(Caps());
         FormDef f = Parse("A10,10,0,3,1,1,N,\"WIDE TEXT\"");
         var ed = new FormEditControl(f, ctx, null);
         var host = new Form();
         host.Controls.Add(ed);
         // The host is shown so the controls get handles, which the list view's selection and the
         // combo box need.
         host.Show();
         // GetImage sets each item's DrawRect, so it runs again after the change.
         f.GetImage(ctx);
         Assert.True(f.Items[0].DrawRect.Width > f.Items[0].DrawRect.Height);
         Find<ListView>(ed, l => l.Name == "lvItems").SelectedIndices.Add(0);
         Assert.Same(f.Items[0], ed.SelectedItem);
         // Picking entry 1 in the combo that lists "90" turns the text, so the drawn rectangle
         // becomes taller than it is wide.
         Find<ComboBox>(ed, c => c.Items.Contains("90")).SelectedIndex = 1;
         f.GetImage(ctx);
         Assert.True(f.Items[0].DrawRect.Width < f.Items[0].DrawRect.Height);
         Assert.True(ed.CanUndo());
         host.Dispose();
      }

      [Fact]
      public void CutItemPastesBack()
      {
         FormDef f = Parse("X10,10,3,50,40");
         var ed = new FormEditControl(f, FormContext.ContextWithStockFontsFrom(Caps()), null);
         ed.SelectedItem = f.Items[0];
         ed.CutSelectedItem();
         Assert.Empty(f.Items);
         Assert.True(ed.CanPaste());
         ed.PasteFromClipboard();
         // Pasting puts the item at 0,0 with the same size: 10,10 to 50,40 spans 40 x 30, so the
         // end point becomes 40,30.
         Assert.Equal("X0,0,3,40,30", f.Items.Single().GenerateCommand());
      }

      [Fact]
      public void ResaveWritesTheFileAndClearsTheModifiedMark()
      {
         string path = Path.Combine(Path.GetTempPath(), "BrameNiaResave.fwc");
         // The file starts empty, so only Resave can fill it with a pack.
         File.WriteAllText(path, "");
         FormDef f = Parse("X10,10,3,50,40");
         var ed = new FormEditControl(f, FormContext.ContextWithStockFontsFrom(Caps()), path);
         ed.SelectedItem = f.Items[0];
         // Cutting an item marks the form as modified, which makes resaving possible.
         ed.CutSelectedItem();
         Assert.True(ed.CanResave);
         Assert.True(ed.Resave());
         Assert.False(ed.IsModified);
         Assert.Empty(((FormSavePack)QuickSerializer.LoadUnsafe(path, typeof(FormSavePack))).Form.Items);
      }

      [Fact]
      public void EditedCounterJoinsTheFormInTheNextSlot()
      {
         FormDef f = Parse("C0,5,N,1,\"A\"");
         // C0 already exists, so the new counter takes slot 1 and the name CNT1; it joins the form
         // only when the test adds it to Vars.
         FVCnt c = f.NewCntVar();
         using (var dlg = new EditVarDialog(c))
         {
            // The dialog is shown because Button.PerformClick does nothing on a control that
            // cannot be selected.
            dlg.Show();
            // The text box that starts at "0" takes the value, and the NumericUpDown whose minimum
            // is negative takes the third field of the command.
            Find<TextBox>(dlg, t => t.Text == "0").Text = "12";
            Find<NumericUpDown>(dlg, n => n.Minimum < 0).Value = 3;
            Find<Button>(dlg, b => b.Text == "OK").PerformClick();
            Assert.Equal(DialogResult.OK, dlg.DialogResult);
         }
         f.Vars.Add(c);
         // The 32 is the length that the new counter gets.
         Assert.Equal("C1,32,N,3,\"CNT1\"", c.GenerateCommand());
         Assert.Equal("12", f.GetVarByName("C1").Value);
         f.Vars.RemoveAt(0);
         // With C0 removed, the lowest free slot is 0 again.
         Assert.Equal(0, f.NewCntVar().Slot);
      }

      [Fact]
      public void SettingsDialogSetsTheNewForm()
      {
         var f = new FormDef();
         using (var dlg = new LPFormSettingsEditDialog(f))
         {
            dlg.Show();
            // The box that starts at 400 is the form width.
            Find<NumericUpDown>(dlg, n => n.Value == 400).Value = 480;
            ComboBox cp = Find<ComboBox>(dlg, c => c.Items.Contains(437));
            // The code page list offers exactly the code pages the caps map holds.
            Assert.Equal(Caps().CodePagesMap.Keys.OrderBy(k => k), cp.Items.Cast<int>().OrderBy(k => k));
            cp.SelectedItem = 850;
            Find<Button>(dlg, b => b.Text == "OK").PerformClick();
         }
         Assert.Equal(480, f.Size.Width);
         // 850 is written as I8,1,001, the same line Ejf uses for that code page; D10 and ZT are
         // the values a new form writes.
         Assert.Contains("I8,1,001\nR0,0\nD10\nZT\nTTH:M\nq480\n", Text(f));
      }

      [Fact]
      public void PreviewCommandsAreTheFormsPrinterBytes()
      {
         TestPrinter.Connect();
         FormDef f = Parse(Ejf.Take(17).ToArray());
         LabelPrinter.Inst.Forms.Store("PRV", f);
         var pv = new FormPreviewControl(LabelPrinter.Inst.Forms.Get("PRV"), FormContext.GetPrinterContext());
         // The rich text box may give "\r\n" line ends, so they are changed to "\n" before
         // comparing.
         Assert.Equal(Text(f), Find<RichTextBox>(pv).Text.Replace("\r\n", "\n"));
      }
   }
}
