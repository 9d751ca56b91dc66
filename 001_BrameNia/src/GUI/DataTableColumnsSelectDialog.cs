/*
 * Dialog that maps each required name to a column of a DataTable. The constructor builds a label
 * and a drop-down for each name in a table layout; each list offers None, then the table's columns
 * labelled with their first-row values. combos keeps the drop-downs in name order. After OK,
 * GetResultTable reads these selections and copies the data.
 */
using System;
using System.Data;
using System.Windows.Forms;
using BrameNia.Utils;

namespace BrameNia.GUI
{
   /// <summary>
   /// For each needed name the user picks a column of the table or none; GetResultTable builds a
   /// table with one column per name that has a column, in that order, holding its values.
   /// </summary>
   public class DataTableColumnsSelectDialog : Form
   {
      private TableLayoutPanel tlpColumns;
      private FlowLayoutPanel flpButtons;
      private Button butOK;
      private Button butCancel;
      private string[] names;
      private DataTable table;
      private ComboBox[] combos;

      public DataTableColumnsSelectDialog(string[] names, DataTable table)
      {
         InitializeComponent();
         L.LocalizeControlTexts(this);
         this.names = names;
         this.table = table;
         combos = new ComboBox[names.Length];
         string[] columnTexts = new string[table.Columns.Count];
         for (int c = 0; c < columnTexts.Length; c++)
         {
            // The first row's value helps to tell the columns apart.
            string sample = table.Rows.Count > 0 ? Convert.ToString(table.Rows[0][c]) : "";
            columnTexts[c] = L._("Column {0}: {1}", c + 1, sample);
         }
         // One auto-sized row per name, then a filler row that takes the rest of the height.
         tlpColumns.RowCount = names.Length + 1;
         for (int i = 0; i < names.Length; i++)
            tlpColumns.RowStyles.Add(new RowStyle(SizeType.AutoSize));
         tlpColumns.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
         for (int i = 0; i < names.Length; i++)
         {
            Label lab = new Label();
            lab.AutoSize = true;
            lab.Anchor = AnchorStyles.Left;
            lab.Text = names[i];
            ComboBox cb = new ComboBox();
            cb.DropDownStyle = ComboBoxStyle.DropDownList;
            cb.Dock = DockStyle.Fill;
            // Entry 0 leaves the name out; by default the names take the columns in order.
            cb.Items.Add(L._("None"));
            cb.Items.AddRange(columnTexts);
            // Example: three names and two columns select Column 1, Column 2 and None; i + 1 steps
            // over the None entry.
            cb.SelectedIndex = i < columnTexts.Length ? i + 1 : 0;
            combos[i] = cb;
            tlpColumns.Controls.Add(lab, 0, i);
            tlpColumns.Controls.Add(cb, 1, i);
         }
         // A table without columns offers only None, so OK stays disabled.
         butOK.Enabled = columnTexts.Length > 0;
      }

      /// <summary>
      /// Call after the dialog closes. Two names may take the same source column, and each gets its
      /// own copy. With every name at None the result has no columns but still one empty row per
      /// source row.
      /// </summary>
      public DataTable GetResultTable()
      {
         DataTable result = new DataTable();
         for (int i = 0; i < names.Length; i++)
            if (combos[i].SelectedIndex > 0)
               result.Columns.Add(names[i], table.Columns[combos[i].SelectedIndex - 1].DataType);
         foreach (DataRow row in table.Rows)
         {
            DataRow r = result.NewRow();
            for (int i = 0; i < names.Length; i++)
               if (combos[i].SelectedIndex > 0)
                  r[names[i]] = row[combos[i].SelectedIndex - 1];
            result.Rows.Add(r);
         }
         return result;
      }

      private void InitializeComponent()
      {
         this.tlpColumns = new System.Windows.Forms.TableLayoutPanel();
         this.flpButtons = new System.Windows.Forms.FlowLayoutPanel();
         this.butOK = new System.Windows.Forms.Button();
         this.butCancel = new System.Windows.Forms.Button();
         this.flpButtons.SuspendLayout();
         this.SuspendLayout();
         // 
         // tlpColumns
         // 
         this.tlpColumns.AutoScroll = true;
         this.tlpColumns.ColumnCount = 2;
         this.tlpColumns.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
         this.tlpColumns.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
         this.tlpColumns.Dock = System.Windows.Forms.DockStyle.Fill;
         this.tlpColumns.Name = "tlpColumns";
         this.tlpColumns.Padding = new System.Windows.Forms.Padding(6);
         this.tlpColumns.TabIndex = 0;
         // 
         // flpButtons
         // 
         this.flpButtons.AutoSize = true;
         this.flpButtons.Controls.Add(this.butCancel);
         this.flpButtons.Controls.Add(this.butOK);
         this.flpButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
         this.flpButtons.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
         this.flpButtons.Name = "flpButtons";
         this.flpButtons.TabIndex = 1;
         // 
         // butOK
         // 
         this.butOK.DialogResult = System.Windows.Forms.DialogResult.OK;
         this.butOK.Name = "butOK";
         this.butOK.Size = new System.Drawing.Size(75, 25);
         this.butOK.TabIndex = 0;
         this.butOK.Text = "OK";
         // 
         // butCancel
         // 
         this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
         this.butCancel.Name = "butCancel";
         this.butCancel.Size = new System.Drawing.Size(75, 25);
         this.butCancel.TabIndex = 1;
         this.butCancel.Text = "Cancel";
         // 
         // DataTableColumnsSelectDialog
         // 
         this.AcceptButton = this.butOK;
         this.CancelButton = this.butCancel;
         this.ClientSize = new System.Drawing.Size(400, 300);
         this.Controls.Add(this.tlpColumns);
         this.Controls.Add(this.flpButtons);
         this.MinimizeBox = false;
         this.Name = "DataTableColumnsSelectDialog";
         this.ShowInTaskbar = false;
         this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
         this.Text = "Select a data column for each value";
         this.flpButtons.ResumeLayout(false);
         this.ResumeLayout(false);
         this.PerformLayout();
      }
   }
}
