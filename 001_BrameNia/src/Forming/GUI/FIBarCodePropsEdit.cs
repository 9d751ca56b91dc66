/*
 * SetFormItemInternal fills the controls from one barcode while loading is set, so the change
 * events raised by that filling do not reach Apply. After that, every spin box, check box and list
 * change, and leaving a typed box or pressing Enter in it, runs Apply. Apply copies all controls
 * to the barcode at once, whichever control moved.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BrameNia.Utils;

namespace BrameNia.Forming.GUI
{
   /// <summary>
   /// Barcode editor: type, strip widths, height, digits and their position, rotation and data.
   /// The barcode's fields raise no event, so a change calls NotifyPropertiesChange itself.
   /// </summary>
   public class FIBarCodePropsEdit : FormItemPropsEdit
   {
      /// <summary>
      /// Common EPL2 barcode types; any other code can be typed into the box.
      /// </summary>
      static readonly string[] Types = { "0", "1", "1A", "1B", "1C", "1E", "2", "2C", "2D", "2G", "3", "3C", "9",
         "E30", "E80", "K", "UA0", "UE0" };
      FIBarCode fib;
      /// <summary>
      /// True only while SetFormItemInternal fills the controls.
      /// </summary>
      bool loading;
      private Label labType, labThin, labWide, labHeight, labPos, labRot, labData;
      private ComboBox cbType, cbPos, cbRot;
      private NumericUpDown nudThin, nudWide, nudHeight;
      private CheckBox chDigits;
      private TextBox tbData;

      public FIBarCodePropsEdit()
      {
         InitializeComponent();
         L.LocalizeControlTexts(this);
         cbType.Items.AddRange(Types);
         cbPos.Items.AddRange(new object[] { L._("Left"), L._("Center"), L._("Right") });
         cbRot.Items.AddRange(new object[] { "0", "90", "180", "270" });
      }

      protected override void SetFormItemInternal(FormItem fi)
      {
         loading = true;
         fib = fi as FIBarCode;
         cbType.Text = fib.BarCodeType;
         // A NumericUpDown throws on a value outside its range, so Fit clamps into it; a height of
         // 12000 shows as 9999.
         nudThin.Value = Fit(nudThin, fib.ThinStripWidth);
         nudWide.Value = Fit(nudWide, fib.WideStripWidth);
         nudHeight.Value = Fit(nudHeight, fib.Height);
         chDigits.Checked = fib.ShowDigits;
         // A negative digits position shows as Left, index 0.
         cbPos.SelectedIndex = Math.Max(0, fib.DigsPosition);
         cbPos.Enabled = fib.ShowDigits;
         // 270 degrees gives index 3; 450 gives 5 % 4 = 1, shown as 90.
         cbRot.SelectedIndex = fib.RotateDegrees / 90 % 4;
         tbData.Text = fib.DataUnparsed;
         loading = false;
      }

      static decimal Fit(NumericUpDown n, int v)
      {
         return Math.Max(n.Minimum, Math.Min(n.Maximum, v));
      }

      /// <summary>
      /// Writes every control back to the item and reports a change only when the item's printer
      /// command differs afterwards.
      /// </summary>
      private void Apply(object sender, EventArgs e)
      {
         if (loading || fib == null) return;
         // The digits position can be chosen only while digits are shown.
         cbPos.Enabled = chDigits.Checked;
         // Comparing commands means a Leave with no edit, or a control whose new value the command
         // does not show, reports nothing.
         string before = fib.GenerateCommand();
         fib.BarCodeType = cbType.Text.Trim();
         fib.ThinStripWidth = (int)nudThin.Value;
         fib.WideStripWidth = (int)nudWide.Value;
         fib.Height = (int)nudHeight.Value;
         fib.ShowDigits = chDigits.Checked;
         fib.DigsPosition = cbPos.SelectedIndex;
         // Index 0 to 3 gives 0, 90, 180 or 270 degrees.
         fib.RotateDegrees = cbRot.SelectedIndex * 90;
         fib.DataUnparsed = tbData.Text;
         if (fib.GenerateCommand() == before) return;
         fib.NotifyPropertiesChange();
         FirePropsChangedEvent(fib);
      }

      private void Text_KeyDown(object sender, KeyEventArgs e)
      {
         // Enter applies typed text without leaving the box.
         if (e.KeyCode == Keys.Enter) Apply(sender, e);
      }

      private void InitializeComponent()
      {
         labType = new Label();
         cbType = new ComboBox();
         labThin = new Label();
         nudThin = new NumericUpDown();
         labWide = new Label();
         nudWide = new NumericUpDown();
         labHeight = new Label();
         nudHeight = new NumericUpDown();
         chDigits = new CheckBox();
         labPos = new Label();
         cbPos = new ComboBox();
         labRot = new Label();
         cbRot = new ComboBox();
         labData = new Label();
         tbData = new TextBox();
         ((System.ComponentModel.ISupportInitialize)nudThin).BeginInit();
         ((System.ComponentModel.ISupportInitialize)nudWide).BeginInit();
         ((System.ComponentModel.ISupportInitialize)nudHeight).BeginInit();
         this.SuspendLayout();
         // labType
         labType.AutoSize = true;
         labType.Location = new Point(3, 6);
         labType.Text = "Type";
         // cbType
         cbType.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
         cbType.Location = new Point(93, 3);
         cbType.Size = new Size(50, 21);
         cbType.SelectedIndexChanged += new EventHandler(Apply);
         cbType.Leave += new EventHandler(Apply);
         cbType.KeyDown += new KeyEventHandler(Text_KeyDown);
         // labThin
         labThin.AutoSize = true;
         labThin.Location = new Point(3, 32);
         labThin.Text = "Thin strip width";
         // nudThin
         nudThin.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
         nudThin.Location = new Point(93, 29);
         nudThin.Minimum = 1;
         nudThin.Maximum = 10;
         nudThin.Size = new Size(50, 20);
         nudThin.ValueChanged += new EventHandler(Apply);
         // labWide
         labWide.AutoSize = true;
         labWide.Location = new Point(3, 58);
         labWide.Text = "Wide strip width";
         // nudWide
         nudWide.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
         nudWide.Location = new Point(93, 55);
         nudWide.Minimum = 1;
         nudWide.Maximum = 30;
         nudWide.Size = new Size(50, 20);
         nudWide.ValueChanged += new EventHandler(Apply);
         // labHeight
         labHeight.AutoSize = true;
         labHeight.Location = new Point(3, 84);
         labHeight.Text = "Height";
         // nudHeight
         nudHeight.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
         nudHeight.Location = new Point(93, 81);
         nudHeight.Minimum = 1;
         nudHeight.Maximum = 9999;
         nudHeight.Size = new Size(50, 20);
         nudHeight.ValueChanged += new EventHandler(Apply);
         // chDigits
         chDigits.AutoSize = true;
         chDigits.Location = new Point(3, 107);
         chDigits.Text = "Show digits";
         chDigits.CheckedChanged += new EventHandler(Apply);
         // labPos
         labPos.AutoSize = true;
         labPos.Location = new Point(3, 134);
         labPos.Text = "Digits position";
         // cbPos
         cbPos.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
         cbPos.DropDownStyle = ComboBoxStyle.DropDownList;
         cbPos.Location = new Point(93, 131);
         cbPos.Size = new Size(50, 21);
         cbPos.SelectedIndexChanged += new EventHandler(Apply);
         // labRot
         labRot.AutoSize = true;
         labRot.Location = new Point(3, 160);
         labRot.Text = "Rotation";
         // cbRot
         cbRot.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
         cbRot.DropDownStyle = ComboBoxStyle.DropDownList;
         cbRot.Location = new Point(93, 157);
         cbRot.Size = new Size(50, 21);
         cbRot.SelectedIndexChanged += new EventHandler(Apply);
         // labData
         labData.AutoSize = true;
         labData.Location = new Point(3, 186);
         labData.Text = "Data";
         // tbData
         tbData.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
         tbData.Location = new Point(40, 183);
         tbData.Size = new Size(103, 20);
         tbData.Leave += new EventHandler(Apply);
         tbData.KeyDown += new KeyEventHandler(Text_KeyDown);
         // FIBarCodePropsEdit
         this.AutoScaleDimensions = new SizeF(6f, 13f);
         this.AutoScaleMode = AutoScaleMode.Font;
         this.Controls.AddRange(new Control[] { labType, cbType, labThin, nudThin, labWide, nudWide, labHeight, nudHeight,
            chDigits, labPos, cbPos, labRot, cbRot, labData, tbData });
         this.Name = "FIBarCodePropsEdit";
         this.Size = new Size(146, 206);
         ((System.ComponentModel.ISupportInitialize)nudThin).EndInit();
         ((System.ComponentModel.ISupportInitialize)nudWide).EndInit();
         ((System.ComponentModel.ISupportInitialize)nudHeight).EndInit();
         this.ResumeLayout(false);
         this.PerformLayout();
      }
   }
}
