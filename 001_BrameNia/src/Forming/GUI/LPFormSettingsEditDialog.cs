/*
 * Dialog that edits a FormDef's page settings. The constructor fits the controls to the printer
 * model's limits and code pages, then copies the form's values in, each clamped to its control's
 * range. Nothing is written back until butOK_Click copies every control into the form; Cancel
 * leaves the form as it was.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BrameNia.Utils;

namespace BrameNia.Forming.GUI
{
   /// <summary>
   /// Edits a form's settings: size, gap, density, direction, code page, date and time formats.
   /// The form changes only on OK.
   /// </summary>
   public class LPFormSettingsEditDialog : Form
   {
      FormDef form;
      private Label labWidth, labHeight, labGap, labDensity, labDirection, labCodePage, labDate, labTime;
      private NumericUpDown nudWidth, nudHeight, nudGap, nudDensity;
      private ComboBox cbDirection, cbCodePage, cbDate, cbTime;
      private Button butOK, butCancel;

      public LPFormSettingsEditDialog(FormDef form)
      {
         InitializeComponent();
         L.LocalizeControlTexts(this);
         this.form = form;
         // The code pages and size limits are those of the current printer's model, else of the
         // default model.
         LPCaps caps = LabelPrinter.Inst?.LPCaps ?? LPCapsAccess.Default;
         // With no caps the controls keep their designer limits, and the code page list holds only
         // the form's own value.
         if (caps != null)
         {
            // A limit of zero or less keeps the designer maximum of 9999.
            if (caps.MaxFormWidth > 0) nudWidth.Maximum = caps.MaxFormWidth;
            if (caps.MaxFormHeight > 0) nudHeight.Maximum = caps.MaxFormHeight;
            foreach (int cp in caps.CodePagesMap.Keys) cbCodePage.Items.Add(cp);
         }
         // The form's code page is inserted at the top when the model lacks it, so the selection
         // below finds it.
         if (!cbCodePage.Items.Contains(form.CodePage)) cbCodePage.Items.Insert(0, form.CodePage);
         cbCodePage.SelectedItem = form.CodePage;
         cbDirection.Items.AddRange(new object[] { L._("Normal"), L._("Flipped") });
         cbDirection.SelectedIndex = (int)form.PrintDirection;
         nudWidth.Value = Fit(nudWidth, form.Size.Width);
         nudHeight.Value = Fit(nudHeight, form.Size.Height);
         nudGap.Value = Fit(nudGap, form.Gap);
         nudDensity.Value = Fit(nudDensity, form.PrintDensity);
         cbDate.Text = form.DateFormat;
         cbTime.Text = form.TimeFormat;
      }

      /// <summary>
      /// Setting Value outside the range throws, so form values are clamped first; e.g. a width of
      /// 12000 against a maximum of 9999 shows 9999.
      /// </summary>
      static decimal Fit(NumericUpDown n, int v)
      {
         return Math.Max(n.Minimum, Math.Min(n.Maximum, v));
      }

      private void butOK_Click(object sender, EventArgs e)
      {
         // Runs before the dialog closes through OK's DialogResult. Values clamped in the
         // constructor are saved here even when untouched, e.g. that width of 12000 becomes 9999.
         form.Size = new Size((int)nudWidth.Value, (int)nudHeight.Value);
         form.Gap = (int)nudGap.Value;
         form.PrintDensity = (int)nudDensity.Value;
         form.PrintDirection = (PrintDirection)cbDirection.SelectedIndex;
         form.CodePage = (int)cbCodePage.SelectedItem;
         form.DateFormat = cbDate.Text;
         form.TimeFormat = cbTime.Text;
      }

      private void InitializeComponent()
      {
         labWidth = new Label();
         nudWidth = new NumericUpDown();
         labHeight = new Label();
         nudHeight = new NumericUpDown();
         labGap = new Label();
         nudGap = new NumericUpDown();
         labDensity = new Label();
         nudDensity = new NumericUpDown();
         labDirection = new Label();
         cbDirection = new ComboBox();
         labCodePage = new Label();
         cbCodePage = new ComboBox();
         labDate = new Label();
         cbDate = new ComboBox();
         labTime = new Label();
         cbTime = new ComboBox();
         butOK = new Button();
         butCancel = new Button();
         ((System.ComponentModel.ISupportInitialize)nudWidth).BeginInit();
         ((System.ComponentModel.ISupportInitialize)nudHeight).BeginInit();
         ((System.ComponentModel.ISupportInitialize)nudGap).BeginInit();
         ((System.ComponentModel.ISupportInitialize)nudDensity).BeginInit();
         this.SuspendLayout();
         // labWidth
         labWidth.AutoSize = true;
         labWidth.Location = new Point(12, 15);
         labWidth.Text = "Width (dots)";
         // nudWidth
         nudWidth.Location = new Point(120, 12);
         nudWidth.Minimum = 1;
         nudWidth.Maximum = 9999;
         nudWidth.Size = new Size(100, 20);
         // labHeight
         labHeight.AutoSize = true;
         labHeight.Location = new Point(12, 41);
         labHeight.Text = "Height (dots)";
         // nudHeight
         nudHeight.Location = new Point(120, 38);
         nudHeight.Minimum = 1;
         nudHeight.Maximum = 9999;
         nudHeight.Size = new Size(100, 20);
         // labGap
         labGap.AutoSize = true;
         labGap.Location = new Point(12, 67);
         labGap.Text = "Gap (dots)";
         // nudGap
         nudGap.Location = new Point(120, 64);
         nudGap.Maximum = 999;
         nudGap.Size = new Size(100, 20);
         // labDensity
         labDensity.AutoSize = true;
         labDensity.Location = new Point(12, 93);
         labDensity.Text = "Density";
         // nudDensity
         nudDensity.Location = new Point(120, 90);
         nudDensity.Maximum = 15;
         nudDensity.Size = new Size(100, 20);
         // labDirection
         labDirection.AutoSize = true;
         labDirection.Location = new Point(12, 119);
         labDirection.Text = "Direction";
         // cbDirection
         cbDirection.DropDownStyle = ComboBoxStyle.DropDownList;
         cbDirection.Location = new Point(120, 116);
         cbDirection.Size = new Size(140, 21);
         // labCodePage
         labCodePage.AutoSize = true;
         labCodePage.Location = new Point(12, 146);
         labCodePage.Text = "Code page";
         // cbCodePage
         cbCodePage.DropDownStyle = ComboBoxStyle.DropDownList;
         cbCodePage.Location = new Point(120, 143);
         cbCodePage.Size = new Size(140, 21);
         // labDate
         labDate.AutoSize = true;
         labDate.Location = new Point(12, 173);
         labDate.Text = "Date format";
         // cbDate
         cbDate.Items.AddRange(new object[] { "DD.MN.Y4", "DD.MN.Y2", "Y4-MN-DD", "MN/DD/Y4", "DD ME Y4" });
         cbDate.Location = new Point(120, 170);
         cbDate.Size = new Size(140, 21);
         // labTime
         labTime.AutoSize = true;
         labTime.Location = new Point(12, 200);
         labTime.Text = "Time format";
         // cbTime
         cbTime.Items.AddRange(new object[] { "H:M:S", "H:M" });
         cbTime.Location = new Point(120, 197);
         cbTime.Size = new Size(140, 21);
         // butOK
         butOK.DialogResult = DialogResult.OK;
         butOK.Location = new Point(104, 232);
         butOK.Size = new Size(75, 25);
         butOK.Text = "OK";
         butOK.Click += new EventHandler(butOK_Click);
         // butCancel
         butCancel.DialogResult = DialogResult.Cancel;
         butCancel.Location = new Point(185, 232);
         butCancel.Size = new Size(75, 25);
         butCancel.Text = "Cancel";
         // LPFormSettingsEditDialog
         this.AcceptButton = butOK;
         this.CancelButton = butCancel;
         this.ClientSize = new Size(272, 269);
         this.Controls.AddRange(new Control[] { labWidth, nudWidth, labHeight, nudHeight, labGap, nudGap, labDensity,
            nudDensity, labDirection, cbDirection, labCodePage, cbCodePage, labDate, cbDate, labTime, cbTime, butOK, butCancel });
         this.FormBorderStyle = FormBorderStyle.FixedDialog;
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.Name = "LPFormSettingsEditDialog";
         this.ShowInTaskbar = false;
         this.StartPosition = FormStartPosition.CenterParent;
         this.Text = "Form settings";
         ((System.ComponentModel.ISupportInitialize)nudWidth).EndInit();
         ((System.ComponentModel.ISupportInitialize)nudHeight).EndInit();
         ((System.ComponentModel.ISupportInitialize)nudGap).EndInit();
         ((System.ComponentModel.ISupportInitialize)nudDensity).EndInit();
         this.ResumeLayout(false);
         this.PerformLayout();
      }
   }
}
