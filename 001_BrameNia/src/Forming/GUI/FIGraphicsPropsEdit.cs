/*
 * A WinForms control that edits the printer-side name of one graphic form item.
 * SetFormItemInternal shows the item's current name and hides the Set button and locks the text
 * box when formContext reports that graphic as already on the printer. Editing the text enables
 * Set only while it differs from the stored name. Clicking Set passes the text through
 * LPItemNameChecker.Calibrate, stores the result on the item and raises PropsChanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BrameNia.Data;
using BrameNia.GUI;
using BrameNia.Utils;


namespace BrameNia.Forming.GUI
{
    /// <summary>
    /// Embed graphic editor
    /// </summary>
    public class FIGraphicsPropsEdit : FormItemPropsEdit
    {
        FormContext formContext;
        FIGraphic fig;
        private System.ComponentModel.IContainer components;
        private Label label1;
        private TextBox tbName;
        private Button butSet;

        public FIGraphicsPropsEdit(FormContext formContext)
        {
            InitializeComponent();
            BrameNia.Utils.L.LocalizeControlTexts(this);
            this.formContext = formContext;
        }

        protected override void SetFormItemInternal(FormItem fi)
        {
            fig = fi as FIGraphic;
            tbName.Text = fig.GraphicName;
            butSet.Visible = tbName.Enabled = !formContext.IsGraphicOnPrinter(fig.GraphicName);
            // Set starts disabled after each load, so it only turns on once the user types a name
            // that differs from the stored one.
            butSet.Enabled = false;
        }


        private void butSet_Click(object sender, EventArgs e)
        {
            try
            {
                // The calibrated result, not the raw text, is stored; if Calibrate throws, the
                // item keeps its old name and the error is shown.
                fig.GraphicName = new LPItemNameChecker().Calibrate(tbName.Text);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, L._("Name set failed"));
                return;
            }
            // Writing the calibrated name back fires TextChanged, which finds the names equal and
            // keeps Set disabled.
            tbName.Text = this.fig.GraphicName;
            butSet.Enabled = false;
            FirePropsChangedEvent(fig);
        }

        private void tbName_TextChanged(object sender, EventArgs e)
        {
            string name = null;
            try
            {
                name = tbName.Text;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, L._("Non valid graphic name"));
                butSet.Enabled = false;
                return;
            }
            // Retyping the stored name exactly disables Set again.
            if (this.fig.GraphicName == name)
            {
                butSet.Enabled = false;
                return;
            }
            butSet.Enabled = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            label1 = new Label();
            tbName = new TextBox();
            butSet = new Button();
            this.SuspendLayout();
            // label1
            label1.AutoSize = true;
            label1.Location = new Point(3, 13);
            label1.Name = "label1";
            label1.Size = new Size(82, 13);
            label1.TabIndex = 0;
            label1.Text = "Name on printer";
            // tbName
            tbName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            tbName.Location = new Point(0, 40);
            tbName.Name = "tbName";
            tbName.Size = new Size(146, 20);
            tbName.TabIndex = 1;
            tbName.TextChanged += new EventHandler(tbName_TextChanged);
            // butSet
            butSet.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            butSet.Location = new Point(0, 66);
            butSet.Name = "butSet";
            butSet.Size = new Size(146, 23);
            butSet.TabIndex = 2;
            butSet.Text = "Set";
            butSet.UseVisualStyleBackColor = true;
            butSet.Click += new EventHandler(butSet_Click);
            // FIGraphicsPropsEdit
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(butSet);
            this.Controls.Add(tbName);
            this.Controls.Add(label1);
            this.Name = "FIGraphicsPropsEdit";
            this.Size = new Size(146, 95);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }



}
