namespace BrameNia
{
    partial class PrinterOverviewControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BrameNia.PrinterOverviewControl));
			this.listView = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.cmList = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.previewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.saveToFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ilIcons = new System.Windows.Forms.ImageList(this.components);
			this.butClearCashe = new System.Windows.Forms.Button();
			this.butFFU = new System.Windows.Forms.Button();
			this.butActivateForm = new System.Windows.Forms.Button();
			this.butReset = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.labPrModel = new System.Windows.Forms.Label();
			this.butSelect = new System.Windows.Forms.Button();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.cmList.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// listView
			// 
			this.listView.BackColor = System.Drawing.Color.White;
			this.listView.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
			this.listView.ContextMenuStrip = this.cmList;
			this.listView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listView.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.listView.FullRowSelect = true;
			this.listView.HideSelection = false;
			this.listView.Location = new System.Drawing.Point(3, 16);
			this.listView.MultiSelect = false;
			this.listView.Name = "listView";
			this.listView.Size = new System.Drawing.Size(337, 513);
			this.listView.SmallImageList = this.ilIcons;
			this.listView.TabIndex = 2;
			this.listView.UseCompatibleStateImageBehavior = false;
			this.listView.View = System.Windows.Forms.View.Details;
			this.listView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listView_MouseDoubleClick);
			this.listView.SelectedIndexChanged += new System.EventHandler(this.listView_SelectedIndexChanged);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Not Showing Anyway";
			this.columnHeader1.Width = 298;
			// 
			// cmList
			// 
			this.cmList.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.previewToolStripMenuItem,
            this.saveToFileToolStripMenuItem,
            this.editToolStripMenuItem,
            this.deleteToolStripMenuItem});
			this.cmList.Name = "cmList";
			this.cmList.Size = new System.Drawing.Size(142, 92);
			this.cmList.Opening += new System.ComponentModel.CancelEventHandler(this.cmList_Opening);
			// 
			// previewToolStripMenuItem
			// 
			this.previewToolStripMenuItem.Image = global::BrameNia.Properties.Resources.preview16;
			this.previewToolStripMenuItem.Name = "previewToolStripMenuItem";
			this.previewToolStripMenuItem.Size = new System.Drawing.Size(141, 22);
			this.previewToolStripMenuItem.Text = "Preview";
			this.previewToolStripMenuItem.Click += new System.EventHandler(this.previewToolStripMenuItem_Click);
			// 
			// saveToFileToolStripMenuItem
			// 
			this.saveToFileToolStripMenuItem.Image = global::BrameNia.Properties.Resources.save2file;
			this.saveToFileToolStripMenuItem.Name = "saveToFileToolStripMenuItem";
			this.saveToFileToolStripMenuItem.Size = new System.Drawing.Size(141, 22);
			this.saveToFileToolStripMenuItem.Text = "Save to File";
			this.saveToFileToolStripMenuItem.Click += new System.EventHandler(this.saveToFileToolStripMenuItem_Click);
			// 
			// editToolStripMenuItem
			// 
			this.editToolStripMenuItem.Image = global::BrameNia.Properties.Resources.edit16;
			this.editToolStripMenuItem.Name = "editToolStripMenuItem";
			this.editToolStripMenuItem.Size = new System.Drawing.Size(141, 22);
			this.editToolStripMenuItem.Text = "Edit";
			this.editToolStripMenuItem.Click += new System.EventHandler(this.editToolStripMenuItem_Click);
			// 
			// deleteToolStripMenuItem
			// 
			this.deleteToolStripMenuItem.Image = global::BrameNia.Properties.Resources.delete16;
			this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
			this.deleteToolStripMenuItem.Size = new System.Drawing.Size(141, 22);
			this.deleteToolStripMenuItem.Text = "Delete";
			this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
			// 
			// ilIcons
			// 
			this.ilIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilIcons.ImageStream")));
			this.ilIcons.TransparentColor = System.Drawing.Color.Transparent;
			this.ilIcons.Images.SetKeyName(0, "form");
			this.ilIcons.Images.SetKeyName(1, "font");
			this.ilIcons.Images.SetKeyName(2, "graphic");
			this.ilIcons.Images.SetKeyName(3, "mem");
			// 
			// butClearCashe
			// 
			this.butClearCashe.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.butClearCashe.Image = global::BrameNia.Properties.Resources.clear16;
			this.butClearCashe.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.butClearCashe.Location = new System.Drawing.Point(371, 517);
			this.butClearCashe.Name = "butClearCashe";
			this.butClearCashe.Size = new System.Drawing.Size(325, 26);
			this.butClearCashe.TabIndex = 8;
			this.butClearCashe.Text = "Clear Cashe";
			this.butClearCashe.UseVisualStyleBackColor = true;
			this.butClearCashe.Click += new System.EventHandler(this.butClearCashe_Click);
			// 
			// butFFU
			// 
			this.butFFU.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.butFFU.Image = global::BrameNia.Properties.Resources.refresh16;
			this.butFFU.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.butFFU.Location = new System.Drawing.Point(371, 485);
			this.butFFU.Name = "butFFU";
			this.butFFU.Size = new System.Drawing.Size(325, 26);
			this.butFFU.TabIndex = 7;
			this.butFFU.Text = "Refresh";
			this.butFFU.UseVisualStyleBackColor = true;
			this.butFFU.Click += new System.EventHandler(this.butRefresh_Click);
			// 
			// butActivateForm
			// 
			this.butActivateForm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.butActivateForm.Image = global::BrameNia.Properties.Resources.print48;
			this.butActivateForm.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.butActivateForm.Location = new System.Drawing.Point(371, 421);
			this.butActivateForm.Name = "butActivateForm";
			this.butActivateForm.Size = new System.Drawing.Size(325, 58);
			this.butActivateForm.TabIndex = 9;
			this.butActivateForm.Text = "Activate Form";
			this.butActivateForm.UseVisualStyleBackColor = true;
			this.butActivateForm.Click += new System.EventHandler(this.butActivateForm_Click);
			// 
			// butReset
			// 
			this.butReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.butReset.Location = new System.Drawing.Point(371, 549);
			this.butReset.Name = "butReset";
			this.butReset.Size = new System.Drawing.Size(325, 26);
			this.butReset.TabIndex = 11;
			this.butReset.Text = "RESET";
			this.butReset.UseVisualStyleBackColor = true;
			this.butReset.Click += new System.EventHandler(this.butReset_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)));
			this.groupBox1.Controls.Add(this.listView);
			this.groupBox1.Location = new System.Drawing.Point(13, 43);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(343, 532);
			this.groupBox1.TabIndex = 13;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Memory Status";
			// 
			// labPrModel
			// 
			this.labPrModel.AutoSize = true;
			this.labPrModel.Font = new System.Drawing.Font("Arial", 20.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.labPrModel.Location = new System.Drawing.Point(23, 36);
			this.labPrModel.Name = "labPrModel";
			this.labPrModel.Size = new System.Drawing.Size(242, 32);
			this.labPrModel.TabIndex = 14;
			this.labPrModel.Text = "PRINTER MODEL";
			this.labPrModel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// butSelect
			// 
			this.butSelect.Location = new System.Drawing.Point(260, 85);
			this.butSelect.Name = "butSelect";
			this.butSelect.Size = new System.Drawing.Size(59, 23);
			this.butSelect.TabIndex = 15;
			this.butSelect.Text = "Select";
			this.butSelect.UseVisualStyleBackColor = true;
			this.butSelect.Click += new System.EventHandler(this.butSelect_Click);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.labPrModel);
			this.groupBox2.Controls.Add(this.butSelect);
			this.groupBox2.Location = new System.Drawing.Point(371, 43);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(325, 114);
			this.groupBox2.TabIndex = 16;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Printer Model";
			// 
			// PrinterOverviewControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.butFFU);
			this.Controls.Add(this.butActivateForm);
			this.Controls.Add(this.butReset);
			this.Controls.Add(this.butClearCashe);
			this.Name = "OverviewControl";
			this.Size = new System.Drawing.Size(713, 600);
			this.cmList.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListView listView;
        private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.Button butFFU;
		private System.Windows.Forms.Button butClearCashe;
        private System.Windows.Forms.ContextMenuStrip cmList;
        private System.Windows.Forms.ToolStripMenuItem previewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveToFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ImageList ilIcons;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
		private System.Windows.Forms.Button butActivateForm;
		private System.Windows.Forms.Button butReset;
		private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label labPrModel;
        private System.Windows.Forms.Button butSelect;
		private System.Windows.Forms.GroupBox groupBox2;
        
    }
}
