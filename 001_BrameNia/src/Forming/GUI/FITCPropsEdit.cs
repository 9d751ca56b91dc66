/*
 * Property panel that edits the thickness and colour of a form item, showing only the controls for
 * the interfaces the item implements. SetFormItemInternal loads the item while the loading flag is
 * raised, so the change events it triggers write nothing back. Afterwards each handler copies a
 * user change to the item and calls FirePropsChangedEvent. The colour list's index is cast
 * straight to and from FormItemColor in both directions.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BrameNia.Utils;

namespace BrameNia.Forming.GUI
{
   /// <summary>
   /// Editor for lines, frames and filled boxes: the thickness of an IThick item and the colour of
   /// an IColored item. A control the item does not support is hidden.
   /// </summary>
   public class FITCPropsEdit : FormItemPropsEdit
   {
      FormItem item;
      bool loading;
      private Label labThick, labColor;
      private NumericUpDown nudThick;
      private ComboBox cbColor;

      public FITCPropsEdit()
      {
         InitializeComponent();
         L.LocalizeControlTexts(this);
         // The index is the FormItemColor value.
         cbColor.Items.AddRange(new object[] { L._("Black"), L._("White"), L._("XOR") });
      }

      protected override void SetFormItemInternal(FormItem fi)
      {
         // Raised before any control is touched so both handlers ignore the changes made while
         // loading; cleared at the end.
         loading = true;
         item = fi;
         IThick th = fi as IThick;
         IColored co = fi as IColored;
         labThick.Visible = nudThick.Visible = th != null;
         labColor.Visible = cbColor.Visible = co != null;
         // Clamped because a Value outside Minimum..Maximum throws; e.g. a thickness of 0 shows as
         // 1 and 1500 as 999, and the item itself keeps its value.
         if (th != null) nudThick.Value = Math.Max(nudThick.Minimum, Math.Min(nudThick.Maximum, th.Thickness));
         // The colour is shown in the first row when the item has no thickness.
         labColor.Top = th != null ? 45 : 3;
         cbColor.Top = labColor.Top + 16;
         if (co != null)
         {
            // A colour with no entry makes SelectedIndex throw; the list is then left without a
            // selection, which the handler skips.
            try { cbColor.SelectedIndex = (int)co.FIColor; }
            catch (ArgumentException) { cbColor.SelectedIndex = -1; }
         }
         loading = false;
      }

      private void nudThick_ValueChanged(object sender, EventArgs e)
      {
         IThick th = item as IThick;
         // The equality check keeps a change event from firing when the value already matches the
         // item.
         if (loading || th == null || th.Thickness == (int)nudThick.Value) return;
         th.Thickness = (int)nudThick.Value;
         FirePropsChangedEvent(item);
      }

      private void cbColor_SelectedIndexChanged(object sender, EventArgs e)
      {
         IColored co = item as IColored;
         if (loading || co == null || cbColor.SelectedIndex < 0) return;
         co.FIColor = (FormItemColor)cbColor.SelectedIndex;
         FirePropsChangedEvent(item);
      }

      private void InitializeComponent()
      {
         labThick = new Label();
         nudThick = new NumericUpDown();
         labColor = new Label();
         cbColor = new ComboBox();
         ((System.ComponentModel.ISupportInitialize)nudThick).BeginInit();
         this.SuspendLayout();
         // labThick
         labThick.AutoSize = true;
         labThick.Location = new Point(3, 3);
         labThick.Text = "Thickness";
         // nudThick
         nudThick.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
         nudThick.Location = new Point(3, 19);
         nudThick.Minimum = 1;
         nudThick.Maximum = 999;
         nudThick.Size = new Size(140, 20);
         nudThick.ValueChanged += new EventHandler(nudThick_ValueChanged);
         // labColor
         labColor.AutoSize = true;
         labColor.Location = new Point(3, 45);
         labColor.Text = "Colour";
         // cbColor
         cbColor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
         cbColor.DropDownStyle = ComboBoxStyle.DropDownList;
         cbColor.Location = new Point(3, 61);
         cbColor.Size = new Size(140, 21);
         cbColor.SelectedIndexChanged += new EventHandler(cbColor_SelectedIndexChanged);
         // FITCPropsEdit
         this.AutoScaleDimensions = new SizeF(6f, 13f);
         this.AutoScaleMode = AutoScaleMode.Font;
         this.Controls.AddRange(new Control[] { labThick, nudThick, labColor, cbColor });
         this.Name = "FITCPropsEdit";
         this.Size = new Size(146, 88);
         ((System.ComponentModel.ISupportInitialize)nudThick).EndInit();
         this.ResumeLayout(false);
         this.PerformLayout();
      }
   }
}
