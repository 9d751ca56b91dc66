/*
 * Dialog that shows the name and version of the assembly holding AboutBox. OK is both accept and
 * cancel button, so Enter and Escape close it.
 */
using System;
using System.Windows.Forms;
using BrameNia.Utils;

namespace BrameNia.GUI
{
   /// <summary>
   /// Shows the program's name and version.
   /// </summary>
   public class AboutBox : Form
   {
      private Label labName;
      private Label labVersion;
      private Button butOK;

      public AboutBox()
      {
         InitializeComponent();
         L.LocalizeControlTexts(this);
         System.Reflection.AssemblyName an = typeof(AboutBox).Assembly.GetName();
         labName.Text = an.Name;
         labVersion.Text = L._("Version {0}", an.Version);
         Text = L._("About {0}", an.Name);
      }

      private void InitializeComponent()
      {
         this.labName = new System.Windows.Forms.Label();
         this.labVersion = new System.Windows.Forms.Label();
         this.butOK = new System.Windows.Forms.Button();
         this.SuspendLayout();
         // 
         // labName
         // 
         this.labName.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.FontFamily, 14F, System.Drawing.FontStyle.Bold);
         this.labName.Location = new System.Drawing.Point(12, 12);
         this.labName.Name = "labName";
         this.labName.Size = new System.Drawing.Size(260, 28);
         this.labName.TabIndex = 0;
         this.labName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
         // 
         // labVersion
         // 
         this.labVersion.Location = new System.Drawing.Point(12, 44);
         this.labVersion.Name = "labVersion";
         this.labVersion.Size = new System.Drawing.Size(260, 20);
         this.labVersion.TabIndex = 1;
         this.labVersion.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
         // 
         // butOK
         // 
         this.butOK.DialogResult = System.Windows.Forms.DialogResult.OK;
         this.butOK.Location = new System.Drawing.Point(104, 76);
         this.butOK.Name = "butOK";
         this.butOK.Size = new System.Drawing.Size(75, 25);
         this.butOK.TabIndex = 2;
         this.butOK.Text = "OK";
         // 
         // AboutBox
         // 
         this.AcceptButton = this.butOK;
         this.CancelButton = this.butOK;
         this.ClientSize = new System.Drawing.Size(284, 112);
         this.Controls.Add(this.labName);
         this.Controls.Add(this.labVersion);
         this.Controls.Add(this.butOK);
         this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.Name = "AboutBox";
         this.ShowInTaskbar = false;
         this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
         this.ResumeLayout(false);
      }
   }
}
