/*
 * Property panel for an FIText item. SetFormItemInternal fills the controls while the loading flag
 * is raised, so the change events it causes are ignored, and it rebuilds the font list from the
 * FormContext. Every control leads into Apply, which writes all values back at once. Apply
 * compares the item's generated command before and after, so FirePropsChangedEvent fires only when
 * the output really differs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BrameNia.Utils;

namespace BrameNia.Forming.GUI
{
   /// <summary>
   /// Text item editor: text, font, rotation, colour and bold. The text is taken when Enter is
   /// pressed or the box loses focus, the lists as soon as they change.
   /// </summary>
   public class FITextPropsEdit : FormItemPropsEdit
   {
      /// <summary>
      /// Index of the colour list to colour; the list's two entries are in this order, so a text
      /// can only be set to black or XOR here.
      /// </summary>
      static readonly FormItemColor[] Colors = { FormItemColor.Black, FormItemColor.XOR };
      FormContext formContext;
      FIText fit;
      bool loading;
      private Label labText, labFont, labRot, labColor;
      private TextBox tbText;
      private ComboBox cbFont, cbRot, cbColor;
      private CheckBox chBold;

      public FITextPropsEdit(FormContext formContext)
      {
         InitializeComponent();
         L.LocalizeControlTexts(this);
         this.formContext = formContext;
         cbRot.Items.AddRange(new object[] { "0", "90", "180", "270" });
         cbColor.Items.AddRange(new object[] { L._("Black"), L._("XOR") });
      }

      protected override void SetFormItemInternal(FormItem fi)
      {
         loading = true;
         fit = fi as FIText;
         tbText.Text = fit.TextUnparsed;
         // The font list is refilled each time, since fonts can be added while editing.
         cbFont.Items.Clear();
         foreach (string name in formContext.FontNames) cbFont.Items.Add(name);
         // A font missing from the context's list still gets an entry, so it can be selected and
         // shown.
         if (!cbFont.Items.Contains(fit.FontName)) cbFont.Items.Add(fit.FontName);
         cbFont.SelectedItem = fit.FontName;
         // Divide by 90, then modulo 4 picks one of the four entries: 270 gives 3, 360 gives 0, 45
         // gives 0.
         cbRot.SelectedIndex = fit.RotateDegrees / 90 % 4;
         // IndexOf gives -1 for a colour not in Colors, such as White, and Max turns that into
         // Black (index 0); the next Apply then writes Black to the item.
         cbColor.SelectedIndex = Math.Max(0, Array.IndexOf(Colors, fit.FIColor));
         chBold.Checked = fit.Bold;
         loading = false;
      }

      /// <summary>
      /// Writes every control back to the item and reports a change only when the item's printer
      /// command differs afterwards.
      /// </summary>
      private void Apply(object sender, EventArgs e)
      {
         if (loading || fit == null) return;
         // The command before the edits is the reference, so one string comparison covers changes
         // from every control.
         string before = fit.GenerateCommand();
         if (fit.TextUnparsed != tbText.Text) fit.TextUnparsed = tbText.Text;
         if (cbFont.SelectedItem != null && fit.FontName != (string)cbFont.SelectedItem)
            fit.FontName = (string)cbFont.SelectedItem;
         // Index times 90 reverses the mapping in SetFormItemInternal; e.g. index 2 writes 180.
         if (fit.RotateDegrees != cbRot.SelectedIndex * 90) fit.RotateDegrees = cbRot.SelectedIndex * 90;
         fit.Bold = chBold.Checked;
         if (fit.FIColor != Colors[cbColor.SelectedIndex]) fit.FIColor = Colors[cbColor.SelectedIndex];
         if (fit.GenerateCommand() != before) FirePropsChangedEvent(fit);
      }

      private void tbText_KeyDown(object sender, KeyEventArgs e)
      {
         // Enter applies the text without leaving the box; the Leave event covers leaving it.
         if (e.KeyCode == Keys.Enter) Apply(sender, e);
      }

      private void InitializeComponent()
      {
         labText = new Label();
         tbText = new TextBox();
         labFont = new Label();
         cbFont = new ComboBox();
         labRot = new Label();
         cbRot = new ComboBox();
         labColor = new Label();
         cbColor = new ComboBox();
         chBold = new CheckBox();
         this.SuspendLayout();
         // labText
         labText.AutoSize = true;
         labText.Location = new Point(3, 3);
         labText.Text = "Text";
         // tbText
         tbText.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
         tbText.Location = new Point(3, 19);
         tbText.Size = new Size(140, 20);
         tbText.KeyDown += new KeyEventHandler(tbText_KeyDown);
         tbText.Leave += new EventHandler(Apply);
         // labFont
         labFont.AutoSize = true;
         labFont.Location = new Point(3, 45);
         labFont.Text = "Font";
         // cbFont
         cbFont.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
         cbFont.DropDownStyle = ComboBoxStyle.DropDownList;
         cbFont.Location = new Point(3, 61);
         cbFont.Size = new Size(140, 21);
         cbFont.SelectedIndexChanged += new EventHandler(Apply);
         // labRot
         labRot.AutoSize = true;
         labRot.Location = new Point(3, 87);
         labRot.Text = "Rotation";
         // cbRot
         cbRot.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
         cbRot.DropDownStyle = ComboBoxStyle.DropDownList;
         cbRot.Location = new Point(3, 103);
         cbRot.Size = new Size(140, 21);
         cbRot.SelectedIndexChanged += new EventHandler(Apply);
         // labColor
         labColor.AutoSize = true;
         labColor.Location = new Point(3, 129);
         labColor.Text = "Colour";
         // cbColor
         cbColor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
         cbColor.DropDownStyle = ComboBoxStyle.DropDownList;
         cbColor.Location = new Point(3, 145);
         cbColor.Size = new Size(140, 21);
         cbColor.SelectedIndexChanged += new EventHandler(Apply);
         // chBold
         chBold.AutoSize = true;
         chBold.Location = new Point(3, 172);
         chBold.Text = "Bold";
         chBold.CheckedChanged += new EventHandler(Apply);
         // FITextPropsEdit
         this.AutoScaleDimensions = new SizeF(6f, 13f);
         this.AutoScaleMode = AutoScaleMode.Font;
         this.Controls.AddRange(new Control[] { labText, tbText, labFont, cbFont, labRot, cbRot, labColor, cbColor, chBold });
         this.Name = "FITextPropsEdit";
         this.Size = new Size(146, 198);
         this.ResumeLayout(false);
         this.PerformLayout();
      }
   }
}
