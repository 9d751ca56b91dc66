namespace BrameNia.GUI {
    partial class FormEditControl {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.gbPropsPanHolder = new System.Windows.Forms.GroupBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.labZoom = new System.Windows.Forms.Label();
            this.butZoomOut = new System.Windows.Forms.Button();
            this.butZoomIn = new System.Windows.Forms.Button();
            this.rbBarCode = new System.Windows.Forms.RadioButton();
            this.rbStraightLine = new System.Windows.Forms.RadioButton();
            this.rbFrameRect = new System.Windows.Forms.RadioButton();
            this.rbText = new System.Windows.Forms.RadioButton();
            this.butFormSettings = new System.Windows.Forms.Button();
            this.rbFilledRect = new System.Windows.Forms.RadioButton();
            this.rbLine = new System.Windows.Forms.RadioButton();
            this.addGraphicBut = new System.Windows.Forms.Button();
            this.rbSelectMode = new System.Windows.Forms.RadioButton();
            this.holderPanel = new System.Windows.Forms.Panel();
            this.dbpFormDraw = new BrameNia.Utils.GUI.DoubleBufferedPanel();
            this.lvItems = new System.Windows.Forms.ListView();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.cmItems = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gbItems = new System.Windows.Forms.GroupBox();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.lvVars = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.cmVars = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cmiVarEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiVarDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.gbVars = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.addStrVarBut = new System.Windows.Forms.Button();
            this.addNumVarBut = new System.Windows.Forms.Button();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.panEdHold = new System.Windows.Forms.Panel();
            this.groupBox1.SuspendLayout();
            this.holderPanel.SuspendLayout();
            this.cmItems.SuspendLayout();
            this.gbItems.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.cmVars.SuspendLayout();
            this.gbVars.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            this.panEdHold.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbPropsPanHolder
            // 
            this.gbPropsPanHolder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbPropsPanHolder.Location = new System.Drawing.Point(0, 0);
            this.gbPropsPanHolder.Name = "gbPropsPanHolder";
            this.gbPropsPanHolder.Size = new System.Drawing.Size(190, 250);
            this.gbPropsPanHolder.TabIndex = 9;
            this.gbPropsPanHolder.TabStop = false;
            this.gbPropsPanHolder.Text = "Properties";
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.labZoom);
            this.groupBox1.Controls.Add(this.butZoomOut);
            this.groupBox1.Controls.Add(this.butZoomIn);
            this.groupBox1.Controls.Add(this.rbBarCode);
            this.groupBox1.Controls.Add(this.rbStraightLine);
            this.groupBox1.Controls.Add(this.rbFrameRect);
            this.groupBox1.Controls.Add(this.rbText);
            this.groupBox1.Controls.Add(this.butFormSettings);
            this.groupBox1.Controls.Add(this.rbFilledRect);
            this.groupBox1.Controls.Add(this.rbLine);
            this.groupBox1.Controls.Add(this.addGraphicBut);
            this.groupBox1.Controls.Add(this.rbSelectMode);
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(719, 85);
            this.groupBox1.TabIndex = 13;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Tools";
            // 
            // labZoom
            // 
            this.labZoom.AutoSize = true;
            this.labZoom.Location = new System.Drawing.Point(581, 52);
            this.labZoom.Name = "labZoom";
            this.labZoom.Size = new System.Drawing.Size(39, 13);
            this.labZoom.TabIndex = 21;
            this.labZoom.Text = "ZOOM";
            // 
            // butZoomOut
            // 
            this.butZoomOut.Image = global::BrameNia.Properties.Resources.zoom_out;
            this.butZoomOut.Location = new System.Drawing.Point(602, 19);
            this.butZoomOut.Name = "butZoomOut";
            this.butZoomOut.Size = new System.Drawing.Size(30, 30);
            this.butZoomOut.TabIndex = 18;
            this.butZoomOut.UseVisualStyleBackColor = true;
            this.butZoomOut.Click += new System.EventHandler(this.butZoomOut_Click);
            // 
            // butZoomIn
            // 
            this.butZoomIn.Image = global::BrameNia.Properties.Resources.zoom_in;
            this.butZoomIn.Location = new System.Drawing.Point(566, 19);
            this.butZoomIn.Name = "butZoomIn";
            this.butZoomIn.Size = new System.Drawing.Size(30, 30);
            this.butZoomIn.TabIndex = 19;
            this.butZoomIn.UseVisualStyleBackColor = true;
            this.butZoomIn.Click += new System.EventHandler(this.butZoomIn_Click);
            // 
            // rbBarCode
            // 
            this.rbBarCode.Appearance = System.Windows.Forms.Appearance.Button;
            this.rbBarCode.Image = global::BrameNia.Properties.Resources.barcode48;
            this.rbBarCode.Location = new System.Drawing.Point(426, 19);
            this.rbBarCode.Name = "rbBarCode";
            this.rbBarCode.Size = new System.Drawing.Size(64, 54);
            this.rbBarCode.TabIndex = 14;
            this.rbBarCode.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rbBarCode.UseVisualStyleBackColor = true;
            // 
            // rbStraightLine
            // 
            this.rbStraightLine.Appearance = System.Windows.Forms.Appearance.Button;
            this.rbStraightLine.Image = global::BrameNia.Properties.Resources.hline48;
            this.rbStraightLine.Location = new System.Drawing.Point(146, 19);
            this.rbStraightLine.Name = "rbStraightLine";
            this.rbStraightLine.Size = new System.Drawing.Size(64, 54);
            this.rbStraightLine.TabIndex = 20;
            this.rbStraightLine.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rbStraightLine.UseVisualStyleBackColor = true;
            // 
            // rbFrameRect
            // 
            this.rbFrameRect.Appearance = System.Windows.Forms.Appearance.Button;
            this.rbFrameRect.Image = global::BrameNia.Properties.Resources.frame48;
            this.rbFrameRect.Location = new System.Drawing.Point(216, 19);
            this.rbFrameRect.Name = "rbFrameRect";
            this.rbFrameRect.Size = new System.Drawing.Size(64, 54);
            this.rbFrameRect.TabIndex = 11;
            this.rbFrameRect.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rbFrameRect.UseVisualStyleBackColor = true;
            // 
            // rbText
            // 
            this.rbText.Appearance = System.Windows.Forms.Appearance.Button;
            this.rbText.Image = global::BrameNia.Properties.Resources.text48;
            this.rbText.Location = new System.Drawing.Point(356, 19);
            this.rbText.Name = "rbText";
            this.rbText.Size = new System.Drawing.Size(64, 54);
            this.rbText.TabIndex = 12;
            this.rbText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rbText.UseVisualStyleBackColor = true;
            // 
            // butFormSettings
            // 
            this.butFormSettings.Image = global::BrameNia.Properties.Resources.settings48;
            this.butFormSettings.Location = new System.Drawing.Point(638, 19);
            this.butFormSettings.Name = "butFormSettings";
            this.butFormSettings.Size = new System.Drawing.Size(64, 54);
            this.butFormSettings.TabIndex = 19;
            this.butFormSettings.UseVisualStyleBackColor = true;
            this.butFormSettings.Click += new System.EventHandler(this.butFormSettings_Click);
            // 
            // rbFilledRect
            // 
            this.rbFilledRect.Appearance = System.Windows.Forms.Appearance.Button;
            this.rbFilledRect.Image = global::BrameNia.Properties.Resources.rect48;
            this.rbFilledRect.Location = new System.Drawing.Point(286, 19);
            this.rbFilledRect.Name = "rbFilledRect";
            this.rbFilledRect.Size = new System.Drawing.Size(64, 54);
            this.rbFilledRect.TabIndex = 15;
            this.rbFilledRect.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rbFilledRect.UseVisualStyleBackColor = true;
            // 
            // rbLine
            // 
            this.rbLine.Appearance = System.Windows.Forms.Appearance.Button;
            this.rbLine.Image = global::BrameNia.Properties.Resources.line24;
            this.rbLine.Location = new System.Drawing.Point(76, 19);
            this.rbLine.Name = "rbLine";
            this.rbLine.Size = new System.Drawing.Size(64, 54);
            this.rbLine.TabIndex = 10;
            this.rbLine.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rbLine.UseVisualStyleBackColor = true;
            // 
            // addGraphicBut
            // 
            this.addGraphicBut.Image = global::BrameNia.Properties.Resources.graphic48;
            this.addGraphicBut.Location = new System.Drawing.Point(496, 19);
            this.addGraphicBut.Name = "addGraphicBut";
            this.addGraphicBut.Size = new System.Drawing.Size(64, 54);
            this.addGraphicBut.TabIndex = 0;
            this.addGraphicBut.UseVisualStyleBackColor = true;
            this.addGraphicBut.Click += new System.EventHandler(this.addGraphicBut_Click);
            // 
            // rbSelectMode
            // 
            this.rbSelectMode.Appearance = System.Windows.Forms.Appearance.Button;
            this.rbSelectMode.Checked = true;
            this.rbSelectMode.Image = global::BrameNia.Properties.Resources.select32;
            this.rbSelectMode.Location = new System.Drawing.Point(6, 19);
            this.rbSelectMode.Name = "rbSelectMode";
            this.rbSelectMode.Size = new System.Drawing.Size(64, 54);
            this.rbSelectMode.TabIndex = 13;
            this.rbSelectMode.TabStop = true;
            this.rbSelectMode.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rbSelectMode.UseVisualStyleBackColor = true;
            // 
            // holderPanel
            // 
            this.holderPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.holderPanel.AutoScroll = true;
            this.holderPanel.BackColor = System.Drawing.Color.Silver;
            this.holderPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.holderPanel.Controls.Add(this.dbpFormDraw);
            this.holderPanel.Cursor = System.Windows.Forms.Cursors.Cross;
            this.holderPanel.Location = new System.Drawing.Point(3, 94);
            this.holderPanel.Name = "holderPanel";
            this.holderPanel.Size = new System.Drawing.Size(719, 548);
            this.holderPanel.TabIndex = 18;
            // 
            // dbpFormDraw
            // 
            this.dbpFormDraw.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dbpFormDraw.Location = new System.Drawing.Point(235, 110);
            this.dbpFormDraw.Name = "dbpFormDraw";
            this.dbpFormDraw.Size = new System.Drawing.Size(201, 164);
            this.dbpFormDraw.TabIndex = 1;
            this.dbpFormDraw.Paint += new System.Windows.Forms.PaintEventHandler(this.dbpFormDraw_Paint);
            this.dbpFormDraw.MouseMove += new System.Windows.Forms.MouseEventHandler(this.dbpFormDraw_MouseMove);
            this.dbpFormDraw.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dbpFormDraw_MouseDown);
            this.dbpFormDraw.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dbpFormDraw_MouseUp);
            // 
            // lvItems
            // 
            this.lvItems.AutoArrange = false;
            this.lvItems.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader3,
            this.columnHeader4});
            this.lvItems.ContextMenuStrip = this.cmItems;
            this.lvItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvItems.FullRowSelect = true;
            this.lvItems.Location = new System.Drawing.Point(0, 0);
            this.lvItems.MultiSelect = false;
            this.lvItems.Name = "lvItems";
            this.lvItems.Size = new System.Drawing.Size(190, 158);
            this.lvItems.TabIndex = 23;
            this.lvItems.UseCompatibleStateImageBehavior = false;
            this.lvItems.View = System.Windows.Forms.View.Details;
            this.lvItems.SelectedIndexChanged += new System.EventHandler(this.lvItems_SelectedIndexChanged);
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Type";
            this.columnHeader3.Width = 73;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Property";
            this.columnHeader4.Width = 100;
            // 
            // cmItems
            // 
            this.cmItems.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cutToolStripMenuItem,
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem,
            this.deleteToolStripMenuItem});
            this.cmItems.Name = "cmItems";
            this.cmItems.Size = new System.Drawing.Size(117, 92);
            this.cmItems.Opening += new System.ComponentModel.CancelEventHandler(this.cmItems_Opening);
            // 
            // cutToolStripMenuItem
            // 
            this.cutToolStripMenuItem.Name = "cutToolStripMenuItem";
            this.cutToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
            this.cutToolStripMenuItem.Text = "Cut";
            this.cutToolStripMenuItem.Click += new System.EventHandler(this.cutToolStripMenuItem_Click);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
            this.copyToolStripMenuItem.Text = "Copy";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
            this.pasteToolStripMenuItem.Text = "Paste";
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Image = global::BrameNia.Properties.Resources.delete16;
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
            this.deleteToolStripMenuItem.Text = "Delete";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // gbItems
            // 
            this.gbItems.Controls.Add(this.splitContainer1);
            this.gbItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbItems.Location = new System.Drawing.Point(0, 0);
            this.gbItems.Name = "gbItems";
            this.gbItems.Size = new System.Drawing.Size(196, 431);
            this.gbItems.TabIndex = 24;
            this.gbItems.TabStop = false;
            this.gbItems.Text = "Items";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(3, 16);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.lvItems);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.gbPropsPanHolder);
            this.splitContainer1.Size = new System.Drawing.Size(190, 412);
            this.splitContainer1.SplitterDistance = 158;
            this.splitContainer1.TabIndex = 0;
            // 
            // lvVars
            // 
            this.lvVars.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader5});
            this.lvVars.ContextMenuStrip = this.cmVars;
            this.lvVars.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvVars.FullRowSelect = true;
            this.lvVars.Location = new System.Drawing.Point(0, 0);
            this.lvVars.Name = "lvVars";
            this.lvVars.Size = new System.Drawing.Size(190, 144);
            this.lvVars.TabIndex = 25;
            this.lvVars.UseCompatibleStateImageBehavior = false;
            this.lvVars.View = System.Windows.Forms.View.Details;
            this.lvVars.DoubleClick += new System.EventHandler(this.lvVars_DoubleClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Name";
            this.columnHeader1.Width = 46;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Prompt";
            this.columnHeader2.Width = 61;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Value";
            this.columnHeader5.Width = 71;
            // 
            // cmVars
            // 
            this.cmVars.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmiVarEdit,
            this.cmiVarDelete});
            this.cmVars.Name = "cmVars";
            this.cmVars.Size = new System.Drawing.Size(117, 48);
            // 
            // cmiVarEdit
            // 
            this.cmiVarEdit.Name = "cmiVarEdit";
            this.cmiVarEdit.Size = new System.Drawing.Size(116, 22);
            this.cmiVarEdit.Text = "Edit";
            this.cmiVarEdit.Click += new System.EventHandler(this.cmiVarEdit_Click);
            // 
            // cmiVarDelete
            // 
            this.cmiVarDelete.Image = global::BrameNia.Properties.Resources.delete16;
            this.cmiVarDelete.Name = "cmiVarDelete";
            this.cmiVarDelete.Size = new System.Drawing.Size(116, 22);
            this.cmiVarDelete.Text = "Delete";
            this.cmiVarDelete.Click += new System.EventHandler(this.cmiVarDelete_Click);
            // 
            // gbVars
            // 
            this.gbVars.Controls.Add(this.panel1);
            this.gbVars.Controls.Add(this.groupBox2);
            this.gbVars.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbVars.Location = new System.Drawing.Point(0, 0);
            this.gbVars.Name = "gbVars";
            this.gbVars.Size = new System.Drawing.Size(196, 210);
            this.gbVars.TabIndex = 27;
            this.gbVars.TabStop = false;
            this.gbVars.Text = "Variables";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lvVars);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 16);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(190, 144);
            this.panel1.TabIndex = 27;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.addStrVarBut);
            this.groupBox2.Controls.Add(this.addNumVarBut);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupBox2.Location = new System.Drawing.Point(3, 160);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(190, 47);
            this.groupBox2.TabIndex = 26;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "New";
            // 
            // addStrVarBut
            // 
            this.addStrVarBut.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.addStrVarBut.Location = new System.Drawing.Point(98, 19);
            this.addStrVarBut.Name = "addStrVarBut";
            this.addStrVarBut.Size = new System.Drawing.Size(82, 23);
            this.addStrVarBut.TabIndex = 1;
            this.addStrVarBut.Text = "String";
            this.addStrVarBut.UseVisualStyleBackColor = true;
            this.addStrVarBut.Click += new System.EventHandler(this.addStrVarBut_Click);
            // 
            // addNumVarBut
            // 
            this.addNumVarBut.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.addNumVarBut.Location = new System.Drawing.Point(6, 19);
            this.addNumVarBut.Name = "addNumVarBut";
            this.addNumVarBut.Size = new System.Drawing.Size(78, 23);
            this.addNumVarBut.TabIndex = 0;
            this.addNumVarBut.Text = "Counter";
            this.addNumVarBut.UseVisualStyleBackColor = true;
            this.addNumVarBut.Click += new System.EventHandler(this.addNumVarBut_Click);
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.splitContainer3);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.panEdHold);
            this.splitContainer2.Size = new System.Drawing.Size(925, 645);
            this.splitContainer2.SplitterDistance = 196;
            this.splitContainer2.TabIndex = 19;
            // 
            // splitContainer3
            // 
            this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer3.Location = new System.Drawing.Point(0, 0);
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer3.Panel1
            // 
            this.splitContainer3.Panel1.Controls.Add(this.gbItems);
            // 
            // splitContainer3.Panel2
            // 
            this.splitContainer3.Panel2.Controls.Add(this.gbVars);
            this.splitContainer3.Size = new System.Drawing.Size(196, 645);
            this.splitContainer3.SplitterDistance = 431;
            this.splitContainer3.TabIndex = 0;
            // 
            // panEdHold
            // 
            this.panEdHold.Controls.Add(this.groupBox1);
            this.panEdHold.Controls.Add(this.holderPanel);
            this.panEdHold.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panEdHold.Location = new System.Drawing.Point(0, 0);
            this.panEdHold.MinimumSize = new System.Drawing.Size(720, 445);
            this.panEdHold.Name = "panEdHold";
            this.panEdHold.Size = new System.Drawing.Size(725, 645);
            this.panEdHold.TabIndex = 19;
            // 
            // FormEditControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer2);
            this.Name = "FormEditControl";
            this.Size = new System.Drawing.Size(925, 645);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.holderPanel.ResumeLayout(false);
            this.cmItems.ResumeLayout(false);
            this.gbItems.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.cmVars.ResumeLayout(false);
            this.gbVars.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel2.ResumeLayout(false);
            this.splitContainer3.ResumeLayout(false);
            this.panEdHold.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox gbPropsPanHolder;
        private System.Windows.Forms.RadioButton rbLine;
        private System.Windows.Forms.RadioButton rbFrameRect;
        private System.Windows.Forms.RadioButton rbText;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rbSelectMode;
        private System.Windows.Forms.RadioButton rbBarCode;
        private System.Windows.Forms.Panel holderPanel;
        private System.Windows.Forms.RadioButton rbFilledRect;
        private System.Windows.Forms.ListView lvItems;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.GroupBox gbItems;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.ListView lvVars;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.GroupBox gbVars;
        private System.Windows.Forms.Button addStrVarBut;
        private System.Windows.Forms.Button addNumVarBut;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.SplitContainer splitContainer3;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ContextMenuStrip cmVars;
        private System.Windows.Forms.ToolStripMenuItem cmiVarEdit;
        private System.Windows.Forms.ToolStripMenuItem cmiVarDelete;
        private System.Windows.Forms.Button addGraphicBut;
        private System.Windows.Forms.ContextMenuStrip cmItems;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.Button butFormSettings;
        private System.Windows.Forms.RadioButton rbStraightLine;
        private System.Windows.Forms.Button butZoomIn;
        private System.Windows.Forms.Button butZoomOut;
        private System.Windows.Forms.Label labZoom;
        private System.Windows.Forms.Panel panEdHold;
        private System.Windows.Forms.ToolStripMenuItem cutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
    }
}
