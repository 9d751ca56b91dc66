/*
 * Edits the serial port, timeout, fonts cache folder and language values of LPSettings.Inst in a
 * three-column table and writes them back on OK. The constructor loads each control from the
 * settings. It clamps numbers into the controls' ranges and falls back to the first stop-bits or
 * language entry when the stored value is not listed. OK checks the port name and speed, copies
 * every value into the settings and saves them. The dialog closes with OK only after the save
 * succeeds.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;
using BrameNia.Utils;

namespace BrameNia.GUI
{
   /// <summary>
   /// Edits the LPSettings values and saves them. Port settings apply at the next connect, the
   /// language at the next start.
   /// </summary>
   public class SettingsDialog : Form
   {
      private TableLayoutPanel table;
      private ComboBox cbPort, cbSpeed, cbParity, cbStopBits, cbLang;
      private NumericUpDown nudBits, nudReadTimeout, nudWriteTimeout;
      private TextBox tbFontsFolder;
      private Button butBrowse, butOK, butCancel;
      private FlowLayoutPanel buttons;

      public SettingsDialog()
      {
         InitializeComponent();
         L.LocalizeControlTexts(this);

         LPSettings s = LPSettings.Inst;
         try
         {
            // A failure to list ports is ignored so the dialog still opens; the stored name still
            // shows in the editable combo text.
            cbPort.Items.AddRange(SerialPort.GetPortNames());
         }
         catch { }
         cbPort.Text = s.COM_Name;
         cbSpeed.Items.AddRange(new object[] { "1200", "2400", "4800", "9600", "19200", "38400", "57600", "115200" });
         // cbSpeed is editable, so a stored speed that is not in the list still shows as text.
         cbSpeed.Text = s.COM_Speed.ToString();
         cbParity.Items.AddRange(new object[] { Parity.None, Parity.Odd, Parity.Even, Parity.Mark, Parity.Space });
         cbParity.SelectedItem = s.COM_Parity;
         // NumericUpDown throws on a Value outside Minimum..Maximum, so the stored value is
         // clamped first; a stored 9 shows as 8.
         nudBits.Value = Math.Max(nudBits.Minimum, Math.Min(nudBits.Maximum, s.COM_Bits));
         cbStopBits.Items.AddRange(new object[] { StopBits.One, StopBits.OnePointFive, StopBits.Two });
         cbStopBits.SelectedItem = s.COM_StopBits;
         // StopBits.None is not listed, so a stored None falls back to the first item, One.
         if (cbStopBits.SelectedIndex < 0)
            cbStopBits.SelectedIndex = 0;
         // The timeouts allow 1..60000 ms; a stored 0 shows as 1.
         nudReadTimeout.Value = Math.Max(nudReadTimeout.Minimum, Math.Min(nudReadTimeout.Maximum, s.ReadTimeout));
         nudWriteTimeout.Value = Math.Max(nudWriteTimeout.Minimum, Math.Min(nudWriteTimeout.Maximum, s.WriteTimeout));
         tbFontsFolder.Text = s.FontsCacheFolder;
         cbLang.Items.AddRange(L.ListAvailableLanguages());
         cbLang.SelectedItem = s.Lang;
         if (cbLang.SelectedIndex < 0)
            cbLang.SelectedIndex = 0;
      }

      private void InitializeComponent()
      {
         this.table = new TableLayoutPanel();
         this.cbPort = new ComboBox();
         this.cbSpeed = new ComboBox();
         this.cbParity = new ComboBox();
         this.nudBits = new NumericUpDown();
         this.cbStopBits = new ComboBox();
         this.nudReadTimeout = new NumericUpDown();
         this.nudWriteTimeout = new NumericUpDown();
         this.tbFontsFolder = new TextBox();
         this.butBrowse = new Button();
         this.cbLang = new ComboBox();
         this.buttons = new FlowLayoutPanel();
         this.butOK = new Button();
         this.butCancel = new Button();
         this.table.SuspendLayout();
         this.SuspendLayout();
         // 
         // table
         // 
         this.table.AutoSize = true;
         this.table.ColumnCount = 3;
         this.table.Dock = DockStyle.Top;
         this.table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
         this.table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
         this.table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
         this.table.Padding = new Padding(6);
         this.cbParity.DropDownStyle = ComboBoxStyle.DropDownList;
         this.cbStopBits.DropDownStyle = ComboBoxStyle.DropDownList;
         this.cbLang.DropDownStyle = ComboBoxStyle.DropDownList;
         this.nudBits.Minimum = 5;
         this.nudBits.Maximum = 8;
         this.nudReadTimeout.Minimum = this.nudWriteTimeout.Minimum = 1;
         this.nudReadTimeout.Maximum = this.nudWriteTimeout.Maximum = 60000;
         this.butBrowse.Text = "...";
         this.butBrowse.Size = new System.Drawing.Size(30, 21);
         this.butBrowse.Click += new EventHandler(this.butBrowse_Click);
         AddRow("Port", this.cbPort, null);
         AddRow("Speed", this.cbSpeed, null);
         AddRow("Parity", this.cbParity, null);
         AddRow("Data bits", this.nudBits, null);
         AddRow("Stop bits", this.cbStopBits, null);
         AddRow("Read timeout (ms)", this.nudReadTimeout, null);
         AddRow("Write timeout (ms)", this.nudWriteTimeout, null);
         AddRow("Fonts cache folder", this.tbFontsFolder, this.butBrowse);
         AddRow("Language", this.cbLang, null);
         // 
         // buttons
         // 
         this.butOK.Text = "OK";
         this.butOK.Click += new EventHandler(this.butOK_Click);
         this.butCancel.Text = "Cancel";
         this.butCancel.DialogResult = DialogResult.Cancel;
         this.buttons.FlowDirection = FlowDirection.RightToLeft;
         this.buttons.Dock = DockStyle.Bottom;
         this.buttons.AutoSize = true;
         this.buttons.Controls.Add(this.butCancel);
         this.buttons.Controls.Add(this.butOK);
         // 
         // SettingsDialog
         // 
         this.AcceptButton = this.butOK;
         this.CancelButton = this.butCancel;
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = AutoScaleMode.Font;
         this.ClientSize = new System.Drawing.Size(380, 310);
         this.Controls.Add(this.table);
         this.Controls.Add(this.buttons);
         this.FormBorderStyle = FormBorderStyle.FixedDialog;
         this.MaximizeBox = this.MinimizeBox = false;
         this.ShowInTaskbar = false;
         this.StartPosition = FormStartPosition.CenterParent;
         this.Name = "SettingsDialog";
         this.Text = "Settings";
         this.table.ResumeLayout(false);
         this.table.PerformLayout();
         this.ResumeLayout(false);
         this.PerformLayout();
      }

      /// <summary>
      /// The table has three columns and controls are added without positions, so each call fills
      /// one row in order. The label goes in column 0 and the control in column 1. The extra
      /// control takes column 2; without one, the control spans columns 1 and 2.
      /// </summary>
      private void AddRow(string text, Control c, Control extra)
      {
         Label lab = new Label();
         lab.Text = text;
         lab.AutoSize = true;
         lab.Anchor = AnchorStyles.Left;
         c.Anchor = AnchorStyles.Left | AnchorStyles.Right;
         table.Controls.Add(lab);
         table.Controls.Add(c);
         if (extra != null)
            table.Controls.Add(extra);
         else
            table.SetColumnSpan(c, 2);
      }

      private void butBrowse_Click(object sender, EventArgs e)
      {
         FolderBrowserDialog fb = new FolderBrowserDialog();
         fb.SelectedPath = tbFontsFolder.Text;
         if (fb.ShowDialog(this) == DialogResult.OK)
            tbFontsFolder.Text = fb.SelectedPath;
      }

      private void butOK_Click(object sender, EventArgs e)
      {
         int speed;
         // The port name must be non-blank after trimming and the speed a positive integer; "abc"
         // or "0" is rejected and the settings stay unchanged.
         if (cbPort.Text.Trim().Length == 0 || !int.TryParse(cbSpeed.Text, out speed) || speed <= 0)
         {
            MessageBox.Show(L._("Give a port name and a positive speed"), L._("Invalid settings"),
               MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return;
         }

         LPSettings s = LPSettings.Inst;
         // Kept before the overwrite so a language change can be detected after saving.
         string oldLang = s.Lang;
         s.COM_Name = cbPort.Text.Trim();
         s.COM_Speed = speed;
         // Each of the five Parity values is listed, so the constructor always leaves an item
         // selected for this unboxing cast.
         s.COM_Parity = (Parity)cbParity.SelectedItem;
         // nudBits stays within 5..8, so the value fits a byte.
         s.COM_Bits = (byte)nudBits.Value;
         s.COM_StopBits = (StopBits)cbStopBits.SelectedItem;
         s.ReadTimeout = (int)nudReadTimeout.Value;
         s.WriteTimeout = (int)nudWriteTimeout.Value;
         s.FontsCacheFolder = tbFontsFolder.Text;
         s.Lang = (string)cbLang.SelectedItem;
         try
         {
            s.Save();
         }
         catch (Exception ex)
         {
            MessageBox.Show(ex.Message, L._("Settings save failed"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            // The settings object already holds the new values in memory, but the dialog stays
            // open.
            return;
         }
         if (s.Lang != oldLang)
            MessageBox.Show(L._("The language is used from the next start of the program"), L._("Settings"));
         // butOK has no DialogResult of its own, so the dialog closes only here, after validation
         // and the save have passed.
         DialogResult = DialogResult.OK;
      }
   }
}
