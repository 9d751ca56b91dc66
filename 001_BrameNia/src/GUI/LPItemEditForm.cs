/*
 * Frames an EditorControl with a menu and toolbar that delegate to it. UpdateCaps refreshes the
 * title and command states from the editor. It runs after each command, when a menu opens, when
 * the editor raises CapsChange, and when LabelPrinter.AvailabilityMaybeChange fires. Closing with
 * unsaved changes asks to save first. Both event subscriptions are removed when the form closes,
 * since the static printer event would otherwise keep calling into this form.
 */
using System;
using System.Windows.Forms;
using BrameNia.Utils;
using Res = BrameNia.Properties.Resources;

namespace BrameNia.GUI
{
   /// <summary>
   /// Window hosting one item editor, with its file, printer, undo and clipboard commands.
   /// </summary>
   public class LPItemEditForm : Form
   {
      /// <summary>
      /// The editor's capabilities (modified, undo, clipboard...) may have changed.
      /// </summary>
      public delegate void CapsChangeHangler();

      private EditorControl editor;
      private MenuStrip menuStrip;
      private ToolStrip toolStrip;
      private ToolStripMenuItem fileMenu, miNew, miOpen, miSave, miSaveAs, miSaveOnPrinter, miClose;
      private ToolStripMenuItem editMenu, miUndo, miRedo, miCut, miCopy, miPaste;
      private ToolStripButton tbNew, tbOpen, tbSave, tbSaveOnPrinter, tbUndo, tbRedo;

      public LPItemEditForm(EditorControl editor)
      {
         // Assigned before InitializeComponent, which docks the editor and sizes the client area
         // from it.
         this.editor = editor;
         InitializeComponent();
         L.LocalizeControlTexts(this);
         editor.CapsChange += UpdateCaps;
         LabelPrinter.AvailabilityMaybeChange += UpdateCaps;
         UpdateCaps();
      }

      /// <summary>
      /// The editor is added first and fills; the menu, added last, docks outermost at the top with
      /// the toolbar below it. The client area is at least 520 wide and the editor's height plus 50
      /// for the strips.
      /// </summary>
      private void InitializeComponent()
      {
         this.menuStrip = new MenuStrip();
         this.toolStrip = new ToolStrip();
         this.fileMenu = new ToolStripMenuItem("&File");
         this.miNew = new ToolStripMenuItem("&New", Res.@new16, New_Click) { ShortcutKeys = Keys.Control | Keys.N };
         this.miOpen = new ToolStripMenuItem("&Open...", Res.open16, Open_Click) { ShortcutKeys = Keys.Control | Keys.O };
         this.miSave = new ToolStripMenuItem("&Save", Res.save16, Save_Click) { ShortcutKeys = Keys.Control | Keys.S };
         this.miSaveAs = new ToolStripMenuItem("Save &as...", Res.saveas16, SaveAs_Click);
         this.miSaveOnPrinter = new ToolStripMenuItem("Save on &printer...", Res.upload16, SaveOnPrinter_Click);
         this.miClose = new ToolStripMenuItem("&Close", Res.close, Close_Click);
         this.editMenu = new ToolStripMenuItem("&Edit");
         this.miUndo = new ToolStripMenuItem("Undo", Res.undo16, Undo_Click);
         this.miRedo = new ToolStripMenuItem("Redo", Res.redo16, Redo_Click);
         this.miCut = new ToolStripMenuItem("Cu&t", null, Cut_Click);
         this.miCopy = new ToolStripMenuItem("&Copy", null, Copy_Click);
         this.miPaste = new ToolStripMenuItem("&Paste", null, Paste_Click);
         this.tbNew = new ToolStripButton("New", Res.@new16, New_Click);
         this.tbOpen = new ToolStripButton("Open", Res.open16, Open_Click);
         this.tbSave = new ToolStripButton("Save", Res.save16, Save_Click);
         this.tbSaveOnPrinter = new ToolStripButton("Save on printer", Res.upload16, SaveOnPrinter_Click);
         this.tbUndo = new ToolStripButton("Undo", Res.undo16, Undo_Click);
         this.tbRedo = new ToolStripButton("Redo", Res.redo16, Redo_Click);
         this.menuStrip.SuspendLayout();
         this.toolStrip.SuspendLayout();
         this.SuspendLayout();
         // 
         // menuStrip
         // 
         this.fileMenu.DropDownItems.AddRange(new ToolStripItem[] {
            this.miNew, this.miOpen, new ToolStripSeparator(), this.miSave, this.miSaveAs,
            this.miSaveOnPrinter, new ToolStripSeparator(), this.miClose});
         this.fileMenu.DropDownOpening += new EventHandler(this.Menu_DropDownOpening);
         this.editMenu.DropDownItems.AddRange(new ToolStripItem[] {
            this.miUndo, this.miRedo, new ToolStripSeparator(), this.miCut, this.miCopy, this.miPaste});
         this.editMenu.DropDownOpening += new EventHandler(this.Menu_DropDownOpening);
         this.menuStrip.Items.AddRange(new ToolStripItem[] { this.fileMenu, this.editMenu });
         // 
         // toolStrip
         // 
         this.toolStrip.Items.AddRange(new ToolStripItem[] {
            this.tbNew, this.tbOpen, this.tbSave, this.tbSaveOnPrinter, new ToolStripSeparator(),
            this.tbUndo, this.tbRedo});
         // 
         // editor
         // 
         this.editor.Dock = DockStyle.Fill;
         // 
         // LPItemEditForm
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = AutoScaleMode.Font;
         this.ClientSize = new System.Drawing.Size(
            Math.Max(this.editor.Width, 520), this.editor.Height + 50);
         this.Controls.Add(this.editor);
         this.Controls.Add(this.toolStrip);
         this.Controls.Add(this.menuStrip);
         this.MainMenuStrip = this.menuStrip;
         this.Name = "LPItemEditForm";
         this.FormClosing += new FormClosingEventHandler(this.LPItemEditForm_FormClosing);
         this.FormClosed += new FormClosedEventHandler(this.LPItemEditForm_FormClosed);
         this.menuStrip.ResumeLayout(false);
         this.menuStrip.PerformLayout();
         this.toolStrip.ResumeLayout(false);
         this.toolStrip.PerformLayout();
         this.ResumeLayout(false);
         this.PerformLayout();
      }

