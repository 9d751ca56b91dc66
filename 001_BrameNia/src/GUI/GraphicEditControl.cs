/*
 * Holds one Image and shows it in a MyImageBox. The constructor sizes the control to the image
 * within fixed bounds. Invert replaces the image with MonoPCX.Invert's result, Save converts it
 * with MonoPCX.GetBytes and writes through Shell.SaveDataInFile, and SaveOnPrinter stores it on
 * the printer under a chosen name.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BrameNia.Utils;
using BrameNia.Utils.GUI;

namespace BrameNia.GUI
{
   /// <summary>
   /// Graphic editor: shows a monochrome image, inverts it, saves it as PCX or stores it on the
   /// printer.
   /// </summary>
   public class GraphicEditControl : EditorControl
   {
      /// <summary>
      /// Replaced, not changed in place, on invert, so imgBox.Image must be reassigned each time.
      /// </summary>
      private Image image;

      public GraphicEditControl(Image image, string src)
         : base(src)
      {
         InitializeComponent();
         L.LocalizeControlTexts(this);
         // Save writes PCX only, so an image opened from another format is not resaved over its
         // own file.
         if (saveFile != null && !saveFile.EndsWith(".pcx", StringComparison.OrdinalIgnoreCase))
            saveFile = null;
         this.image = image;
         imgBox.Image = image;
         // Adds room for border and button, then clamps: a 100x40 image gives 320x200, and a
         // 1000x800 image gives 900x700.
         Size = new Size(Math.Min(Math.Max(image.Width + 20, 320), 900), Math.Min(Math.Max(image.Height + 50, 200), 700));
      }

      private void butInvert_Click(object sender, EventArgs e)
      {
         image = MonoPCX.Invert(image);
         imgBox.Image = image;
         SetModified(true);
      }

      #region Doc oprs
      public override void Open()
      {
         Shell.GraphicOpenDialog();
      }

      protected override bool Save(string fileName)
      {
         // null means the conversion failed; nothing is written and false is returned.
         byte[] data = MonoPCX.GetBytes(image);
         if (data == null)
         {
            MessageBox.Show(L._("Failed to convert the image to PCX"), L._("Save failed"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return false;
         }
         // The result is Shell's, so a failed write leaves the file name and modified state
         // unchanged in SaveToFile.
         return Shell.SaveDataInFile(fileName, data);
      }

      public override bool SaveToFile()
      {
         SaveFileDialog sfd = new SaveFileDialog();
         sfd.Filter = Shell.GraphicFilterMonoPCX;
         sfd.DefaultExt = "pcx";
         // The file name and modified flag change only when the dialog is confirmed and Save
         // succeeds.
         if (sfd.ShowDialog() == DialogResult.OK && Save(sfd.FileName))
         {
            saveFile = sfd.FileName;
            SetModified(false);
            return true;
         }
         return false;
      }

      /// <summary>
      /// A graphic of the same name on the printer is replaced only after the user agrees.
      /// </summary>
      public override void SaveOnPrinter()
      {
         if (!Shell.AssertHasPrinter()) return;
         // The name dialog starts from the name last used on the printer.
         AskNameDialog and = AskNameDialog.ForGraphic(nameOnPrinter);
         if (and.ShowDialog() != DialogResult.OK) return;
         try
         {
            if (LabelPrinter.Inst.Graphs.GetNames().Contains(and.GivenName))
            {
               if (MessageBox.Show(L._("Graphic '{0}' already exists on printer. Override", and.GivenName), L._("Override graphic"),
                  MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                  return;
               LabelPrinter.Inst.Graphs.Delete(and.GivenName);
            }
            LabelPrinter.Inst.Graphs.Store(and.GivenName, image);
            nameOnPrinter = and.GivenName;
            // Notifies the hosting form so it refreshes its commands.
            FireCapsChange();
         }
         catch (Exception ex)
         {
            MessageBox.Show(ex.Message, L._("Save failed"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
         }
         // Skipped when the user cancels the name dialog or declines the override.
         MainForm.UpdateOverview();
      }

      public override string ItemType
      {
         get { return L._("Graphic"); }
      }
      #endregion

      #region Component Designer generated code
      private Button butInvert;
      private MyImageBox imgBox;

      /// <summary>
      /// imgBox is added first, so the button docks at the top before the image box fills the
      /// remaining space.
      /// </summary>
      private void InitializeComponent()
      {
         this.butInvert = new System.Windows.Forms.Button();
         this.imgBox = new BrameNia.Utils.GUI.MyImageBox();
         this.SuspendLayout();
         // 
         // butInvert
         // 
         this.butInvert.AutoSize = true;
         this.butInvert.Dock = System.Windows.Forms.DockStyle.Top;
         this.butInvert.Name = "butInvert";
         this.butInvert.TabIndex = 0;
         this.butInvert.Text = "Invert";
         this.butInvert.Click += new System.EventHandler(this.butInvert_Click);
         // 
         // imgBox
         // 
         this.imgBox.BackColor = System.Drawing.SystemColors.ControlDark;
         this.imgBox.Dock = System.Windows.Forms.DockStyle.Fill;
         this.imgBox.Name = "imgBox";
         this.imgBox.ShowBorder = true;
         this.imgBox.TabIndex = 1;
         // 
         // GraphicEditControl
         // 
         this.Controls.Add(this.imgBox);
         this.Controls.Add(this.butInvert);
         this.Name = "GraphicEditControl";
         this.ResumeLayout(false);
         this.PerformLayout();
      }
      #endregion
   }
}
