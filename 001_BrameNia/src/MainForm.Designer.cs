namespace BrameNia
{
   partial class MainForm
   {
      private System.ComponentModel.IContainer components = null;

      protected override void Dispose(bool disposing)
      {
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      #region Windows Form Designer generated code

      private void InitializeComponent()
      {
         this.menuStrip = new System.Windows.Forms.MenuStrip();
         this.fileMenu = new System.Windows.Forms.ToolStripMenuItem();
         this.newFormMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.newFontMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.newScaleMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.fileSeparator1 = new System.Windows.Forms.ToolStripSeparator();
         this.openMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.openFormMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.openFontMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.openGraphicMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.openScaleMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.fileSeparator2 = new System.Windows.Forms.ToolStripSeparator();
         this.exitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.printerMenu = new System.Windows.Forms.ToolStripMenuItem();
         this.connectMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.settingsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.helpMenu = new System.Windows.Forms.ToolStripMenuItem();
         this.aboutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.labNoPrinter = new System.Windows.Forms.Label();
         this.menuStrip.SuspendLayout();
         this.SuspendLayout();
         // 
         // menuStrip
         // 
         this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileMenu, this.printerMenu, this.helpMenu});
         this.menuStrip.Name = "menuStrip";
         // 
         // fileMenu
         // 
         this.fileMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newFormMenuItem, this.newFontMenuItem, this.newScaleMenuItem, this.fileSeparator1,
            this.openMenuItem, this.openFormMenuItem, this.openFontMenuItem, this.openGraphicMenuItem,
            this.openScaleMenuItem, this.fileSeparator2, this.exitMenuItem});
         this.fileMenu.Text = "&File";
         this.newFormMenuItem.Image = global::BrameNia.Properties.Resources.form16;
         this.newFormMenuItem.Text = "New form...";
         this.newFormMenuItem.Click += new System.EventHandler(this.newFormMenuItem_Click);
         this.newFontMenuItem.Image = global::BrameNia.Properties.Resources.font16;
         this.newFontMenuItem.Text = "New font...";
         this.newFontMenuItem.Click += new System.EventHandler(this.newFontMenuItem_Click);
         this.newScaleMenuItem.Image = global::BrameNia.Properties.Resources.@new16;
         this.newScaleMenuItem.Text = "New scale form";
         this.newScaleMenuItem.Click += new System.EventHandler(this.newScaleMenuItem_Click);
         this.openMenuItem.Image = global::BrameNia.Properties.Resources.open16;
         this.openMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O;
         this.openMenuItem.Text = "&Open...";
         this.openMenuItem.Click += new System.EventHandler(this.openMenuItem_Click);
         this.openFormMenuItem.Text = "Open form...";
         this.openFormMenuItem.Click += new System.EventHandler(this.openFormMenuItem_Click);
         this.openFontMenuItem.Text = "Open font...";
         this.openFontMenuItem.Click += new System.EventHandler(this.openFontMenuItem_Click);
         this.openGraphicMenuItem.Image = global::BrameNia.Properties.Resources.graphic16;
         this.openGraphicMenuItem.Text = "Open graphic...";
         this.openGraphicMenuItem.Click += new System.EventHandler(this.openGraphicMenuItem_Click);
         this.openScaleMenuItem.Text = "Open scale form...";
         this.openScaleMenuItem.Click += new System.EventHandler(this.openScaleMenuItem_Click);
         this.exitMenuItem.Image = global::BrameNia.Properties.Resources.close;
         this.exitMenuItem.Text = "E&xit";
         this.exitMenuItem.Click += new System.EventHandler(this.exitMenuItem_Click);
         // 
         // printerMenu
         // 
         this.printerMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.connectMenuItem, this.settingsMenuItem});
         this.printerMenu.Text = "&Printer";
         this.connectMenuItem.Image = global::BrameNia.Properties.Resources.printerup16;
         this.connectMenuItem.Text = "&Connect";
         this.connectMenuItem.Click += new System.EventHandler(this.connectMenuItem_Click);
         this.settingsMenuItem.Image = global::BrameNia.Properties.Resources.settings16;
         this.settingsMenuItem.Text = "&Settings...";
         this.settingsMenuItem.Click += new System.EventHandler(this.settingsMenuItem_Click);
         // 
         // helpMenu
         // 
         this.helpMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutMenuItem});
         this.helpMenu.Text = "&Help";
         this.aboutMenuItem.Text = "&About...";
         this.aboutMenuItem.Click += new System.EventHandler(this.aboutMenuItem_Click);
         // 
         // labNoPrinter
         // 
         this.labNoPrinter.Dock = System.Windows.Forms.DockStyle.Fill;
         this.labNoPrinter.Name = "labNoPrinter";
         this.labNoPrinter.Text = "No printer connected. Use Printer - Connect.";
         this.labNoPrinter.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
         // 
         // MainForm
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.ClientSize = new System.Drawing.Size(713, 624);
         this.Controls.Add(this.labNoPrinter);
         this.Controls.Add(this.menuStrip);
         this.MainMenuStrip = this.menuStrip;
         this.Name = "MainForm";
         this.Text = "BrameNia";
         this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
         this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
         this.menuStrip.ResumeLayout(false);
         this.menuStrip.PerformLayout();
         this.ResumeLayout(false);
         this.PerformLayout();
      }

      #endregion

      private System.Windows.Forms.MenuStrip menuStrip;
      private System.Windows.Forms.ToolStripMenuItem fileMenu;
      private System.Windows.Forms.ToolStripMenuItem newFormMenuItem;
      private System.Windows.Forms.ToolStripMenuItem newFontMenuItem;
      private System.Windows.Forms.ToolStripMenuItem newScaleMenuItem;
      private System.Windows.Forms.ToolStripSeparator fileSeparator1;
      private System.Windows.Forms.ToolStripMenuItem openMenuItem;
      private System.Windows.Forms.ToolStripMenuItem openFormMenuItem;
      private System.Windows.Forms.ToolStripMenuItem openFontMenuItem;
      private System.Windows.Forms.ToolStripMenuItem openGraphicMenuItem;
      private System.Windows.Forms.ToolStripMenuItem openScaleMenuItem;
      private System.Windows.Forms.ToolStripSeparator fileSeparator2;
      private System.Windows.Forms.ToolStripMenuItem exitMenuItem;
      private System.Windows.Forms.ToolStripMenuItem printerMenu;
      private System.Windows.Forms.ToolStripMenuItem connectMenuItem;
      private System.Windows.Forms.ToolStripMenuItem settingsMenuItem;
      private System.Windows.Forms.ToolStripMenuItem helpMenu;
      private System.Windows.Forms.ToolStripMenuItem aboutMenuItem;
      private System.Windows.Forms.Label labNoPrinter;
   }
}
