/*
 * Shows a label and a progress bar for a transfer, while the transfer's owner sets Total, Progress
 * and InfoText. Total is kept at least 1 and Progress is clamped into 0..Total, so out-of-range
 * values never reach the ProgressBar.
 */
using System;
using System.Windows.Forms;
using BrameNia.Utils;

namespace BrameNia.GUI
{
   /// <summary>
   /// Modal progress of a byte transfer; the owner of the transfer hides it when the copy ends.
   /// </summary>
   public class TransferProgressDialog : Form
   {
      private Label labInfo;
      private ProgressBar progressBar;

      public TransferProgressDialog()
      {
         InitializeComponent();
         L.LocalizeControlTexts(this);
      }

      public int Total
      {
         get { return progressBar.Maximum; }
         // A Total of 0 or less becomes 1.
         set { progressBar.Maximum = Math.Max(1, value); }
      }

      public int Progress
      {
         get { return progressBar.Value; }
         // With Total 100, setting 150 shows 100 and setting -5 shows 0.
         set { progressBar.Value = Math.Max(0, Math.Min(value, progressBar.Maximum)); }
      }

      public string InfoText
      {
         get { return labInfo.Text; }
         set { labInfo.Text = value; }
      }

      /// <summary>
      /// Hiding the dialog while it is shown modally ends its ShowDialog call.
      /// </summary>
      protected override void SetVisibleCore(bool value)
      {
         // Any result already set, such as Cancel, is kept.
         if (!value && Modal && DialogResult == DialogResult.None)
            DialogResult = DialogResult.OK;
         base.SetVisibleCore(value);
      }

      private void InitializeComponent()
      {
         this.labInfo = new System.Windows.Forms.Label();
         this.progressBar = new System.Windows.Forms.ProgressBar();
         this.SuspendLayout();
         // 
         // labInfo
         // 
         this.labInfo.AutoEllipsis = true;
         this.labInfo.Location = new System.Drawing.Point(12, 12);
         this.labInfo.Name = "labInfo";
         this.labInfo.Size = new System.Drawing.Size(360, 20);
         this.labInfo.TabIndex = 0;
         // 
         // progressBar
         // 
         this.progressBar.Location = new System.Drawing.Point(12, 40);
         this.progressBar.Name = "progressBar";
         this.progressBar.Size = new System.Drawing.Size(360, 23);
         this.progressBar.TabIndex = 1;
         // 
         // TransferProgressDialog
         // 
         this.ClientSize = new System.Drawing.Size(384, 78);
         this.ControlBox = false;
         this.Controls.Add(this.progressBar);
         this.Controls.Add(this.labInfo);
         this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
         this.Name = "TransferProgressDialog";
         this.ShowInTaskbar = false;
         this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
         this.Text = "Transfer";
         this.ResumeLayout(false);
      }
   }
}
