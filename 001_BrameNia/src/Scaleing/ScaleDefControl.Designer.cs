namespace BrameNia.Scaleing
{
  partial class ScaleDefControl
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

    #region Component Designer generated code

    private void InitializeComponent()
    {
      this.cbBaud = new System.Windows.Forms.ComboBox();
      this.label2 = new System.Windows.Forms.Label();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.butDel = new System.Windows.Forms.Button();
      this.butNewLine = new System.Windows.Forms.Button();
      this.lbCmds = new System.Windows.Forms.ListBox();
      this.gbLineEdit = new System.Windows.Forms.GroupBox();
      this.panInputs = new System.Windows.Forms.Panel();
      this.butAddData = new System.Windows.Forms.Button();
      this.gbData = new System.Windows.Forms.GroupBox();
      this.label8 = new System.Windows.Forms.Label();
      this.tbPtrn = new System.Windows.Forms.TextBox();
      this.nudDecIx = new System.Windows.Forms.NumericUpDown();
      this.label7 = new System.Windows.Forms.Label();
      this.cbPoz = new System.Windows.Forms.ComboBox();
      this.label6 = new System.Windows.Forms.Label();
      this.cbType = new System.Windows.Forms.ComboBox();
      this.label5 = new System.Windows.Forms.Label();
      this.nudVar = new System.Windows.Forms.NumericUpDown();
      this.label1 = new System.Windows.Forms.Label();
      this.nudTimeout = new System.Windows.Forms.NumericUpDown();
      this.label3 = new System.Windows.Forms.Label();
      this.butFinish = new System.Windows.Forms.Button();
      this.elHost = new System.Windows.Forms.Integration.ElementHost();
      this.ftex = new TxBx();
      this.rbOutput = new System.Windows.Forms.RadioButton();
      this.rbInput = new System.Windows.Forms.RadioButton();
      this.label4 = new System.Windows.Forms.Label();
      this.tbVersion = new System.Windows.Forms.TextBox();
      this.panCenter = new System.Windows.Forms.Panel();
      this.groupBox2 = new System.Windows.Forms.GroupBox();
      this.panAll = new System.Windows.Forms.Panel();
      this.groupBox1.SuspendLayout();
      this.gbLineEdit.SuspendLayout();
      this.panInputs.SuspendLayout();
      this.gbData.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.nudDecIx)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nudVar)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nudTimeout)).BeginInit();
      this.panCenter.SuspendLayout();
      this.groupBox2.SuspendLayout();
      this.panAll.SuspendLayout();
      this.SuspendLayout();
      // 
      // cbBaud
      // 
      this.cbBaud.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbBaud.FormattingEnabled = true;
      this.cbBaud.Items.AddRange(new object[] {
            "1200",
            "2400",
            "4800",
            "9600",
            "19200",
            "57600",
            "115200"});
      this.cbBaud.Location = new System.Drawing.Point(73, 42);
      this.cbBaud.Name = "cbBaud";
      this.cbBaud.Size = new System.Drawing.Size(121, 21);
      this.cbBaud.TabIndex = 4;
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(6, 45);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(32, 13);
      this.label2.TabIndex = 5;
      this.label2.Text = "Baud";
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.butDel);
      this.groupBox1.Controls.Add(this.butNewLine);
      this.groupBox1.Controls.Add(this.lbCmds);
      this.groupBox1.Location = new System.Drawing.Point(3, 79);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(360, 309);
      this.groupBox1.TabIndex = 6;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "IO lines";
      // 
      // butDel
      // 
      this.butDel.Image = global::BrameNia.Properties.Resources.delete16;
      this.butDel.Location = new System.Drawing.Point(253, 273);
      this.butDel.Name = "butDel";
      this.butDel.Size = new System.Drawing.Size(104, 26);
      this.butDel.TabIndex = 2;
      this.butDel.Text = "Delete";
      this.butDel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.butDel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
      this.butDel.UseVisualStyleBackColor = true;
      this.butDel.Click += new System.EventHandler(this.butDel_Click);
      // 
      // butNewLine
      // 
      this.butNewLine.Image = global::BrameNia.Properties.Resources.new16;
      this.butNewLine.Location = new System.Drawing.Point(3, 273);
      this.butNewLine.Name = "butNewLine";
      this.butNewLine.Size = new System.Drawing.Size(128, 26);
      this.butNewLine.TabIndex = 1;
      this.butNewLine.Text = "New Line";
      this.butNewLine.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.butNewLine.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
      this.butNewLine.UseVisualStyleBackColor = true;
      this.butNewLine.Click += new System.EventHandler(this.butNewLine_Click);
      // 
      // lbCmds
      // 
      this.lbCmds.Font = new System.Drawing.Font("DejaVu Sans Mono", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lbCmds.FormattingEnabled = true;
      this.lbCmds.ItemHeight = 19;
      this.lbCmds.Location = new System.Drawing.Point(3, 16);
      this.lbCmds.Name = "lbCmds";
      this.lbCmds.Size = new System.Drawing.Size(354, 251);
      this.lbCmds.TabIndex = 0;
      this.lbCmds.SelectedIndexChanged += new System.EventHandler(this.lbCmds_SelectedIndexChanged);
      // 
      // gbLineEdit
      // 
      this.gbLineEdit.Controls.Add(this.panInputs);
      this.gbLineEdit.Controls.Add(this.butFinish);
      this.gbLineEdit.Controls.Add(this.elHost);
      this.gbLineEdit.Controls.Add(this.rbOutput);
      this.gbLineEdit.Controls.Add(this.rbInput);
      this.gbLineEdit.Location = new System.Drawing.Point(369, 79);
      this.gbLineEdit.Name = "gbLineEdit";
      this.gbLineEdit.Size = new System.Drawing.Size(328, 309);
      this.gbLineEdit.TabIndex = 7;
      this.gbLineEdit.TabStop = false;
      this.gbLineEdit.Text = "Line";
      // 
      // panInputs
      // 
      this.panInputs.Controls.Add(this.butAddData);
      this.panInputs.Controls.Add(this.gbData);
      this.panInputs.Controls.Add(this.nudTimeout);
      this.panInputs.Controls.Add(this.label3);
      this.panInputs.Location = new System.Drawing.Point(44, 104);
      this.panInputs.Name = "panInputs";
      this.panInputs.Size = new System.Drawing.Size(242, 181);
      this.panInputs.TabIndex = 10;
      // 
      // butAddData
      // 
      this.butAddData.Image = global::BrameNia.Properties.Resources.new16;
      this.butAddData.Location = new System.Drawing.Point(135, 0);
      this.butAddData.Name = "butAddData";
      this.butAddData.Size = new System.Drawing.Size(100, 26);
      this.butAddData.TabIndex = 10;
      this.butAddData.Text = "New";
      this.butAddData.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.butAddData.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
      this.butAddData.UseVisualStyleBackColor = true;
      this.butAddData.Click += new System.EventHandler(this.butAddData_Click);
      // 
      // gbData
      // 
      this.gbData.Controls.Add(this.label8);
      this.gbData.Controls.Add(this.tbPtrn);
      this.gbData.Controls.Add(this.nudDecIx);
      this.gbData.Controls.Add(this.label7);
      this.gbData.Controls.Add(this.cbPoz);
      this.gbData.Controls.Add(this.label6);
      this.gbData.Controls.Add(this.cbType);
      this.gbData.Controls.Add(this.label5);
      this.gbData.Controls.Add(this.nudVar);
      this.gbData.Controls.Add(this.label1);
      this.gbData.Location = new System.Drawing.Point(3, 29);
      this.gbData.Name = "gbData";
      this.gbData.Size = new System.Drawing.Size(232, 148);
      this.gbData.TabIndex = 9;
      this.gbData.TabStop = false;
      this.gbData.Text = "Data";
      // 
      // label8
      // 
      this.label8.AutoSize = true;
      this.label8.Location = new System.Drawing.Point(7, 126);
      this.label8.Name = "label8";
      this.label8.Size = new System.Drawing.Size(66, 13);
      this.label8.TabIndex = 10;
      this.label8.Text = "Data pattern";
      // 
      // tbPtrn
      // 
      this.tbPtrn.Location = new System.Drawing.Point(132, 123);
      this.tbPtrn.Name = "tbPtrn";
      this.tbPtrn.Size = new System.Drawing.Size(88, 20);
      this.tbPtrn.TabIndex = 9;
      this.tbPtrn.TextChanged += new System.EventHandler(this.changeEvent);
      // 
      // nudDecIx
      // 
      this.nudDecIx.Location = new System.Drawing.Point(132, 97);
      this.nudDecIx.Maximum = new decimal(new int[] {
            9,
            0,
            0,
            0});
      this.nudDecIx.Name = "nudDecIx";
      this.nudDecIx.Size = new System.Drawing.Size(51, 20);
      this.nudDecIx.TabIndex = 7;
      this.nudDecIx.ValueChanged += new System.EventHandler(this.changeEvent);
      // 
      // label7
      // 
      this.label7.AutoSize = true;
      this.label7.Location = new System.Drawing.Point(7, 99);
      this.label7.Name = "label7";
      this.label7.Size = new System.Drawing.Size(73, 13);
      this.label7.TabIndex = 6;
      this.label7.Text = "Decimal index";
      // 
      // cbPoz
      // 
      this.cbPoz.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbPoz.FormattingEnabled = true;
      this.cbPoz.Location = new System.Drawing.Point(132, 70);
      this.cbPoz.Name = "cbPoz";
      this.cbPoz.Size = new System.Drawing.Size(88, 21);
      this.cbPoz.TabIndex = 5;
      this.cbPoz.SelectedIndexChanged += new System.EventHandler(this.changeEvent);
      // 
      // label6
      // 
      this.label6.AutoSize = true;
      this.label6.Location = new System.Drawing.Point(7, 73);
      this.label6.Name = "label6";
      this.label6.Size = new System.Drawing.Size(44, 13);
      this.label6.TabIndex = 4;
      this.label6.Text = "Position";
      // 
      // cbType
      // 
      this.cbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbType.FormattingEnabled = true;
      this.cbType.Location = new System.Drawing.Point(132, 43);
      this.cbType.Name = "cbType";
      this.cbType.Size = new System.Drawing.Size(88, 21);
      this.cbType.TabIndex = 3;
      this.cbType.SelectedIndexChanged += new System.EventHandler(this.changeEvent);
      // 
      // label5
      // 
      this.label5.AutoSize = true;
      this.label5.Location = new System.Drawing.Point(7, 46);
      this.label5.Name = "label5";
      this.label5.Size = new System.Drawing.Size(31, 13);
      this.label5.TabIndex = 2;
      this.label5.Text = "Type";
      // 
      // nudVar
      // 
      this.nudVar.Location = new System.Drawing.Point(132, 17);
      this.nudVar.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
      this.nudVar.Name = "nudVar";
      this.nudVar.Size = new System.Drawing.Size(51, 20);
      this.nudVar.TabIndex = 1;
      this.nudVar.ValueChanged += new System.EventHandler(this.changeEvent);
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(7, 22);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(45, 13);
      this.label1.TabIndex = 0;
      this.label1.Text = "Variable";
      // 
      // nudTimeout
      // 
      this.nudTimeout.Location = new System.Drawing.Point(60, 3);
      this.nudTimeout.Name = "nudTimeout";
      this.nudTimeout.Size = new System.Drawing.Size(42, 20);
      this.nudTimeout.TabIndex = 7;
      // 
      // label3
      // 
      this.label3.AutoSize = true;
      this.label3.Location = new System.Drawing.Point(9, 5);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(45, 13);
      this.label3.TabIndex = 6;
      this.label3.Text = "Timeout";
      // 
      // butFinish
      // 
      this.butFinish.Image = global::BrameNia.Properties.Resources.left16;
      this.butFinish.Location = new System.Drawing.Point(206, 58);
      this.butFinish.Name = "butFinish";
      this.butFinish.Size = new System.Drawing.Size(116, 26);
      this.butFinish.TabIndex = 8;
      this.butFinish.Text = "Apply";
      this.butFinish.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.butFinish.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
      this.butFinish.UseVisualStyleBackColor = true;
      this.butFinish.Click += new System.EventHandler(this.butFinish_Click);
      // 
      // elHost
      // 
      this.elHost.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.elHost.Location = new System.Drawing.Point(6, 19);
      this.elHost.Name = "elHost";
      this.elHost.Size = new System.Drawing.Size(316, 33);
      this.elHost.TabIndex = 1;
      this.elHost.Child = this.ftex;
      // 
      // rbOutput
      // 
      this.rbOutput.AutoSize = true;
      this.rbOutput.Location = new System.Drawing.Point(6, 58);
      this.rbOutput.Name = "rbOutput";
      this.rbOutput.Size = new System.Drawing.Size(57, 17);
      this.rbOutput.TabIndex = 5;
      this.rbOutput.Text = "Output";
      this.rbOutput.UseVisualStyleBackColor = true;
      this.rbOutput.CheckedChanged += new System.EventHandler(this.directionChanged);
      // 
      // rbInput
      // 
      this.rbInput.AutoSize = true;
      this.rbInput.Location = new System.Drawing.Point(6, 81);
      this.rbInput.Name = "rbInput";
      this.rbInput.Size = new System.Drawing.Size(49, 17);
      this.rbInput.TabIndex = 4;
      this.rbInput.Text = "Input";
      this.rbInput.UseVisualStyleBackColor = true;
      this.rbInput.CheckedChanged += new System.EventHandler(this.directionChanged);
      // 
      // label4
      // 
      this.label4.AutoSize = true;
      this.label4.Location = new System.Drawing.Point(6, 19);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(42, 13);
      this.label4.TabIndex = 8;
      this.label4.Text = "Version";
      // 
      // tbVersion
      // 
      this.tbVersion.Location = new System.Drawing.Point(73, 16);
      this.tbVersion.Name = "tbVersion";
      this.tbVersion.Size = new System.Drawing.Size(121, 20);
      this.tbVersion.TabIndex = 9;
      // 
      // panCenter
      // 
      this.panCenter.Controls.Add(this.groupBox2);
      this.panCenter.Controls.Add(this.gbLineEdit);
      this.panCenter.Controls.Add(this.groupBox1);
      this.panCenter.Location = new System.Drawing.Point(3, 16);
      this.panCenter.Name = "panCenter";
      this.panCenter.Size = new System.Drawing.Size(702, 391);
      this.panCenter.TabIndex = 11;
      // 
      // groupBox2
      // 
      this.groupBox2.Controls.Add(this.label4);
      this.groupBox2.Controls.Add(this.tbVersion);
      this.groupBox2.Controls.Add(this.cbBaud);
      this.groupBox2.Controls.Add(this.label2);
      this.groupBox2.Location = new System.Drawing.Point(3, 3);
      this.groupBox2.Name = "groupBox2";
      this.groupBox2.Size = new System.Drawing.Size(200, 70);
      this.groupBox2.TabIndex = 10;
      this.groupBox2.TabStop = false;
      this.groupBox2.Text = "Settings";
      // 
      // panAll
      // 
      this.panAll.Controls.Add(this.panCenter);
      this.panAll.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panAll.Location = new System.Drawing.Point(0, 0);
      this.panAll.Name = "panAll";
      this.panAll.Size = new System.Drawing.Size(712, 434);
      this.panAll.TabIndex = 12;
      // 
      // ScaleDefControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.panAll);
      this.Name = "ScaleDefControl";
      this.Size = new System.Drawing.Size(712, 434);
      this.groupBox1.ResumeLayout(false);
      this.gbLineEdit.ResumeLayout(false);
      this.gbLineEdit.PerformLayout();
      this.panInputs.ResumeLayout(false);
      this.panInputs.PerformLayout();
      this.gbData.ResumeLayout(false);
      this.gbData.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.nudDecIx)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.nudVar)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.nudTimeout)).EndInit();
      this.panCenter.ResumeLayout(false);
      this.groupBox2.ResumeLayout(false);
      this.groupBox2.PerformLayout();
      this.panAll.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    #endregion

    private System.Windows.Forms.Integration.ElementHost elHost;
    private TxBx ftex;
    private System.Windows.Forms.ComboBox cbBaud;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.ListBox lbCmds;
    private System.Windows.Forms.GroupBox gbLineEdit;
    private System.Windows.Forms.NumericUpDown nudTimeout;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.RadioButton rbOutput;
    private System.Windows.Forms.RadioButton rbInput;
    private System.Windows.Forms.Button butFinish;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.TextBox tbVersion;
    private System.Windows.Forms.GroupBox gbData;
    private System.Windows.Forms.ComboBox cbType;
    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.NumericUpDown nudVar;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.NumericUpDown nudDecIx;
    private System.Windows.Forms.Label label7;
    private System.Windows.Forms.ComboBox cbPoz;
    private System.Windows.Forms.Label label6;
    private System.Windows.Forms.Label label8;
    private System.Windows.Forms.TextBox tbPtrn;
    private System.Windows.Forms.Panel panInputs;
    private System.Windows.Forms.Button butAddData;
    private System.Windows.Forms.Panel panCenter;
    private System.Windows.Forms.Panel panAll;
    private System.Windows.Forms.Button butNewLine;
    private System.Windows.Forms.GroupBox groupBox2;
    private System.Windows.Forms.Button butDel;
  }
}
