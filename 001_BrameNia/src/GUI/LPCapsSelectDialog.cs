/*
 * Offers every LPCaps from LPCapsAccess.AllCaps in a list and preselects by PrinterModel. OK is
 * enabled only while something is selected. After ShowDialog returns OK, the caller reads the
 * choice with GetSelectedCaps.
 */
using System;
using System.Windows.Forms;
using BrameNia.Utils;

namespace BrameNia.GUI
{
   /// <summary>
   /// Lets the user pick one of the known printer models; the connected printer's model, or
   /// else the default one, is selected at first.
   /// </summary>
   public class LPCapsSelectDialog : Form
   {
      private Label labPrompt;
      private ListBox lbCaps;
      private Button butOK;
      private Button butCancel;

      public LPCapsSelectDialog()
      {
         InitializeComponent();
         L.LocalizeControlTexts(this);
         if (LPCapsAccess.AllCaps != null)
         {
            foreach (LPCaps caps in LPCapsAccess.AllCaps)
               lbCaps.Items.Add(caps);
         }
         // Uses the printer instance's caps when one exists, otherwise the default caps.
         LPCaps current = LabelPrinter.Inst != null ? LabelPrinter.Inst.LPCaps : LPCapsAccess.Default;
         // The loop does not stop at a match, so if several entries share the model, the last one
         // stays selected.
         foreach (LPCaps caps in lbCaps.Items)
         {
            if (current != null && caps.PrinterModel == current.PrinterModel)
               lbCaps.SelectedItem = caps;
         }
         if (lbCaps.SelectedIndex < 0 && lbCaps.Items.Count > 0)
            lbCaps.SelectedIndex = 0;
         butOK.Enabled = lbCaps.SelectedIndex >= 0;
      }

      public LPCaps GetSelectedCaps()
      {
         // null when nothing is selected or the list is empty.
         return lbCaps.SelectedItem as LPCaps;
      }

      private void lbCaps_SelectedIndexChanged(object sender, EventArgs e)
      {
         butOK.Enabled = lbCaps.SelectedIndex >= 0;
      }

      private void lbCaps_DoubleClick(object sender, EventArgs e)
      {
         // Setting DialogResult on a modal form closes it, so a double click acts as OK.
         if (lbCaps.SelectedIndex >= 0)
            DialogResult = DialogResult.OK;
      }

      private void InitializeComponent()
      {
         this.labPrompt = new System.Windows.Forms.Label();
         this.lbCaps = new System.Windows.Forms.ListBox();
         this.butOK = new System.Windows.Forms.Button();
         this.butCancel = new System.Windows.Forms.Button();
         this.SuspendLayout();
         // 
         // labPrompt
         // 
         this.labPrompt.AutoSize = true;
         this.labPrompt.Location = new System.Drawing.Point(12, 9);
         this.labPrompt.Name = "labPrompt";
         this.labPrompt.TabIndex = 0;
         this.labPrompt.Text = "Printer model:";
         // 
         // lbCaps
         // 
         this.lbCaps.Location = new System.Drawing.Point(12, 28);
         this.lbCaps.Name = "lbCaps";
         this.lbCaps.Size = new System.Drawing.Size(260, 121);
         this.lbCaps.TabIndex = 1;
         this.lbCaps.SelectedIndexChanged += new System.EventHandler(this.lbCaps_SelectedIndexChanged);
         this.lbCaps.DoubleClick += new System.EventHandler(this.lbCaps_DoubleClick);
         // 
         // butOK
         // 
         this.butOK.DialogResult = System.Windows.Forms.DialogResult.OK;
         this.butOK.Location = new System.Drawing.Point(116, 160);
         this.butOK.Name = "butOK";
         this.butOK.Size = new System.Drawing.Size(75, 25);
         this.butOK.TabIndex = 2;
         this.butOK.Text = "OK";
         // 
         // butCancel
         // 
         this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
         this.butCancel.Location = new System.Drawing.Point(197, 160);
         this.butCancel.Name = "butCancel";
         this.butCancel.Size = new System.Drawing.Size(75, 25);
         this.butCancel.TabIndex = 3;
         this.butCancel.Text = "Cancel";
         // 
         // LPCapsSelectDialog
         // 
         this.AcceptButton = this.butOK;
         this.CancelButton = this.butCancel;
         this.ClientSize = new System.Drawing.Size(284, 196);
         this.Controls.Add(this.labPrompt);
         this.Controls.Add(this.lbCaps);
         this.Controls.Add(this.butOK);
         this.Controls.Add(this.butCancel);
         this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.Name = "LPCapsSelectDialog";
         this.ShowInTaskbar = false;
         this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
         this.Text = "Select printer model";
         this.ResumeLayout(false);
         this.PerformLayout();
      }
   }
}