      /// <summary>
      /// Refreshes title and command states from the editor.
      /// </summary>
      private void UpdateCaps()
      {
         // For example "Font - name *" while unsaved changes exist.
         Text = editor.ItemType + " - " + editor.ItemName + (editor.IsModified ? " *" : "");
         // Enabled only while a printer instance exists.
         miSaveOnPrinter.Enabled = tbSaveOnPrinter.Enabled = LabelPrinter.Inst != null;
         miUndo.Enabled = tbUndo.Enabled = editor.CanUndo();
         miRedo.Enabled = tbRedo.Enabled = editor.CanRedo();
         miUndo.Text = tbUndo.ToolTipText = editor.CanUndo() ? editor.UndoDescr() : L._("Undo");
         miRedo.Text = tbRedo.ToolTipText = editor.CanRedo() ? editor.RedoDescr() : L._("Redo");
         // Cut, copy and paste have menu items only, no toolbar buttons.
         miCut.Enabled = miCopy.Enabled = editor.CanCutCopy();
         miPaste.Enabled = editor.CanPaste();
      }

      private void Menu_DropDownOpening(object sender, EventArgs e)
      {
         UpdateCaps();
      }

      private bool Save()
      {
         // Resaves to the known file when possible; otherwise shows the Save As dialog. false
         // means cancelled or failed.
         return editor.CanResave ? editor.Resave() : editor.SaveToFile();
      }

      private void New_Click(object sender, EventArgs e)
      {
         editor.New();
      }

      private void Open_Click(object sender, EventArgs e)
      {
         editor.Open();
      }

      private void Save_Click(object sender, EventArgs e)
      {
         Save();
         UpdateCaps();
      }

      private void SaveAs_Click(object sender, EventArgs e)
      {
         editor.SaveToFile();
         UpdateCaps();
      }

      private void SaveOnPrinter_Click(object sender, EventArgs e)
      {
         if (Shell.AssertHasPrinter())
            editor.SaveOnPrinter();
         UpdateCaps();
      }

      private void Close_Click(object sender, EventArgs e)
      {
         Close();
      }

      private void Undo_Click(object sender, EventArgs e)
      {
         if (editor.CanUndo())
            editor.Undo();
         UpdateCaps();
      }

      private void Redo_Click(object sender, EventArgs e)
      {
         if (editor.CanRedo())
            editor.Redo();
         UpdateCaps();
      }

      private void Cut_Click(object sender, EventArgs e)
      {
         editor.CutSelectedItem();
         UpdateCaps();
      }

      private void Copy_Click(object sender, EventArgs e)
      {
         editor.CopySelectedItem();
         UpdateCaps();
      }

      private void Paste_Click(object sender, EventArgs e)
      {
         editor.PasteFromClipboard();
         UpdateCaps();
      }

      private void LPItemEditForm_FormClosing(object sender, FormClosingEventArgs e)
      {
         if (!editor.IsModified)
            return;
         DialogResult r = MessageBox.Show(L._("'{0}' has been modified. Save the changes", editor.ItemName),
            L._("Save changes"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
         // Cancel, or a Yes whose save fails, keeps the form open; No closes it without saving.
         if (r == DialogResult.Cancel || (r == DialogResult.Yes && !Save()))
            e.Cancel = true;
      }

      private void LPItemEditForm_FormClosed(object sender, FormClosedEventArgs e)
      {
         // Detaching here stops the static printer event from calling UpdateCaps on a closed form.
         editor.CapsChange -= UpdateCaps;
         LabelPrinter.AvailabilityMaybeChange -= UpdateCaps;
      }
   }
}
