/*
 * Builds a read-only preview of a form definition: the form's rendered image goes in the top pane,
 * and tabs below show its counters, string variables and printer command text. All the work
 * happens once in the constructor. A grid is bound only when its array is non-null and non-empty;
 * otherwise the grid is hidden and its "no ..." label is centered. The command bytes are built for
 * `LabelPrinter.Inst.LPCaps` and decoded with the form's own text encoding.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

using BrameNia.Utils;
using BrameNia.Utils.GUI;

namespace BrameNia.Forming {
	////////////////////////////////////////////////////////////////////////////
	public class FormPreviewControl : UserControl {
		//////////////////////////////////////////////////////////////////////////
		public FormPreviewControl(FormDef form, FormContext context) {
			InitializeComponent();

			// Runs after InitializeComponent, so the texts the designer sets exist by the time
			// they are localized.
			L.LocalizeControlTexts(this);

			imgBox.ShowBorder = true;
			imgBox.Image = form.GetImage(context);

			FVCnt[] allCntVars = form.GetAllCntVars();
			if (allCntVars != null && allCntVars.Length > 0) {
				dgvCntVars.DataSource = allCntVars;
				// Called after DataSource is set, so it sizes and styles the columns generated
				// from the bound array.
				CenterCells(dgvCntVars);
				dgvCntVars.Dock = DockStyle.Fill;
				labNoCounters.Visible = false;
			} else {
				dgvCntVars.Visible = false;
				labNoCounters.CenterLabel();
			}

			FVStr[] allStrVars = form.GetAllStrVars();
			if (allStrVars != null && allStrVars.Length > 0) {
				dgvStrVars.DataSource = allStrVars;
				CenterCells(dgvStrVars);
				dgvStrVars.Dock = DockStyle.Fill;
				labNoVariables.Visible = false;
			} else {
				dgvStrVars.Visible = false;
				labNoVariables.CenterLabel();
			}

			byte[] commandsBuf;

			try {
				commandsBuf = FormParser.GetBytes(form, LabelPrinter.Inst.LPCaps);
			} catch (Exception e) {
				// On failure the constructor stops here, so the commands box stays empty while the
				// image and grids are already filled.
				MessageBox.Show(e.Message, L._("Form commands error"));
				return;
			}

			rtbCommands.Text = form.TextEncoding.GetString(commandsBuf);
		}
		//////////////////////////////////////////////////////////////////////////
		private static DataGridViewCellStyle cellstyle = null;

		/// <summary>
		/// Sets each column to its preferred width over all of its cells, then applies the centered
		/// style.
		/// </summary>
		private static void CenterCells(DataGridView dgv) {
			// Created once on first use; the one style object is then shared by every grid of
			// every instance.
			if (cellstyle == null) {
				cellstyle = new DataGridViewCellStyle();
				cellstyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
			}

			foreach (DataGridViewColumn column in dgv.Columns) {
				var colWidth1 = column.GetPreferredWidth(DataGridViewAutoSizeColumnMode.AllCells, false);

				column.Width = colWidth1;
				column.DefaultCellStyle = cellstyle;
			}
		}
		//////////////////////////////////////////////////////////////////////////
		private System.ComponentModel.IContainer components;
		private SplitContainer splitContainer1;
		private MyImageBox imgBox;
		private TabControl tcInfo;
		private TabPage tpVariables;
		private Label labNoVariables;
		private DataGridView dgvStrVars;
		private TabPage tpCounters;
		private Label labNoCounters;
		private DataGridView dgvCntVars;
		private TabPage tpCommands;
		private RichTextBox rtbCommands;
		private ImageList ilTabIcons;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormPreviewControl));
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.tcInfo = new System.Windows.Forms.TabControl();
			this.tpVariables = new System.Windows.Forms.TabPage();
			this.labNoVariables = new System.Windows.Forms.Label();
			this.dgvStrVars = new System.Windows.Forms.DataGridView();
			this.tpCounters = new System.Windows.Forms.TabPage();
			this.labNoCounters = new System.Windows.Forms.Label();
			this.dgvCntVars = new System.Windows.Forms.DataGridView();
			this.tpCommands = new System.Windows.Forms.TabPage();
			this.rtbCommands = new System.Windows.Forms.RichTextBox();
			this.ilTabIcons = new System.Windows.Forms.ImageList(this.components);
			this.imgBox = new BrameNia.Utils.GUI.MyImageBox();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.tcInfo.SuspendLayout();
			this.tpVariables.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgvStrVars)).BeginInit();
			this.tpCounters.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgvCntVars)).BeginInit();
			this.tpCommands.SuspendLayout();
			this.SuspendLayout();
			// 
			// splitContainer1
			// 
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.Location = new System.Drawing.Point(0, 0);
			this.splitContainer1.Name = "splitContainer1";
			this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.imgBox);
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.tcInfo);
			this.splitContainer1.Size = new System.Drawing.Size(717, 619);
			this.splitContainer1.SplitterDistance = 368;
			this.splitContainer1.TabIndex = 6;
			// 
			// tcInfo
			// 
			this.tcInfo.Controls.Add(this.tpVariables);
			this.tcInfo.Controls.Add(this.tpCounters);
			this.tcInfo.Controls.Add(this.tpCommands);
			this.tcInfo.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tcInfo.ImageList = this.ilTabIcons;
			this.tcInfo.Location = new System.Drawing.Point(0, 0);
			this.tcInfo.Name = "tcInfo";
			this.tcInfo.SelectedIndex = 0;
			this.tcInfo.Size = new System.Drawing.Size(717, 247);
			this.tcInfo.TabIndex = 4;
			// 
			// tpVariables
			// 
			this.tpVariables.Controls.Add(this.labNoVariables);
			this.tpVariables.Controls.Add(this.dgvStrVars);
			this.tpVariables.ImageIndex = 0;
			this.tpVariables.Location = new System.Drawing.Point(4, 23);
			this.tpVariables.Name = "tpVariables";
			this.tpVariables.Padding = new System.Windows.Forms.Padding(3);
			this.tpVariables.Size = new System.Drawing.Size(709, 220);
			this.tpVariables.TabIndex = 0;
			this.tpVariables.Text = "Variables";
			this.tpVariables.UseVisualStyleBackColor = true;
			// 
			// labNoVariables
			// 
			this.labNoVariables.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.labNoVariables.AutoSize = true;
			this.labNoVariables.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.labNoVariables.Location = new System.Drawing.Point(205, 90);
			this.labNoVariables.Name = "labNoVariables";
			this.labNoVariables.Size = new System.Drawing.Size(274, 24);
			this.labNoVariables.TabIndex = 1;
			this.labNoVariables.Text = "The form has no Variables";
			this.labNoVariables.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// dgvStrVars
			// 
			this.dgvStrVars.AllowUserToAddRows = false;
			this.dgvStrVars.AllowUserToDeleteRows = false;
			this.dgvStrVars.BackgroundColor = System.Drawing.SystemColors.ButtonFace;
			this.dgvStrVars.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.dgvStrVars.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgvStrVars.Location = new System.Drawing.Point(206, 6);
			this.dgvStrVars.Name = "dgvStrVars";
			this.dgvStrVars.ReadOnly = true;
			this.dgvStrVars.Size = new System.Drawing.Size(282, 56);
			this.dgvStrVars.TabIndex = 0;
			// 
			// tpCounters
			// 
			this.tpCounters.Controls.Add(this.labNoCounters);
			this.tpCounters.Controls.Add(this.dgvCntVars);
			this.tpCounters.ImageIndex = 1;
			this.tpCounters.Location = new System.Drawing.Point(4, 23);
			this.tpCounters.Name = "tpCounters";
			this.tpCounters.Padding = new System.Windows.Forms.Padding(3);
			this.tpCounters.Size = new System.Drawing.Size(709, 220);
			this.tpCounters.TabIndex = 1;
			this.tpCounters.Text = "Counters";
			this.tpCounters.UseVisualStyleBackColor = true;
			// 
			// labNoCounters
			// 
			this.labNoCounters.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.labNoCounters.AutoSize = true;
			this.labNoCounters.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.labNoCounters.Location = new System.Drawing.Point(130, 90);
			this.labNoCounters.Name = "labNoCounters";
			this.labNoCounters.Size = new System.Drawing.Size(275, 24);
			this.labNoCounters.TabIndex = 1;
			this.labNoCounters.Text = "The form has no Counters";
			this.labNoCounters.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// dgvCntVars
			// 
			this.dgvCntVars.AllowUserToAddRows = false;
			this.dgvCntVars.AllowUserToDeleteRows = false;
			this.dgvCntVars.BackgroundColor = System.Drawing.SystemColors.ButtonFace;
			this.dgvCntVars.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.dgvCntVars.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgvCntVars.Location = new System.Drawing.Point(203, 132);
			this.dgvCntVars.Name = "dgvCntVars";
			this.dgvCntVars.ReadOnly = true;
			this.dgvCntVars.Size = new System.Drawing.Size(273, 74);
			this.dgvCntVars.TabIndex = 0;
			// 
			// tpCommands
			// 
			this.tpCommands.Controls.Add(this.rtbCommands);
			this.tpCommands.ImageIndex = 2;
			this.tpCommands.Location = new System.Drawing.Point(4, 23);
			this.tpCommands.Name = "tpCommands";
			this.tpCommands.Padding = new System.Windows.Forms.Padding(3);
			this.tpCommands.Size = new System.Drawing.Size(709, 220);
			this.tpCommands.TabIndex = 2;
			this.tpCommands.Text = "Commands";
			this.tpCommands.UseVisualStyleBackColor = true;
			// 
			// rtbCommands
			// 
			this.rtbCommands.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rtbCommands.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rtbCommands.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.rtbCommands.Location = new System.Drawing.Point(3, 3);
			this.rtbCommands.Name = "rtbCommands";
			this.rtbCommands.Size = new System.Drawing.Size(703, 214);
			this.rtbCommands.TabIndex = 0;
			this.rtbCommands.Text = "";
			// 
			// ilTabIcons
			// 
			this.ilTabIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilTabIcons.ImageStream")));
			this.ilTabIcons.TransparentColor = System.Drawing.Color.Transparent;
			this.ilTabIcons.Images.SetKeyName(0, "var16.png");
			this.ilTabIcons.Images.SetKeyName(1, "cnt16.png");
			this.ilTabIcons.Images.SetKeyName(2, "cmds16.png");
			// 
			// imgBox
			// 
			this.imgBox.BackColor = System.Drawing.Color.Transparent;
			this.imgBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.imgBox.Image = null;
			this.imgBox.Location = new System.Drawing.Point(0, 0);
			this.imgBox.Name = "imgBox";
			this.imgBox.Size = new System.Drawing.Size(717, 368);
			this.imgBox.TabIndex = 5;
			// 
			// FormPreviewControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.splitContainer1);
			this.Name = "FormPreviewControl";
			this.Size = new System.Drawing.Size(717, 619);
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.ResumeLayout(false);
			this.tcInfo.ResumeLayout(false);
			this.tpVariables.ResumeLayout(false);
			this.tpVariables.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgvStrVars)).EndInit();
			this.tpCounters.ResumeLayout(false);
			this.tpCounters.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgvCntVars)).EndInit();
			this.tpCommands.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
	////////////////////////////////////////////////////////////////////////////
}
