namespace BrameNia.GUI
{
    partial class FormPrintForm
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
            this.components = new System.ComponentModel.Container();
            this.panHolder = new System.Windows.Forms.Panel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.loadDataFileToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.butPrint = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.cbPMode = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.cbTarget = new System.Windows.Forms.ToolStripComboBox();
            this.formImgPanel = new System.Windows.Forms.Panel();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvTableData = new System.Windows.Forms.DataGridView();
            this.cmDataTable = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.loadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.useCountColumnToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvVars = new System.Windows.Forms.DataGridView();
            this.panVarsHolder = new System.Windows.Forms.Panel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.panPreviewHolder = new System.Windows.Forms.Panel();
            this.holderPanel = new System.Windows.Forms.Panel();
            this.panFormHolder = new System.Windows.Forms.Panel();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTableData)).BeginInit();
            this.cmDataTable.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvVars)).BeginInit();
            this.panVarsHolder.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panPreviewHolder.SuspendLayout();
            this.holderPanel.SuspendLayout();
            this.panFormHolder.SuspendLayout();
            this.SuspendLayout();
            // 
            // panHolder
            // 
            this.panHolder.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panHolder.Location = new System.Drawing.Point(0, 28);
            this.panHolder.Name = "panHolder";
            this.panHolder.Size = new System.Drawing.Size(709, 557);
            this.panHolder.TabIndex = 1;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.loadDataFileToolStripButton,
            this.toolStripSeparator1,
            this.toolStripLabel1,
            this.cbPMode,
            this.toolStripSeparator3,
            this.toolStripLabel2,
            this.cbTarget,
            this.butPrint});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(709, 25);
            this.toolStrip1.TabIndex = 2;
            this.toolStrip1.Text = "Print form tool strip";
            // 
            // loadDataFileToolStripButton
            // 
            this.loadDataFileToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.loadDataFileToolStripButton.Image = global::BrameNia.Properties.Resources.loaddatafile16;
            this.loadDataFileToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.loadDataFileToolStripButton.Name = "loadDataFileToolStripButton";
            this.loadDataFileToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.loadDataFileToolStripButton.Text = "Load Data File";
            this.loadDataFileToolStripButton.Click += new System.EventHandler(this.loadData_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // butPrint
            // 
            this.butPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.butPrint.Image = global::BrameNia.Properties.Resources.print16;
            this.butPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.butPrint.Name = "butPrint";
            this.butPrint.Size = new System.Drawing.Size(23, 22);
            this.butPrint.Text = "Print";
            this.butPrint.Click += new System.EventHandler(this.butPrint_Click);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(58, 22);
            this.toolStripLabel1.Text = "Print mode";
            // 
            // cbPMode
            // 
            this.cbPMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPMode.Name = "cbPMode";
            this.cbPMode.Size = new System.Drawing.Size(100, 25);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(39, 22);
            this.toolStripLabel2.Text = "Target";
            // 
            // cbTarget
            // 
            this.cbTarget.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTarget.Name = "cbTarget";
            this.cbTarget.Size = new System.Drawing.Size(100, 25);
            // 
            // formImgPanel
            // 
            this.formImgPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.formImgPanel.Location = new System.Drawing.Point(12, 6);
            this.formImgPanel.Name = "formImgPanel";
            this.formImgPanel.Size = new System.Drawing.Size(259, 190);
            this.formImgPanel.TabIndex = 0;
            this.formImgPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.formImgPanel_Paint);
            // 
            // Column2
            // 
            this.Column2.HeaderText = "Value";
            this.Column2.Name = "Column2";
            // 
            // dgvTableData
            // 
            this.dgvTableData.AllowUserToResizeRows = false;
            this.dgvTableData.BackgroundColor = System.Drawing.SystemColors.ActiveBorder;
            this.dgvTableData.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvTableData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvTableData.ContextMenuStrip = this.cmDataTable;
            this.dgvTableData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvTableData.Location = new System.Drawing.Point(0, 0);
            this.dgvTableData.Name = "dgvTableData";
            this.dgvTableData.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvTableData.Size = new System.Drawing.Size(709, 202);
            this.dgvTableData.TabIndex = 0;
            this.dgvTableData.RowHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvTableData_RowHeaderMouseClick);
            // 
            // cmDataTable
            // 
            this.cmDataTable.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.loadToolStripMenuItem,
            this.useCountColumnToolStripMenuItem});
            this.cmDataTable.Name = "cmDataTable";
            this.cmDataTable.Size = new System.Drawing.Size(179, 48);
            this.cmDataTable.Opening += new System.ComponentModel.CancelEventHandler(this.cmDataTable_Opening);
            // 
            // loadToolStripMenuItem
            // 
            this.loadToolStripMenuItem.Image = global::BrameNia.Properties.Resources.loaddatafile16;
            this.loadToolStripMenuItem.Name = "loadToolStripMenuItem";
            this.loadToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.loadToolStripMenuItem.Text = "Load Data File";
            this.loadToolStripMenuItem.Click += new System.EventHandler(this.loadData_Click);
            // 
            // useCountColumnToolStripMenuItem
            // 
            this.useCountColumnToolStripMenuItem.Checked = true;
            this.useCountColumnToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.useCountColumnToolStripMenuItem.Name = "useCountColumnToolStripMenuItem";
            this.useCountColumnToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.useCountColumnToolStripMenuItem.Text = "Use Count Columns";
            this.useCountColumnToolStripMenuItem.Click += new System.EventHandler(this.useCountColumnToolStripMenuItem_Click);
            // 
            // Column1
            // 
            this.Column1.HeaderText = "Prompt";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            // 
            // dgvVars
            // 
            this.dgvVars.AllowUserToAddRows = false;
            this.dgvVars.AllowUserToDeleteRows = false;
            this.dgvVars.AllowUserToResizeRows = false;
            this.dgvVars.BackgroundColor = System.Drawing.Color.Silver;
            this.dgvVars.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvVars.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvVars.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2});
            this.dgvVars.Location = new System.Drawing.Point(6, 37);
            this.dgvVars.Name = "dgvVars";
            this.dgvVars.Size = new System.Drawing.Size(192, 149);
            this.dgvVars.TabIndex = 0;
            this.dgvVars.VirtualMode = true;
            // 
            // panVarsHolder
            // 
            this.panVarsHolder.BackColor = System.Drawing.Color.Silver;
            this.panVarsHolder.Controls.Add(this.dgvVars);
            this.panVarsHolder.Dock = System.Windows.Forms.DockStyle.Right;
            this.panVarsHolder.Location = new System.Drawing.Point(500, 0);
            this.panVarsHolder.Name = "panVarsHolder";
            this.panVarsHolder.Size = new System.Drawing.Size(209, 366);
            this.panVarsHolder.TabIndex = 2;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 25);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.panPreviewHolder);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.dgvTableData);
            this.splitContainer1.Size = new System.Drawing.Size(709, 572);
            this.splitContainer1.SplitterDistance = 366;
            this.splitContainer1.TabIndex = 4;
            // 
            // panPreviewHolder
            // 
            this.panPreviewHolder.Controls.Add(this.holderPanel);
            this.panPreviewHolder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panPreviewHolder.Location = new System.Drawing.Point(0, 0);
            this.panPreviewHolder.Name = "panPreviewHolder";
            this.panPreviewHolder.Size = new System.Drawing.Size(709, 366);
            this.panPreviewHolder.TabIndex = 0;
            // 
            // holderPanel
            // 
            this.holderPanel.AutoScroll = true;
            this.holderPanel.BackColor = System.Drawing.Color.Transparent;
            this.holderPanel.Controls.Add(this.panFormHolder);
            this.holderPanel.Controls.Add(this.panVarsHolder);
            this.holderPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.holderPanel.Location = new System.Drawing.Point(0, 0);
            this.holderPanel.Name = "holderPanel";
            this.holderPanel.Size = new System.Drawing.Size(709, 366);
            this.holderPanel.TabIndex = 1;
            // 
            // panFormHolder
            // 
            this.panFormHolder.BackColor = System.Drawing.Color.Silver;
            this.panFormHolder.Controls.Add(this.formImgPanel);
            this.panFormHolder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panFormHolder.Location = new System.Drawing.Point(0, 0);
            this.panFormHolder.Name = "panFormHolder";
            this.panFormHolder.Size = new System.Drawing.Size(500, 366);
            this.panFormHolder.TabIndex = 3;
            // 
            // FormPrintForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(709, 597);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.panHolder);
            this.Name = "LPFormPrintForm";
            this.Text = "Print Form";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTableData)).EndInit();
            this.cmDataTable.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvVars)).EndInit();
            this.panVarsHolder.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.panPreviewHolder.ResumeLayout(false);
            this.holderPanel.ResumeLayout(false);
            this.panFormHolder.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Panel panHolder;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton loadDataFileToolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton butPrint;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripComboBox cbPMode;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.ToolStripComboBox cbTarget;
        private System.Windows.Forms.Panel formImgPanel;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridView dgvTableData;
        private System.Windows.Forms.ContextMenuStrip cmDataTable;
        private System.Windows.Forms.ToolStripMenuItem loadToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem useCountColumnToolStripMenuItem;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridView dgvVars;
        private System.Windows.Forms.Panel panVarsHolder;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Panel panPreviewHolder;
        private System.Windows.Forms.Panel holderPanel;
        private System.Windows.Forms.Panel panFormHolder;
    }
}
