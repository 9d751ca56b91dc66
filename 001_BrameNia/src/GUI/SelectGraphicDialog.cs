/*
 * Lets the user pick one graphic of a FormContext by name, previews the selected one and exposes
 * the choice through SelectedGraphic. FillNames rebuilds the list from context.GraphicNames and
 * sets the selection. The selection handler enables OK only while a name is selected and loads the
 * preview, rebuilding the list when the context returns no image. The file button loads an image,
 * asks for a name not yet used, adds the image to the context and selects it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BrameNia.Forming;
using BrameNia.Utils;
using BrameNia.Utils.GUI;

namespace BrameNia.GUI
{
   /// <summary>
   /// Picks one of the context's graphics, showing the selected one. "From file" loads an image,
   /// names it and adds it to the context.
   /// </summary>
   public class SelectGraphicDialog : Form
   {
      /// <summary>
      /// Source of the listed names and target of graphics added from file.
      /// </summary>
      FormContext context;
      private ListBox lbNames;
      private MyImageBox imgBox;
      private Panel panButtons;
      private Button butFile, butOK, butCancel;

      public SelectGraphicDialog(FormContext context)
      {
         InitializeComponent();
         L.LocalizeControlTexts(this);
         this.context = context;
         // Runs only after context is set, because FillNames reads context.GraphicNames; null
         // selects the first name, if any.
         FillNames(null);
      }

      /// <summary>
      /// Name of the selected graphic, null when none is selected.
      /// </summary>
      public string SelectedGraphic
      {
         get { return lbNames.SelectedItem as string; }
      }

      private void FillNames(string select)
      {
         lbNames.Items.Clear();
         foreach (string name in context.GraphicNames) lbNames.Items.Add(name);
         if (select != null) lbNames.SelectedItem = select;
         else if (lbNames.Items.Count > 0) lbNames.SelectedIndex = 0;
         // An empty list leaves nothing selected, so OK stays disabled.
         butOK.Enabled = SelectedGraphic != null;
      }

      private void lbNames_SelectedIndexChanged(object sender, EventArgs e)
      {
         butOK.Enabled = SelectedGraphic != null;
         if (SelectedGraphic == null)
         {
            imgBox.Image = null;
            return;
         }
         // A graphic that cannot be read from the printer leaves the context's list; show the
         // list again without it.
         Image img = context.GetGraphic(SelectedGraphic);
         // FillNames(null) reselects the first remaining name, which re-enters this handler for
         // that name.
         if (img == null) FillNames(null);
         else imgBox.Image = img;
      }

      private void butFile_Click(object sender, EventArgs e)
      {
         OpenFileDialog of = new OpenFileDialog();
         of.Filter = Shell.GraphicFilterAll;
         if (of.ShowDialog() != DialogResult.OK) return;
         Image img;
         try
         {
            img = MonoPCX.LoadUnsafe(of.FileName);
         }
         catch (Exception ex)
         {
            MessageBox.Show(ex.Message, L._("Failed to load graphic"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return;
         }
         AskNameDialog and = AskNameDialog.ForGraphic(null);
         // Passing the current names keeps the new graphic from taking an existing name;
         // cancelling the name dialog drops the loaded image.
         and.OcupiedNames = context.GraphicNames;
         if (and.ShowDialog() != DialogResult.OK) return;
         context.AddGraphic(and.GivenName, img);
         // Selecting the new name raises the selection change, which previews it.
         FillNames(and.GivenName);
      }

      private void InitializeComponent()
      {
         lbNames = new ListBox();
         imgBox = new MyImageBox();
         panButtons = new Panel();
         butFile = new Button();
         butOK = new Button();
         butCancel = new Button();
         panButtons.SuspendLayout();
         this.SuspendLayout();
         // lbNames
         lbNames.Dock = DockStyle.Left;
         lbNames.IntegralHeight = false;
         lbNames.Size = new Size(150, 260);
         lbNames.SelectedIndexChanged += new EventHandler(lbNames_SelectedIndexChanged);
         lbNames.DoubleClick += new EventHandler(butOK_DoubleClick);
         // imgBox
         imgBox.BackColor = Color.Gray;
         imgBox.Dock = DockStyle.Fill;
         imgBox.ShowBorder = true;
         // panButtons
         panButtons.Controls.AddRange(new Control[] { butFile, butOK, butCancel });
         panButtons.Dock = DockStyle.Bottom;
         panButtons.Size = new Size(440, 40);
         // butFile
         butFile.Location = new Point(8, 8);
         butFile.Size = new Size(100, 25);
         butFile.Text = "From file...";
         butFile.Click += new EventHandler(butFile_Click);
         // butOK
         butOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
         butOK.DialogResult = DialogResult.OK;
         butOK.Location = new Point(272, 8);
         butOK.Size = new Size(75, 25);
         butOK.Text = "OK";
         // butCancel
         butCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
         butCancel.DialogResult = DialogResult.Cancel;
         butCancel.Location = new Point(353, 8);
         butCancel.Size = new Size(75, 25);
         butCancel.Text = "Cancel";
         // SelectGraphicDialog
         this.AcceptButton = butOK;
         this.CancelButton = butCancel;
         this.ClientSize = new Size(440, 300);
         this.Controls.AddRange(new Control[] { imgBox, lbNames, panButtons });
         this.MinimizeBox = false;
         this.Name = "SelectGraphicDialog";
         this.ShowInTaskbar = false;
         this.StartPosition = FormStartPosition.CenterParent;
         this.Text = "Select graphic";
         panButtons.ResumeLayout(false);
         this.ResumeLayout(false);
      }

      private void butOK_DoubleClick(object sender, EventArgs e)
      {
         // Setting DialogResult ends ShowDialog, so a double-click on a name acts like OK.
         if (SelectedGraphic != null) DialogResult = DialogResult.OK;
      }
   }
}
