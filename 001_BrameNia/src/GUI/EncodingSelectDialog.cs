/*
 * Dialog that offers encodings by display name. The constructor fills the encodings dictionary and
 * the list box together: first the printer model's code pages with the separator list from
 * OneStatics, then each entry of OneStatics.AllEncodings not yet present. SelectedEncoding looks
 * the chosen name up in that dictionary. OK is enabled only while a string entry is selected, and
 * a double click accepts under the same rule.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using BrameNia.Utils;

namespace BrameNia.GUI
{
   /// <summary>
   /// Lists the code pages of the current printer model, a separator, then every other
   /// single-byte encoding; the separator cannot be chosen.
   /// </summary>
   public class EncodingSelectDialog : Form
   {
      private Label labPrompt;
      private ListBox lbEncodings;
      private Button butOK;
      private Button butCancel;
      private Dictionary<string, Encoding> encodings = new Dictionary<string, Encoding>();

      public EncodingSelectDialog()
      {
         InitializeComponent();
         L.LocalizeControlTexts(this);
         // Without a current printer the default model's caps are used.
         LPCaps caps = LabelPrinter.Inst != null ? LabelPrinter.Inst.LPCaps : LPCapsAccess.Default;
         if (caps != null)
         {
            // Keyed by EncodingName, so two code pages with the same name leave the last one.
            foreach (int cp in caps.CodePagesMap.Keys)
               encodings[OneStatics.GetEncoding(cp).EncodingName] = OneStatics.GetEncoding(cp);
            // The names come in the same order as the code pages above.
            lbEncodings.Items.AddRange(OneStatics.EncodingNamesPlusSeparator(caps));
         }
         foreach (KeyValuePair<string, Encoding> pair in OneStatics.AllEncodings)
         {
            // Names already added from the model are skipped so they are not listed a second time.
            if (!encodings.ContainsKey(pair.Key))
            {
               encodings.Add(pair.Key, pair.Value);
               lbEncodings.Items.Add(pair.Key);
            }
         }
         // Selecting the first entry enables OK through the change handler, unless that entry is
         // the separator.
         if (lbEncodings.Items.Count > 0)
            lbEncodings.SelectedIndex = 0;
      }

      public Encoding SelectedEncoding()
      {
         string name = lbEncodings.SelectedItem as string;
         // Null when no string entry is selected.
         return name != null ? encodings[name] : null;
      }

      private void lbEncodings_SelectedIndexChanged(object sender, EventArgs e)
      {
         // The separator is the only entry that is not a name.
         butOK.Enabled = lbEncodings.SelectedItem is string;
      }

      private void lbEncodings_DoubleClick(object sender, EventArgs e)
      {
         // A double click on the separator does nothing, since OK is then disabled.
         if (butOK.Enabled)
            DialogResult = DialogResult.OK;
      }

      private void InitializeComponent()
      {
         this.labPrompt = new System.Windows.Forms.Label();
         this.lbEncodings = new System.Windows.Forms.ListBox();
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
         this.labPrompt.Text = "Encoding of the new font:";
         // 
         // lbEncodings
         // 
         this.lbEncodings.Location = new System.Drawing.Point(12, 28);
         this.lbEncodings.Name = "lbEncodings";
         this.lbEncodings.Size = new System.Drawing.Size(300, 264);
         this.lbEncodings.TabIndex = 1;
         this.lbEncodings.SelectedIndexChanged += new System.EventHandler(this.lbEncodings_SelectedIndexChanged);
         this.lbEncodings.DoubleClick += new System.EventHandler(this.lbEncodings_DoubleClick);
         // 
         // butOK
         // 
         this.butOK.DialogResult = System.Windows.Forms.DialogResult.OK;
         this.butOK.Enabled = false;
         this.butOK.Location = new System.Drawing.Point(156, 302);
         this.butOK.Name = "butOK";
         this.butOK.Size = new System.Drawing.Size(75, 25);
         this.butOK.TabIndex = 2;
         this.butOK.Text = "OK";
         // 
         // butCancel
         // 
         this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
         this.butCancel.Location = new System.Drawing.Point(237, 302);
         this.butCancel.Name = "butCancel";
         this.butCancel.Size = new System.Drawing.Size(75, 25);
         this.butCancel.TabIndex = 3;
         this.butCancel.Text = "Cancel";
         // 
         // EncodingSelectDialog
         // 
         this.AcceptButton = this.butOK;
         this.CancelButton = this.butCancel;
         this.ClientSize = new System.Drawing.Size(324, 338);
         this.Controls.Add(this.labPrompt);
         this.Controls.Add(this.lbEncodings);
         this.Controls.Add(this.butOK);
         this.Controls.Add(this.butCancel);
         this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.Name = "EncodingSelectDialog";
         this.ShowInTaskbar = false;
         this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
         this.Text = "Select encoding";
         this.ResumeLayout(false);
         this.PerformLayout();
      }
   }
}
