/*
 * Dialog that asks for a printer item name. The four static factories differ only in title, prompt
 * and length limit: LPItemNameChecker.MaxLength for form, graphic and scale names, one character
 * for fonts. The caller may set OcupiedNames before showing it and reads GivenName after an OK
 * result. butOK_Click runs the text through Calibrate, checks length and whether the name is
 * taken, and closes only when every check passes; otherwise it shows the message and returns focus
 * to the box.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BrameNia.Data;
using BrameNia.Utils;

namespace BrameNia.GUI
{
   /// <summary>
   /// Asks for the name of an item on the printer. OK closes the dialog only for a name that
   /// LPItemNameChecker accepts and that is not among OcupiedNames.
   /// </summary>
   public class AskNameDialog : Form
   {
      private Label labPrompt;
      private TextBox tbName;
      private Button butOK;
      private Button butCancel;
      private int maxLength;

      private AskNameDialog(string title, string prompt, string currentName, int maxLength)
      {
         InitializeComponent();
         Text = title;
         labPrompt.Text = prompt;
         this.maxLength = maxLength;
         // This limits typing only; on OK the length is checked again against the string Calibrate
         // returns.
         tbName.MaxLength = maxLength;
         // A null name gives an empty box.
         tbName.Text = currentName ?? "";
         // The button texts are localised one by one here, as the designer code leaves them unset.
         butOK.Text = L._("OK");
         butCancel.Text = L._("Cancel");
      }

      public static AskNameDialog ForForm(string currentName)
      {
         return new AskNameDialog(L._("Form name"),
            L._("Name of the form on the printer (up to {0} characters):", LPItemNameChecker.MaxLength),
            currentName, LPItemNameChecker.MaxLength);
      }

      /// <summary>
      /// The printer knows a font by one character only (FontStore sends the first one).
      /// </summary>
      public static AskNameDialog ForFont(string currentName)
      {
         return new AskNameDialog(L._("Font name"), L._("Name of the font on the printer (one character):"),
            currentName, 1);
      }

      public static AskNameDialog ForGraphic(string currentName)
      {
         return new AskNameDialog(L._("Graphic name"),
            L._("Name of the graphic on the printer (up to {0} characters):", LPItemNameChecker.MaxLength),
            currentName, LPItemNameChecker.MaxLength);
      }

      public static AskNameDialog ForScale(string currentName)
      {
         return new AskNameDialog(L._("Scale form name"),
            L._("Name of the scale form on the printer (up to {0} characters):", LPItemNameChecker.MaxLength),
            currentName, LPItemNameChecker.MaxLength);
      }

      /// <summary>
      /// Names the new item must not take; null allows any valid name.
      /// </summary>
      public ICollection<string> OcupiedNames { get; set; }

      /// <summary>
      /// The checked name, set when the dialog closes with OK.
      /// </summary>
      public string GivenName { get; private set; }

      private void butOK_Click(object sender, EventArgs e)
      {
         string name;
         try
         {
            // An ArgumentException thrown here is handled below the same way as the two checks
            // that follow.
            name = new LPItemNameChecker().Calibrate(tbName.Text);
            if (name.Length > maxLength)
               throw new ArgumentException(maxLength == 1 ? L._("A font name is a single character")
                  : L._("The name must not be longer than {0} characters", maxLength));
            // The calibrated name is compared, not the typed text, using the collection's own
            // Contains.
            if (OcupiedNames != null && OcupiedNames.Contains(name))
               throw new ArgumentException(L._("The name '{0}' is already used", name));
         }
         catch (ArgumentException ex)
         {
            MessageBox.Show(ex.Message, L._("Invalid name"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            tbName.Focus();
            return;
         }
         // OK has no DialogResult of its own, so setting it here is what closes the dialog;
         // GivenName is set only on this path.
         GivenName = name;
         DialogResult = DialogResult.OK;
      }

      private void InitializeComponent()
      {
         this.labPrompt = new System.Windows.Forms.Label();
         this.tbName = new System.Windows.Forms.TextBox();
         this.butOK = new System.Windows.Forms.Button();
         this.butCancel = new System.Windows.Forms.Button();
         this.SuspendLayout();
         // 
         // labPrompt
         // 
         this.labPrompt.Location = new System.Drawing.Point(12, 9);
         this.labPrompt.Name = "labPrompt";
         this.labPrompt.Size = new System.Drawing.Size(300, 32);
         this.labPrompt.TabIndex = 0;
         // 
         // tbName
         // 
         this.tbName.Location = new System.Drawing.Point(12, 44);
         this.tbName.Name = "tbName";
         this.tbName.Size = new System.Drawing.Size(300, 20);
         this.tbName.TabIndex = 1;
         // 
         // butOK
         // 
         this.butOK.Location = new System.Drawing.Point(156, 76);
         this.butOK.Name = "butOK";
         this.butOK.Size = new System.Drawing.Size(75, 25);
         this.butOK.TabIndex = 2;
         this.butOK.Click += new System.EventHandler(this.butOK_Click);
         // 
         // butCancel
         // 
         this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
         this.butCancel.Location = new System.Drawing.Point(237, 76);
         this.butCancel.Name = "butCancel";
         this.butCancel.Size = new System.Drawing.Size(75, 25);
         this.butCancel.TabIndex = 3;
         // 
         // AskNameDialog
         // 
         this.AcceptButton = this.butOK;
         this.CancelButton = this.butCancel;
         this.ClientSize = new System.Drawing.Size(324, 112);
         this.Controls.Add(this.labPrompt);
         this.Controls.Add(this.tbName);
         this.Controls.Add(this.butOK);
         this.Controls.Add(this.butCancel);
         this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.Name = "AskNameDialog";
         this.ShowInTaskbar = false;
         this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
         this.ResumeLayout(false);
         this.PerformLayout();
      }
   }
}
