/*
 * Edits a BitFont in place. The constructor fills an owner-drawn list with the byte codes the font
 * holds, and selecting one shows that glyph on a double-buffered panel, enlarged `cell` times.
 * Pixel clicks and the tool buttons change the font's objects directly. Each change then goes
 * through Changed, which marks the document modified and either rebuilds the list or only
 * repaints. Save writes the font with SaveUnsafe, while SaveOnPrinter stores it on the connected
 * printer under a name the user gives.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BrameNia.Fonting;
using BrameNia.Utils;
using BrameNia.Utils.GUI;

namespace BrameNia.GUI
{
   /// <summary>
   /// Font editor: the list of glyphs on the left, the chosen glyph enlarged on the right. Unless
   /// previewOnly, a click flips a pixel and the tools remove a glyph, clip the font's height and
   /// change a glyph's width.
   /// </summary>
   public class FontEditControl : EditorControl
   {
      /// <summary>
      /// Every edit changes this object itself; the control keeps no separate copy to compare
      /// against.
      /// </summary>
      private BitFont font;
      private bool previewOnly;
      // Size in screen pixels of one glyph pixel in the enlarged view.
      private int cell;
      /// <summary>
      /// X offset in a list row where the code text starts: past the widest glyph plus a gap,
      /// recomputed by FillGlyphList.
      /// </summary>
      private int listTextX;

      public FontEditControl(BitFont font, string src, bool previewOnly)
         : base(src)
      {
         InitializeComponent();
         L.LocalizeControlTexts(this);
         this.font = font;
         this.previewOnly = previewOnly;
         flpTools.Visible = !previewOnly;
         // Save writes .lpfb only, so a font opened from another format is not resaved over
         // its own file.
         if (saveFile != null && !saveFile.EndsWith("." + LPN.FontFileExtBin, StringComparison.OrdinalIgnoreCase))
            saveFile = null;
         // Fits a glyph into about 400 px, clamped to 3..20: height 16 gives 400/16=25, so 20;
         // height 100 gives 4; height 200 gives 2, so 3. Math.Max(1, ...) avoids dividing by zero
         // for a zero height.
         cell = Math.Max(3, Math.Min(20, 400 / Math.Max(1, font.Height)));
         // Must follow the cell assignment, because ShowGlyph sizes the glyph panel from cell.
         FillGlyphList();
      }

      private void FillGlyphList()
      {
         int sel = lbGlyphs.SelectedIndex;
         lbGlyphs.BeginUpdate();
         lbGlyphs.Items.Clear();
         // Room for the taller of glyph and text plus a 2 px margin above and below; capped at 255
         // because ListBox rejects larger item heights.
         lbGlyphs.ItemHeight = Math.Min(255, Math.Max(font.Height, Font.Height) + 4);
         // The list keeps the codes: a code page may decode several codes to the same char.
         for (int code = 0; code < 256; code++)
            if (font.Contains((byte)code))
               lbGlyphs.Items.Add((byte)code);
         lbGlyphs.EndUpdate();
         listTextX = font.GetMaxCharWidth() + 8;
         lbGlyphs.Width = Math.Max(120, listTextX + 70);
         // Clamps the old index: -1 becomes 0, and an index past the end (after removing the last
         // glyph) becomes the last one. An empty list gives -1, which clears the selection.
         lbGlyphs.SelectedIndex = Math.Min(Math.Max(sel, 0), lbGlyphs.Items.Count - 1);
         lbGlyphs.Invalidate();
         // Called directly because setting an unchanged index does not raise SelectedIndexChanged.
         ShowGlyph();
      }

      private BitChar SelectedChar
      {
         // Items are boxed bytes, so the cast unboxes the code before indexing the font.
         get { return lbGlyphs.SelectedItem == null ? null : font[(byte)lbGlyphs.SelectedItem]; }
      }

      private string CharText(byte code)
      {
         char c = font.CharForCode(code);
         // Code 65 decoding to 'A' gives "65 'A'"; control characters are shown as a space.
         return code + " '" + (char.IsControl(c) ? ' ' : c) + "'";
      }

      private void ShowGlyph()
      {
         BitChar bc = SelectedChar;
         string info = L._("Height {0}, {1} glyphs", font.Height, font.CharCount);
         SizeGlyphPanel();
         if (bc != null)
         {
            // Clamped to nudWidth's 1..255 range, since NumericUpDown throws on an out-of-range
            // Value.
            nudWidth.Value = Math.Max(1, Math.Min(255, bc.Width));
            info += "   " + L._("Glyph {0}, width {1}", CharText((byte)lbGlyphs.SelectedItem), bc.Width);
         }
         dbpGlyph.Visible = bc != null;
         labInfo.Text = info;
         dbpGlyph.Invalidate();
      }

      private void SizeGlyphPanel()
      {
         BitChar bc = SelectedChar;
         if (bc != null)
            dbpGlyph.Size = new Size(bc.Width * cell + 1, bc.Height * cell + 1);
      }

      /// <summary>
      /// A hosting form's auto-scaling resizes the glyph panel; it is set back to the grid's size.
      /// </summary>
      protected override void OnLayout(LayoutEventArgs e)
      {
         base.OnLayout(e);
         SizeGlyphPanel();
      }

      /// <summary>
      /// relist is true when the glyph set or sizes change and the list rows, panel size and info
      /// text must be rebuilt; a pixel flip only needs repainting.
      /// </summary>
      private void Changed(bool relist)
      {
         SetModified(true);
         if (relist)
            FillGlyphList();
         else
         {
            dbpGlyph.Invalidate();
            lbGlyphs.Invalidate();
         }
      }

      private void lbGlyphs_DrawItem(object sender, DrawItemEventArgs e)
      {
         e.DrawBackground();
         // Index is -1 when the list is empty; then only the background is painted.
         if (e.Index < 0) return;
         byte cc = (byte)lbGlyphs.Items[e.Index];
         font[cc].Draw(e.Bounds.X + 2, e.Bounds.Y + 2, e.Graphics);
         using (Brush b = new SolidBrush(e.ForeColor))
            e.Graphics.DrawString(CharText(cc), e.Font, b, e.Bounds.X + listTextX, e.Bounds.Y + 2);
      }

      private void lbGlyphs_SelectedIndexChanged(object sender, EventArgs e)
      {
         ShowGlyph();
      }

      private void dbpGlyph_Paint(object sender, PaintEventArgs e)
      {
         BitChar bc = SelectedChar;
         if (bc == null) return;
         Graphics g = e.Graphics;
         g.Clear(Color.White);
         for (int y = 0; y < bc.Height; y++)
         {
            for (int x = 0; x < bc.Width; x++)
            {
               if (bc[x, y])
                  g.FillRectangle(Brushes.Black, x * cell, y * cell, cell, cell);
            }
         }
         // Grid lines are drawn over the filled cells, and the <= bounds draw both outer borders.
         for (int x = 0; x <= bc.Width; x++)
            g.DrawLine(Pens.LightGray, x * cell, 0, x * cell, bc.Height * cell);
         for (int y = 0; y <= bc.Height; y++)
            g.DrawLine(Pens.LightGray, 0, y * cell, bc.Width * cell, y * cell);
      }

      private void dbpGlyph_MouseDown(object sender, MouseEventArgs e)
      {
         BitChar bc = SelectedChar;
         if (previewOnly || bc == null || e.Button != MouseButtons.Left) return;
         // Integer division maps the click to a glyph pixel; clicks on the extra border pixel give
         // x == Width and are rejected below.
         int x = e.X / cell, y = e.Y / cell;
         if (x < bc.Width && y < bc.Height)
         {
            bc[x, y] = !bc[x, y];
            Changed(false);
         }
      }

      private void butRemove_Click(object sender, EventArgs e)
      {
         if (lbGlyphs.SelectedItem == null) return;
         // After the rebuild the same index is selected, which is the following glyph, or the last
         // one if the removed glyph was at the end.
         font.Remove((byte)lbGlyphs.SelectedItem);
         Changed(true);
      }

      private void butClip_Click(object sender, EventArgs e)
      {
         int top = (int)nudTop.Value, bottom = (int)nudBottom.Value;
         if (top + bottom == 0) return;
         // Height 10 with top 4 and bottom 6 would leave no row, so it is refused.
         if (top + bottom >= font.Height)
         {
            MessageBox.Show(L._("The font must keep at least one row"), L._("Clip height"));
            return;
         }
         font.HeightClip(top, bottom);
         // Reset so that a second click does not clip the font again.
         nudTop.Value = nudBottom.Value = 0;
         Changed(true);
      }

      private void butWidth_Click(object sender, EventArgs e)
      {
         BitChar bc = SelectedChar;
         if (bc == null) return;
         // Both values go to WidthEdit unchanged. The offset is reset afterwards; the width box is
         // reloaded from the glyph when the list is rebuilt.
         bc.WidthEdit((int)nudOffset.Value, (int)nudWidth.Value);
         nudOffset.Value = 0;
         Changed(true);
      }

      #region Doc oprs
      public override void New()
      {
         Shell.FontEditNew();
      }

      public override void Open()
      {
         Shell.FontOpenDialog();
      }

      protected override bool Save(string fileName)
      {
         try
         {
            // Any exception is shown and reported as false, so the caller keeps the file name and
            // modified state.
            font.SaveUnsafe(fileName);
         }
         catch (Exception ex)
         {
            MessageBox.Show(ex.Message, L._("Save failed"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return false;
         }
         return true;
      }

      public override bool SaveToFile()
      {
         SaveFileDialog sfd = new SaveFileDialog();
         sfd.Filter = Shell.FontFilterLpfb;
         sfd.DefaultExt = LPN.FontFileExtBin;
         // The file name is kept and the modified flag cleared only when the user confirms and the
         // write succeeds.
         if (sfd.ShowDialog() == DialogResult.OK && Save(sfd.FileName))
         {
            saveFile = sfd.FileName;
            SetModified(false);
            return true;
         }
         return false;
      }

      /// <summary>
      /// A font of the same name on the printer is replaced only after the user agrees.
      /// </summary>
      public override void SaveOnPrinter()
      {
         if (!Shell.AssertHasPrinter()) return;
         AskNameDialog and = AskNameDialog.ForFont(nameOnPrinter);
         if (and.ShowDialog() != DialogResult.OK) return;
         try
         {
            // An existing name is deleted before Store.
            if (LabelPrinter.Inst.Fonts.GetNames().Contains(and.GivenName))
            {
               if (MessageBox.Show(L._("Font '{0}' already exists on printer. Override", and.GivenName), L._("Override font"),
                  MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                  return;
               LabelPrinter.Inst.Fonts.Delete(and.GivenName);
            }
            LabelPrinter.Inst.Fonts.Store(and.GivenName, font);
            nameOnPrinter = and.GivenName;
            // Lets the hosting form refresh its title and command states.
            FireCapsChange();
         }
         catch (Exception ex)
         {
            MessageBox.Show(ex.Message, L._("Save failed"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
         }
         // Reached after success or failure, but not when the user cancels the name dialog or
         // declines the override.
         MainForm.UpdateOverview();
      }

      public override string ItemType
      {
         get { return L._("Font"); }
      }
      #endregion

      #region Component Designer generated code
      private FlowLayoutPanel flpTools;
      private Button butRemove;
      private Label labTop;
      private NumericUpDown nudTop;
      private Label labBottom;
      private NumericUpDown nudBottom;
      private Button butClip;
      private Label labOffset;
      private NumericUpDown nudOffset;
      private Label labWidth;
      private NumericUpDown nudWidth;
      private Button butWidth;
      private ListBox lbGlyphs;
      private Panel holderPanel;
      private DoubleBufferedPanel dbpGlyph;
      private Label labInfo;

      /// <summary>
      /// WinForms docks in reverse order of Controls: labInfo, added last, takes the bottom first,
      /// then flpTools the top, lbGlyphs the left, and holderPanel fills the rest. nudOffset's
      /// Minimum has the decimal sign flag set, so offsets run from -255 to 255.
      /// </summary>
      private void InitializeComponent()
      {
         this.flpTools = new System.Windows.Forms.FlowLayoutPanel();
         this.butRemove = new System.Windows.Forms.Button();
         this.labTop = new System.Windows.Forms.Label();
         this.nudTop = new System.Windows.Forms.NumericUpDown();
         this.labBottom = new System.Windows.Forms.Label();
         this.nudBottom = new System.Windows.Forms.NumericUpDown();
         this.butClip = new System.Windows.Forms.Button();
         this.labOffset = new System.Windows.Forms.Label();
         this.nudOffset = new System.Windows.Forms.NumericUpDown();
         this.labWidth = new System.Windows.Forms.Label();
         this.nudWidth = new System.Windows.Forms.NumericUpDown();
         this.butWidth = new System.Windows.Forms.Button();
         this.lbGlyphs = new System.Windows.Forms.ListBox();
         this.holderPanel = new System.Windows.Forms.Panel();
         this.dbpGlyph = new BrameNia.Utils.GUI.DoubleBufferedPanel();
         this.labInfo = new System.Windows.Forms.Label();
         this.flpTools.SuspendLayout();
         this.holderPanel.SuspendLayout();
         this.SuspendLayout();
         // 
         // flpTools
         // 
         this.flpTools.AutoSize = true;
         this.flpTools.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.butRemove, this.labTop, this.nudTop, this.labBottom, this.nudBottom, this.butClip,
            this.labOffset, this.nudOffset, this.labWidth, this.nudWidth, this.butWidth});
         this.flpTools.Dock = System.Windows.Forms.DockStyle.Top;
         this.flpTools.Name = "flpTools";
         this.flpTools.TabIndex = 0;
         // 
         // butRemove
         // 
         this.butRemove.AutoSize = true;
         this.butRemove.Name = "butRemove";
         this.butRemove.Text = "Remove glyph";
         this.butRemove.Click += new System.EventHandler(this.butRemove_Click);
         // 
         // labTop, nudTop, labBottom, nudBottom, butClip
         // 
         this.labTop.Anchor = System.Windows.Forms.AnchorStyles.Left;
         this.labTop.AutoSize = true;
         this.labTop.Name = "labTop";
         this.labTop.Text = "Top:";
         this.nudTop.Maximum = new decimal(new int[] { 254, 0, 0, 0 });
         this.nudTop.Name = "nudTop";
         this.nudTop.Size = new System.Drawing.Size(50, 20);
         this.labBottom.Anchor = System.Windows.Forms.AnchorStyles.Left;
         this.labBottom.AutoSize = true;
         this.labBottom.Name = "labBottom";
         this.labBottom.Text = "Bottom:";
         this.nudBottom.Maximum = new decimal(new int[] { 254, 0, 0, 0 });
         this.nudBottom.Name = "nudBottom";
         this.nudBottom.Size = new System.Drawing.Size(50, 20);
         this.butClip.AutoSize = true;
         this.butClip.Name = "butClip";
         this.butClip.Text = "Clip height";
         this.butClip.Click += new System.EventHandler(this.butClip_Click);
         // 
         // labOffset, nudOffset, labWidth, nudWidth, butWidth
         // 
         this.labOffset.Anchor = System.Windows.Forms.AnchorStyles.Left;
         this.labOffset.AutoSize = true;
         this.labOffset.Name = "labOffset";
         this.labOffset.Text = "Offset:";
         this.nudOffset.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
         this.nudOffset.Minimum = new decimal(new int[] { 255, 0, 0, int.MinValue });
         this.nudOffset.Name = "nudOffset";
         this.nudOffset.Size = new System.Drawing.Size(50, 20);
         this.labWidth.Anchor = System.Windows.Forms.AnchorStyles.Left;
         this.labWidth.AutoSize = true;
         this.labWidth.Name = "labWidth";
         this.labWidth.Text = "Width:";
         this.nudWidth.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
         this.nudWidth.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
         this.nudWidth.Name = "nudWidth";
         this.nudWidth.Size = new System.Drawing.Size(50, 20);
         this.nudWidth.Value = new decimal(new int[] { 1, 0, 0, 0 });
         this.butWidth.AutoSize = true;
         this.butWidth.Name = "butWidth";
         this.butWidth.Text = "Set width";
         this.butWidth.Click += new System.EventHandler(this.butWidth_Click);
         // 
         // lbGlyphs
         // 
         this.lbGlyphs.Dock = System.Windows.Forms.DockStyle.Left;
         this.lbGlyphs.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
         this.lbGlyphs.IntegralHeight = false;
         this.lbGlyphs.Name = "lbGlyphs";
         this.lbGlyphs.Size = new System.Drawing.Size(140, 300);
         this.lbGlyphs.TabIndex = 1;
         this.lbGlyphs.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lbGlyphs_DrawItem);
         this.lbGlyphs.SelectedIndexChanged += new System.EventHandler(this.lbGlyphs_SelectedIndexChanged);
         // 
         // holderPanel
         // 
         this.holderPanel.AutoScroll = true;
         this.holderPanel.BackColor = System.Drawing.SystemColors.ControlDark;
         this.holderPanel.Controls.Add(this.dbpGlyph);
         this.holderPanel.Dock = System.Windows.Forms.DockStyle.Fill;
         this.holderPanel.Name = "holderPanel";
         this.holderPanel.TabIndex = 2;
         // 
         // dbpGlyph
         // 
         this.dbpGlyph.BackColor = System.Drawing.Color.White;
         this.dbpGlyph.Location = new System.Drawing.Point(8, 8);
         this.dbpGlyph.Name = "dbpGlyph";
         this.dbpGlyph.Paint += new System.Windows.Forms.PaintEventHandler(this.dbpGlyph_Paint);
         this.dbpGlyph.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dbpGlyph_MouseDown);
         // 
         // labInfo
         // 
         this.labInfo.Dock = System.Windows.Forms.DockStyle.Bottom;
         this.labInfo.Name = "labInfo";
         this.labInfo.Size = new System.Drawing.Size(560, 20);
         this.labInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // FontEditControl
         // 
         this.Controls.Add(this.holderPanel);
         this.Controls.Add(this.lbGlyphs);
         this.Controls.Add(this.flpTools);
         this.Controls.Add(this.labInfo);
         this.Name = "FontEditControl";
         this.Size = new System.Drawing.Size(640, 440);
         this.flpTools.ResumeLayout(false);
         this.flpTools.PerformLayout();
         this.holderPanel.ResumeLayout(false);
         this.ResumeLayout(false);
         this.PerformLayout();
      }
      #endregion
   }
}
