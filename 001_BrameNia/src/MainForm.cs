/*
 * The main window passes menu commands to Shell and follows printer availability. On each
 * AvailabilityMaybeChange event it replaces any PrinterOverviewControl with a new one while
 * LabelPrinter.Inst is set, and shows the no-printer label otherwise. A static instance lets
 * UpdateOverview resync the view from other code. The window size comes from LPSettings at start
 * and is stored back on closing. After closing, the form unsubscribes from the event and saves the
 * settings.
 */
using System;
using System.Windows.Forms;
using BrameNia.GUI;
using BrameNia.Utils;

namespace BrameNia
{
   /// <summary>
   /// The main window: menus to the Shell entry points and, while a printer is connected, its
   /// overview.
   /// </summary>
   public partial class MainForm : Form
   {
      /// <summary>
      /// The open main form, set in the constructor and cleared on close; while it is null,
      /// UpdateOverview does nothing.
      /// </summary>
      private static MainForm inst;

      /// <summary>
      /// Null while no printer is connected: the control reads LabelPrinter.Inst without a check.
      /// </summary>
      private PrinterOverviewControl overview;

      public MainForm()
      {
         InitializeComponent();
         L.LocalizeControlTexts(this);
         // A stored size with zero width or height keeps the designer size.
         if (LPSettings.Inst.MainFormSize.Width > 0 && LPSettings.Inst.MainFormSize.Height > 0)
            Size = LPSettings.Inst.MainFormSize;
         inst = this;
         LabelPrinter.AvailabilityMaybeChange += PrinterAvailabilityChanged;
         // Called once directly so the view matches the printer state at start.
         PrinterAvailabilityChanged();
      }

      /// <summary>
      /// Re-syncs the printer overview after an item was stored on the printer.
      /// </summary>
      public static void UpdateOverview()
      {
         if (inst != null && inst.overview != null && LabelPrinter.Inst != null)
            inst.overview.SyncView();
      }

      private void PrinterAvailabilityChanged()
      {
         // Disposes the old control before any new one is built, so at most one overview exists.
         if (overview != null)
         {
            Controls.Remove(overview);
            overview.Dispose();
            overview = null;
         }
         if (LabelPrinter.Inst != null)
         {
            overview = new PrinterOverviewControl();
            overview.Dock = DockStyle.Fill;
            Controls.Add(overview);
            // Putting it in front of the menu strip makes its Fill dock take the space left below
            // the menu.
            overview.BringToFront();
         }
         labNoPrinter.Visible = overview == null;
      }

      private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
      {
         // Only a normal-state size is stored, so maximized or minimized bounds do not replace it.
         if (WindowState == FormWindowState.Normal)
            LPSettings.Inst.MainFormSize = Size;
      }

      private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
      {
         // The event is static, so unsubscribing stops it from holding this closed form.
         LabelPrinter.AvailabilityMaybeChange -= PrinterAvailabilityChanged;
         if (inst == this)
            inst = null;
         try
         {
            // A failed save only warns; closing goes on.
            LPSettings.Inst.Save();
         }
         catch (Exception ex)
         {
            MessageBox.Show(ex.Message, L._("Settings save failed"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
         }
      }

      private void newFormMenuItem_Click(object sender, EventArgs e)
      {
         Shell.FormEditNew();
      }

      private void newFontMenuItem_Click(object sender, EventArgs e)
      {
         Shell.FontEditNew();
      }

      private void newScaleMenuItem_Click(object sender, EventArgs e)
      {
         Shell.ScaleEditNew();
      }

      private void openMenuItem_Click(object sender, EventArgs e)
      {
         OpenFileDialog of = new OpenFileDialog();
         of.Filter = Shell.AllSupFilesFilter;
         if (of.ShowDialog() == DialogResult.OK)
            Shell.ShowEditorForFile(of.FileName);
      }

      private void openFormMenuItem_Click(object sender, EventArgs e)
      {
         Shell.FormOpenDialog();
      }

      private void openFontMenuItem_Click(object sender, EventArgs e)
      {
         Shell.FontOpenDialog();
      }

      private void openGraphicMenuItem_Click(object sender, EventArgs e)
      {
         Shell.GraphicOpenDialog();
      }

      private void openScaleMenuItem_Click(object sender, EventArgs e)
      {
         Shell.ScaleOpenDialog();
      }

      private void exitMenuItem_Click(object sender, EventArgs e)
      {
         // Closes each window itself (Mono's Application.Exit raises no FormClosed); stops when
         // one stays open, e.g. a modified item the user keeps.
         Form[] forms = new Form[Application.OpenForms.Count];
         ((System.Collections.ICollection)Application.OpenForms).CopyTo(forms, 0);
         // Iterates a copy because closing forms changes Application.OpenForms.
         foreach (Form f in forms)
         {
            if (f == this)
               continue;
            f.Close();
            // A form still visible and undisposed after Close has cancelled its closing, so the
            // exit stops and this window stays open.
            if (!f.IsDisposed && f.Visible)
               return;
         }
         // The main form closes last, so its FormClosed save runs after all other windows have
         // closed.
         Close();
      }

      private void connectMenuItem_Click(object sender, EventArgs e)
      {
         Cursor = Cursors.WaitCursor;
         try
         {
            // A connect error is shown as a message; the wait cursor is reset in finally either
            // way.
            LabelPrinter.TryCreate();
         }
         catch (Exception ex)
         {
            MessageBox.Show(ex.Message, L._("Connect failed"), MessageBoxButtons.OK, MessageBoxIcon.Error);
         }
         finally
         {
            Cursor = Cursors.Default;
         }
      }

      private void settingsMenuItem_Click(object sender, EventArgs e)
      {
         // Runs modally, owned by this window; its result is not used.
         new SettingsDialog().ShowDialog(this);
      }

      private void aboutMenuItem_Click(object sender, EventArgs e)
      {
         Shell.ShowAboutDialog();
      }
   }
}
