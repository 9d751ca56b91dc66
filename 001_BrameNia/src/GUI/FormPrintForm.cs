/*
 * Shows a live preview of a FormDef drawn with a FormContext, lets the user edit its variables in
 * a virtual-mode grid, fill a table with rows of values from a tab-separated text file, and print
 * the current values, the selected rows or all rows through LabelPrinter. When the form is first
 * shown, each variable prompt becomes a table column, followed by two count columns; loading a
 * file swaps those columns for the ones in the table the column dialog returns. Printing walks the
 * chosen rows and writes each cell into the variable with the same prompt, so afterwards the
 * variables hold the last printed row. VarValueChanged on the form repaints the preview.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using BrameNia.Forming;
using BrameNia.Utils;

namespace BrameNia.GUI
{
    public partial class FormPrintForm : FormsBase
    {
        /// <summary>
        /// Names of the two count columns. They are matched by column name here and are also
        /// offered to the column-select dialog, so a loaded file can map its own columns onto them.
        /// </summary>
        private const string SetsColName = "#Sets#";
        private const string SameColName = "#Same#";
        /// <summary>
        /// Display text for an empty count cell, and the number CountCellValue returns for one, so
        /// a blank count means one.
        /// </summary>
        private const string SesaColNullValue = "1";

        /// <summary>
        /// Localized once per type. butPrint_Click compares the combo box selections against these
        /// same strings, so the items added in the Shown handler must come from these fields.
        /// </summary>
        private static string PaperMode = L._("Paper");
        private static string LabelMode = L._("Label");
        private static string PrCurrent = L._("Current");
        private static string PrSelected = L._("Selected");
        private static string PrAll = L._("All");

        /// <summary>
        /// Printer name, passed unchanged to LabelPrinter.Inst.Print.
        /// </summary>
        private string nameOnPriner;

        private FormDef form;
        private FormContext context;

        /// <summary>
        /// Point at the hand-built count columns after the Shown handler runs, or at the loaded
        /// table's columns of the same names after a load. They stay null while the form has no
        /// variables, which useCountColumnToolStripMenuItem_Click checks.
        /// </summary>
        private DataGridViewColumn dgSetsColumn;
        private DataGridViewColumn dgSameColumn;

        #region constructor

        public FormPrintForm(FormDef form, FormContext context, string NameOnPriner)
        {
            InitializeComponent();

            L.LocalizeControlTexts(this);

            nameOnPriner = NameOnPriner;

            this.form = form;
            this.context = context;

            Shown += new EventHandler(FormPrintForm_Shown);
            // Mono raises no RowHeaderMouseClick; a MouseClick on a row header stands in for it.
            if (Type.GetType("Mono.Runtime") != null)
                dgvTableData.MouseClick += (s, e) => { if (dgvTableData.HitTest(e.X, e.Y).Type == DataGridViewHitTestType.RowHeader) dgvTableData_RowHeaderMouseClick(s, null); };
        }

        #endregion

        private void FormPrintForm_Shown(object sender, EventArgs e)
        {
            // All grid, table and selector setup waits until the form is shown.
            form.VarValueChanged += new BrameNia.Forming.FormDef.VarValueChangedHandler(form_VarValueChanged);

            if (form.Vars.Count > 0)
            {
                #region variable panel population

                dgvVars.CellValueNeeded += new DataGridViewCellValueEventHandler(dgvVars_CellValueNeeded);
                dgvVars.CellValuePushed += new DataGridViewCellValueEventHandler(dgvVars_CellValuePushed);

                // Row 0 exists only as the new-row placeholder while AllowUserToAddRows is on.
                // AddCopies copies it Vars.Count times, and turning the option off drops the
                // placeholder, leaving one virtual row per variable.
                dgvVars.AllowUserToAddRows = true;
                dgvVars.Rows.AddCopies(0, form.Vars.Count);
                dgvVars.AllowUserToAddRows = false;
                dgvVars.RowHeadersVisible = false;

                #region dgv bounds resize

                // Width is both columns plus a 10-pixel margin. Height is the header plus
                // Vars.Count + 1 rows, for example 3 variables, a 23-pixel header and 22-pixel
                // rows give 23 + 4 × 22 = 111.
                int width = dgvVars.Columns[0].Width + dgvVars.Columns[1].Width + 10;
                int height;
                height = dgvVars.Columns[0].HeaderCell.Size.Height;
                height += (form.Vars.Count + 1) * dgvVars.Rows[0].Cells[0].Size.Height;

                dgvVars.ClientSize = new Size(width, height);

                dgvVars.Location = new Point(0,5);
                dgvVars.Visible = true;

                panVarsHolder.Width = dgvVars.Width + 5;

                #endregion

                #endregion

                #region print table columns

                // Each column is both named and headed with a prompt, and the row-header click and
                // GetPrintRequestsForRows find variables by that prompt.
                foreach (FormVar v in form.Vars)
                {
                    dgvTableData.Columns.Add(v.Prompt, v.Prompt);
                }

                #endregion

                #region Set and Same columns create

                // The count columns cannot be sorted, and SesaPropsSet gives them their type and
                // blank display.
                dgSetsColumn = new DataGridViewTextBoxColumn();
                dgSetsColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
                dgSetsColumn.HeaderText = SetsColName;
                dgSetsColumn.Name = SetsColName;
                dgvTableData.Columns.Add(dgSetsColumn);

                dgSameColumn = new DataGridViewTextBoxColumn();
                dgSameColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
                dgSameColumn.HeaderText = SameColName;
                dgSameColumn.Name = SameColName;
                dgvTableData.Columns.Add(dgSameColumn);

                SesaPropsSet();

                useCountColumnToolStripMenuItem.Checked = true;

                #endregion
            }
            else
            {
                // With no variables the variable panel, file loading and the table's context menu
                // are all removed.
                panVarsHolder.Visible = loadDataFileToolStripButton.Enabled = false;
                dgvTableData.ContextMenuStrip = null;
            }

            #region print mode and target selectors

            cbPMode.Items.Add(PaperMode);
            cbPMode.Items.Add(LabelMode);

            cbPMode.SelectedIndex = 0;

            cbTarget.Items.Add(PrCurrent);
            cbTarget.Items.Add(PrSelected);
            cbTarget.Items.Add(PrAll);

            cbTarget.SelectedIndex = 0;

            #endregion

            // The preview panel takes the form's own size and is centred inside panFormHolder.
            formImgPanel.ClientSize = form.Size;
            new ControlInPanelCenterer(formImgPanel, panFormHolder);
        }

        private void form_VarValueChanged()
        {
            formImgPanel.Invalidate();
        }

        private void dgvVars_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            // Row index is the variable's index in form.Vars; column 0 shows its prompt and any
            // other column its value.
            if (e.ColumnIndex == 0)
                e.Value = form.Vars[e.RowIndex].Prompt;
            else
                e.Value = form.Vars[e.RowIndex].Value;
        }

        private void dgvVars_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            // Only edits in the Value column are stored. If the setter rejects the text with
            // ArgumentException, the message is shown and the variable is set to "0" instead.
            if (e.ColumnIndex == 1 && e.Value != null)
            {
                FormVar v = form.Vars[e.RowIndex];
                try
                {
                    v.Value = e.Value.ToString();
                }
                catch (System.ArgumentException fe)
                {
                    MessageBox.Show(fe.Message, L._("Invalid value for Value"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    v.Value = "0";
                }
            }
        }

        private void formImgPanel_Paint(object sender, PaintEventArgs e)
        {
            // The whole image is fetched from the form and drawn at the panel origin on every
            // repaint.
            e.Graphics.DrawImage(form.GetImage(context), 0, 0);
        }


        /// <summary>
        /// Runs after the columns are built in the Shown handler and again after a load, because
        /// columns generated from a data table do not carry these settings.
        /// </summary>
        private void SesaPropsSet()
        {
            dgSetsColumn.ValueType = typeof(ushort);
            dgSetsColumn.DefaultCellStyle.NullValue = SesaColNullValue;

            dgSameColumn.ValueType = typeof(ushort);
            dgSameColumn.DefaultCellStyle.NullValue = SesaColNullValue;
        }

        /// <summary>
        /// Null, DBNull or empty text gives 1, otherwise the text is parsed, e.g. "3" gives 3 and
        /// "" gives 1. Non-numeric text makes int.Parse throw, which reaches the catch in
        /// butPrint_Click.
        /// </summary>
        private static int CountCellValue(object value)
        {
            if (value == null || value == DBNull.Value || value.ToString().Length == 0)
                return int.Parse(SesaColNullValue);
            return int.Parse(value.ToString());
        }

        private void LoadDataFileCall() 
        {
            OpenFileDialog ofd = new OpenFileDialog();

            // Parse failures are reported and end the load, leaving the table as it was.
            ofd.Filter = L._("Tabed text database (*.{0})|*.{0}", "txt");

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                DataTable table;

                try
                {
                    table = StringTableLoader.FromFile(ofd.FileName);
                }
                catch (Exception x)
                {
                    MessageBox.Show(x.Message, L._("Failed to parse file"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                // Target column names offered to the dialog: the variable prompts first, then the
                // two count names.
                List<string> l = new List<string>();

                l.AddRange(form.GetVarPrompts());
                l.Add(SetsColName);
                l.Add(SameColName);

                using (DataTableColumnsSelectDialog dtd = new DataTableColumnsSelectDialog(l.ToArray(), table))
                if (dtd.ShowDialog() == DialogResult.OK)
                {
                    // Clearing first keeps the hand-built prompt and count columns from staying
                    // next to the columns generated from the new data source. Mono loses a row of
                    // the new source while the current cell is on the new row, so it is let go.
                    dgvTableData.CurrentCell = null;
                    dgvTableData.Columns.Clear();
                    dgvTableData.DataSource = dtd.GetResultTable();

                    // The form rebinds to the count columns only when both are in the result.
                    // Otherwise the old references stay, and GetPrintRequestsForRows tests them
                    // with Contains before reading counts.
                    if (dgvTableData.Columns.Contains(SetsColName) && dgvTableData.Columns.Contains(SameColName))
                    {
                        dgSetsColumn = dgvTableData.Columns[SetsColName];
                        dgSameColumn = dgvTableData.Columns[SameColName];
                        SesaPropsSet();
                    }
                    
                    // Newly generated columns are visible, so the check mark is set to match.
                    useCountColumnToolStripMenuItem.Checked = true;
                }
            }
        }

        /// <summary>
        /// Builds one PrintRequest per row. Every column except the count columns is taken as a
        /// prompt, and the cell text goes through that variable's setter. The variable's resulting
        /// Value is what gets stored. A value error on any row stops the whole batch, with a
        /// message that names the row index.
        /// </summary>
        private IList<PrintRequest> GetPrintRequestsForRows(IList<DataGridViewRow> dgRowList)
        {
            List<PrintRequest> result = new List<PrintRequest>();
            PrintRequest prReq;
            string varPrompt, varValue;

            FormVar v;

            foreach (DataGridViewRow row in dgRowList)
            {
                prReq = new PrintRequest();

                foreach (DataGridViewColumn c in dgvTableData.Columns)
                {
                    if (c.Name != SetsColName && c.Name != SameColName)
                    {
                        varPrompt = c.HeaderText;
                        // An empty cell is the empty text, as a loaded table's empty cell is.
                        varValue = Convert.ToString(row.Cells[c.Name].Value);

                        v = form.GetVarByPrompt(varPrompt);
                        try
                        {
                            v.Value = varValue;
                        }
                        catch (Exception x)
                        {
                            throw new Exception(L._("Value error on row {0}: {1}", row.Index, x.Message));
                        }

                        prReq.Prvaps[varPrompt] = v.Value;
                    }
                }

                // With the count columns hidden or left out of a loaded file, NumSets and NumSame
                // keep the values PrintRequest starts with.
                if (dgvTableData.Columns.Contains(dgSetsColumn) && dgSetsColumn.Visible && dgSameColumn.Visible)
                {
                    prReq.NumSets = CountCellValue(row.Cells[dgSetsColumn.Name].Value);
                    prReq.NumSame = CountCellValue(row.Cells[dgSameColumn.Name].Value);
                }

                result.Add(prReq);
            }

            return result;
        }

        #region event handlers

        private void useCountColumnToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The toggle does nothing until count columns exist, and it shows or hides both of
            // them together.
            if (dgSetsColumn != null)
            {
                useCountColumnToolStripMenuItem.Checked = !useCountColumnToolStripMenuItem.Checked;
                dgSetsColumn.Visible = dgSameColumn.Visible = useCountColumnToolStripMenuItem.Checked;
            }
        }

        private void dgvTableData_RowHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Only a single selected row is copied into the variables. A failure on one variable
            // is reported and the loop continues with the rest. The Mono path passes null event
            // args, which this method never reads.
            if (dgvTableData.SelectedRows.Count == 1)
            {
                DataGridViewCellCollection c = dgvTableData.SelectedRows[0].Cells;

                foreach (FormVar v in form.Vars)
                {
                    try
                    {
                        // A missing prompt column or an empty cell throws here, and the catch
                        // below reports it.
                        v.Value = c[v.Prompt].Value.ToString();
                    }
                    catch (Exception x)
                    {
                        MessageBox.Show(x.Message, L._("Value error"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }

                formImgPanel.Invalidate();
                dgvVars.Invalidate();
            }
        }

        private void cmDataTable_Opening(object sender, CancelEventArgs e)
        {
            // The context menu is suppressed when there are no variables, matching its removal in
            // the Shown handler.
            e.Cancel = form.Vars.Count == 0;
        }

        private void loadData_Click(object sender, EventArgs e)
        {
            LoadDataFileCall();
        }

        private void butPrint_Click(object sender, EventArgs e)
        {
            string printMode = cbPMode.SelectedItem as string;
            string printTarget = cbTarget.SelectedItem as string;

            // Both selectors are set to index 0 when the form is shown, so this is only a guard.
            if (printMode == null || printTarget == null)
            {
                MessageBox.Show("Select first");
                return;
            }

            try
            {
                List<PrintRequest> prList = new List<PrintRequest>();

                // Current prints the variables as they stand now, with the counts PrintRequest
                // starts with.
                if (printTarget == PrCurrent)
                {
                    PrintRequest pr = new PrintRequest();
                    pr.Prvaps = form.GetVarsPromptValueDict();
                    prList.Add(pr);
                }
                else if (printTarget == PrSelected)
                {
                    List<DataGridViewRow> dgrl = new List<DataGridViewRow>();
                    foreach (DataGridViewRow r in dgvTableData.Rows)
                    {
                        // The new-row placeholder is skipped so an empty trailing row is never
                        // printed.
                        if (!r.IsNewRow && r.Selected)
                        {
                            dgrl.Add(r);
                        }
                    }

                    prList.AddRange(GetPrintRequestsForRows(dgrl));
                }
                else if (printTarget == PrAll)
                {
                    List<DataGridViewRow> dgrl = new List<DataGridViewRow>();
                    foreach (DataGridViewRow r in dgvTableData.Rows)
                    {
                        if (!r.IsNewRow)
                        {
                            dgrl.Add(r);
                        }
                    }

                    prList.AddRange(GetPrintRequestsForRows(dgrl));
                }

                if (prList.Count == 0)
                {
                    MessageBox.Show(L._("Nothing to print"), L._("Pass"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                // Total copies is the sum of NumSets × NumSame per request, e.g. rows with 2×3 and
                // 1×1 give 7.
                int num = 0;

                foreach (PrintRequest p in prList)
                {
                    num += p.NumSets * p.NumSame;
                }

                if (MessageBox.Show(L._("Make {0} prints in {1} mode", num, printMode), L._("Confirm"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                {
                    // Any selection other than Label prints in Paper mode.
                    if (printMode == LabelMode)
                    {
                        LabelPrinter.Inst.Print(nameOnPriner, prList, PrintMode.Label);
                    }
                    else
                    {
                        LabelPrinter.Inst.Print(nameOnPriner, prList, PrintMode.Paper);
                    }
                }
            }
            catch (Exception x)
            {
                // Catches row value errors, count parse failures and printer errors alike, after
                // part of the requests may already have been built.
                MessageBox.Show(x.Message, L._("Print error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion
    }
}
