/*
 * The constructor copies the variable into the controls, and only OK writes anything back; Cancel
 * closes through its button's DialogResult and leaves the variable as it was. OK applies max
 * length and prompt before the value, then justify, fill character and step only once the value is
 * taken. The step row is shown for a counter alone.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BrameNia.Utils;

namespace BrameNia.Forming.GUI
{
   /// <summary>
   /// Edits a string or counter variable: prompt, max length, justify, fill character, value and,
   /// for a counter, the step. OK keeps the dialog open when the variable refuses the value.
   /// </summary>
   public class EditVarDialog : Form
   {
      /// <summary>
      /// A justify character's index here is its index in cbJustify, since None, Left, Right and
      /// Center are added in this order.
      /// </summary>
      const string JustifyCodes = "NLRC";
      FormVar var;
      private Label labPrompt, labMaxLen, labJustify, labFill, labValue, labStep;
      private TextBox tbPrompt, tbFill, tbValue;
      private NumericUpDown nudMaxLen, nudStep;
      private ComboBox cbJustify;
      private Button butOK, butCancel;

      public EditVarDialog(FormVar var)
      {
         InitializeComponent();
         L.LocalizeControlTexts(this);
         this.var = var;
         Text = L._("Variable {0}", var.Name);
         cbJustify.Items.AddRange(new object[] { L._("None"), L._("Left"), L._("Right"), L._("Center") });
         tbPrompt.Text = var.Prompt;
         // A NumericUpDown throws on a value outside its range, so a max length of 100 shows as
         // 64.
         nudMaxLen.Value = Math.Max(nudMaxLen.Minimum, Math.Min(nudMaxLen.Maximum, var.MaxLen));
         // A justify character not in JustifyCodes gives -1 and shows as None.
         cbJustify.SelectedIndex = Math.Max(0, JustifyCodes.IndexOf(var.Justify));
         tbFill.Text = var.FillChar.ToString();
         tbValue.Text = var.Value;
         FVCnt cnt = var as FVCnt;
         labStep.Visible = nudStep.Visible = cnt != null;
         if (cnt != null) nudStep.Value = Math.Max(nudStep.Minimum, Math.Min(nudStep.Maximum, cnt.Step));
      }

      private void butOK_Click(object sender, EventArgs e)
      {
         // The value is checked against the new max length and named by the new prompt; a refused
         // value changes nothing.
         int oldMaxLen = var.MaxLen;
         string oldPrompt = var.Prompt;
         var.MaxLen = (int)nudMaxLen.Value;
         var.Prompt = tbPrompt.Text;
         try
         {
            var.Value = tbValue.Text;
         }
         catch (ArgumentException ex)
         {
            // Restored so that a refused value leaves the variable exactly as it was before OK.
            var.MaxLen = oldMaxLen;
            var.Prompt = oldPrompt;
            MessageBox.Show(ex.Message, L._("Value not valid"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            tbValue.Focus();
            return;
         }
         var.Justify = JustifyCodes[cbJustify.SelectedIndex];
         // An empty fill box gives a space.
         var.FillChar = tbFill.Text.Length > 0 ? tbFill.Text[0] : ' ';
         if (var is FVCnt) ((FVCnt)var).Step = (int)nudStep.Value;
         DialogResult = DialogResult.OK;
      }

      private void InitializeComponent()
      {
         labPrompt = new Label();
         tbPrompt = new TextBox();
         labMaxLen = new Label();
         nudMaxLen = new NumericUpDown();
         labJustify = new Label();
         cbJustify = new ComboBox();
         labFill = new Label();
         tbFill = new TextBox();
         labValue = new Label();
         tbValue = new TextBox();
         labStep = new Label();
         nudStep = new NumericUpDown();
         butOK = new Button();
         butCancel = new Button();
         ((System.ComponentModel.ISupportInitialize)nudMaxLen).BeginInit();
         ((System.ComponentModel.ISupportInitialize)nudStep).BeginInit();
         this.SuspendLayout();
         // labPrompt
         labPrompt.AutoSize = true;
         labPrompt.Location = new Point(12, 15);
         labPrompt.Text = "Prompt";
         // tbPrompt
         tbPrompt.Location = new Point(110, 12);
         tbPrompt.Size = new Size(180, 20);
         // labMaxLen
         labMaxLen.AutoSize = true;
         labMaxLen.Location = new Point(12, 41);
         labMaxLen.Text = "Max length";
         // nudMaxLen
         nudMaxLen.Location = new Point(110, 38);
         nudMaxLen.Minimum = 1;
         nudMaxLen.Maximum = 64;
         nudMaxLen.Size = new Size(80, 20);
         // labJustify
         labJustify.AutoSize = true;
         labJustify.Location = new Point(12, 67);
         labJustify.Text = "Justify";
         // cbJustify
         cbJustify.DropDownStyle = ComboBoxStyle.DropDownList;
         cbJustify.Location = new Point(110, 64);
         cbJustify.Size = new Size(120, 21);
         // labFill
         labFill.AutoSize = true;
         labFill.Location = new Point(12, 94);
         labFill.Text = "Fill character";
         // tbFill
         tbFill.Location = new Point(110, 91);
         tbFill.MaxLength = 1;
         // The one character is selected on entry, so typing replaces it.
         tbFill.Enter += delegate { tbFill.SelectAll(); };
         tbFill.Size = new Size(30, 20);
         // labValue
         labValue.AutoSize = true;
         labValue.Location = new Point(12, 120);
         labValue.Text = "Value";
         // tbValue
         tbValue.Location = new Point(110, 117);
         tbValue.Size = new Size(180, 20);
         // labStep
         labStep.AutoSize = true;
         labStep.Location = new Point(12, 146);
         labStep.Text = "Step";
         // nudStep
         nudStep.Location = new Point(110, 143);
         nudStep.Minimum = -9999;
         nudStep.Maximum = 9999;
         nudStep.Size = new Size(80, 20);
         // butOK
         butOK.Location = new Point(134, 178);
         butOK.Size = new Size(75, 25);
         butOK.Text = "OK";
         butOK.Click += new EventHandler(butOK_Click);
         // butCancel
         butCancel.DialogResult = DialogResult.Cancel;
         butCancel.Location = new Point(215, 178);
         butCancel.Size = new Size(75, 25);
         butCancel.Text = "Cancel";
         // EditVarDialog
         this.AcceptButton = butOK;
         this.CancelButton = butCancel;
         this.ClientSize = new Size(302, 215);
         this.Controls.AddRange(new Control[] { labPrompt, tbPrompt, labMaxLen, nudMaxLen, labJustify, cbJustify,
            labFill, tbFill, labValue, tbValue, labStep, nudStep, butOK, butCancel });
         this.FormBorderStyle = FormBorderStyle.FixedDialog;
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.Name = "EditVarDialog";
         this.ShowInTaskbar = false;
         this.StartPosition = FormStartPosition.CenterParent;
         ((System.ComponentModel.ISupportInitialize)nudMaxLen).EndInit();
         ((System.ComponentModel.ISupportInitialize)nudStep).EndInit();
         this.ResumeLayout(false);
         this.PerformLayout();
      }
   }
}
