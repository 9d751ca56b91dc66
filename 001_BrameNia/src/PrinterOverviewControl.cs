/*
 * Shows what the label printer in LabelPrinter.Inst holds, as a grouped list of forms, fonts,
 * graphics and, when the printer's capabilities allow, scale forms, plus a free-memory line. From
 * that list the user can preview, save, edit, delete or print the selected entry. FullUpdate asks
 * the printer object to refresh itself and then calls SyncView, which rebuilds the list from the
 * printer's collections; delete and reset call SyncView again afterwards. Each action learns an
 * entry's kind by comparing its ListViewGroup reference with the group fields, so those groups
 * must stay the ones InitListView adds to the list.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BrameNia.Utils;
using BrameNia.Forming;
using BrameNia.Fonting;
using BrameNia.Utils.GUI;

namespace BrameNia
{
    public partial class PrinterOverviewControl : UserControl 
    {
        /// <summary>
        /// These groups serve as category tags: the preview, save, edit, delete and activate paths
        /// branch on item.Group being one of these exact objects.
        /// </summary>
        ListViewGroup lvgForms, lvgFonts, lvgGraphs, lvgScales, lvgOthers;
        /// <summary>
        /// A single item reused across every rebuild, so cmList_Opening can recognise it by
        /// reference.
        /// </summary>
        ListViewItem lviFreeMem;
        
        public PrinterOverviewControl()
        {
            InitializeComponent();
            L.LocalizeControlTexts(this);
            this.VisibleChanged += OverviewControl_VisibleChanged;
            // Must run before FullUpdate, because SyncView writes to the groups and to lviFreeMem
            // created here.
            InitListView();

             
            // With no printer yet, the initial fetch is skipped and the list stays empty until a
            // later sync.
            if (LabelPrinter.Inst != null)
            {
                FullUpdate();
            }

            

        }

        private void OverviewControl_VisibleChanged(Object sender, EventArgs e)
        {
            // Each time the panel becomes visible, the list is redrawn from LabelPrinter.Inst
            // without calling UpdateAll; with no printer it stays empty.
            if (this.Visible && LabelPrinter.Inst != null)
            {
                SyncView();
				labPrModel.Text = LabelPrinter.Inst.LPCaps.PrinterModel;
            }
        }

        /// <summary>
        /// An UpdateAll failure is shown to the user but not rethrown, so the list is still rebuilt
        /// from whatever state the printer object holds.
        /// </summary>
        private void FullUpdate()
        {
            try
            {
                LabelPrinter.Inst.UpdateAll();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, L._("Update error"), MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
            SyncView();
            labPrModel.Text = LabelPrinter.Inst.LPCaps.PrinterModel;
        }


        /// <summary>
        /// Only the "Other" group gets a fixed header here; the other headers carry byte counts and
        /// are set on every SyncView.
        /// </summary>
        private void InitListView()
        {
            lvgForms = new ListViewGroup();
            lvgFonts = new ListViewGroup();
            lvgGraphs = new ListViewGroup();
            lvgScales = new ListViewGroup();
            lvgOthers = new ListViewGroup();
            lvgOthers.Header = L._("Other");
            this.listView.Groups.Add(lvgForms);
            this.listView.Groups.Add(lvgFonts);
            this.listView.Groups.Add(lvgGraphs);
            this.listView.Groups.Add(lvgScales);
            this.listView.Groups.Add(lvgOthers);

            listView.ShowGroups = true;

            lviFreeMem = new ListViewItem(L._("Free memory"), "mem", lvgOthers);
            // Hiding the header leaves the single column as a plain list of names.
            listView.HeaderStyle = ColumnHeaderStyle.None;

        }

        /// <summary>
        /// Rebuilds every item between BeginUpdate and EndUpdate so the list repaints once. The
        /// scale group is filled only when LPCaps.SupportsScaleForms is true; otherwise it gets no
        /// items and its header is left as it was.
        /// </summary>
        public void SyncView()
        {
            listView.BeginUpdate();
            listView.Items.Clear();


            lviFreeMem.Group = lvgOthers;
            lviFreeMem.Text = L._("Free Memory: {0}", LabelPrinter.Inst.TotalFreeMemory);
            listView.Items.Add(lviFreeMem);


            lvgForms.Header = L._("Forms [{0} bytes]", LabelPrinter.Inst.Forms.Memory());
            lvgFonts.Header = L._("Fonts [{0} bytes]", LabelPrinter.Inst.Fonts.Memory());
            lvgGraphs.Header = L._("Graphics [{0} bytes]", LabelPrinter.Inst.Graphs.Memory());
            
            foreach (string s in LabelPrinter.Inst.Forms.GetNames())
                listView.Items.Add(new ListViewItem(s, "form", lvgForms));
            
            foreach (string s in LabelPrinter.Inst.Fonts.GetNames())
                listView.Items.Add(new ListViewItem(s, "font", lvgFonts));
            
            foreach (string s in LabelPrinter.Inst.Graphs.GetNames())
                listView.Items.Add(new ListViewItem(s, "graphic", lvgGraphs));

            if (LabelPrinter.Inst.LPCaps.SupportsScaleForms)
            {
                lvgScales.Header = L._("Scale forms [{0} bytes]", LabelPrinter.Inst.Scales.Memory());
                foreach (string s in LabelPrinter.Inst.Scales.GetNames())
                    listView.Items.Add(new ListViewItem(s, "scale", lvgScales));
            }


            // The rebuilt items are new objects, so any earlier selection is gone; Activate Form
            // is disabled to match until the user selects a form again.
            listView.SelectedIndices.Clear();
            butActivateForm.Enabled = false;
            
            listView.EndUpdate();
            listView.Invalidate(true);
        }



        private void listView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            previewCall();
        }


        /// <summary>
        /// Opens a separate non-modal window, so several previews can be open at once. The window
        /// takes the control's client size before the control is docked to fill it, so it opens at
        /// the control's own size.
        /// </summary>
        void ShowPreview(UserControl control , string text)
        {
            Form f = new Form();

            f.Text = text;
            f.AutoScroll = false;

            f.ClientSize = control.ClientSize;
            
            f.Controls.Add(control);
            control.Dock = DockStyle.Fill;
            f.AutoScroll = true;
            f.Show();


        }


        /// <summary>
        /// With MultiSelect off, this in practice fails only when nothing is selected.
        /// </summary>
        bool AssertOneItemIsSelected()
        {
            if (listView.SelectedIndices.Count != 1)
            {
                MessageBox.Show(L._("Select an Item first"), L._("No Item Selected"));
                return false;
            }
            return true;
        }

        private void butRefresh_Click(object sender, EventArgs e)
        {
            FullUpdate();
        }

		private void butClearCashe_Click(object sender, EventArgs e)
		{
			if (!Shell.AssertHasPrinter()) return;
			LabelPrinter.Inst.ClearCaches();
		}


 


        /// <summary>
        /// Cancels the context menu when nothing is selected or when the free-memory line is
        /// selected, since that line stands for no stored object.
        /// </summary>
        void cmList_Opening(Object sender, CancelEventArgs e)
        {
            if (listView.SelectedIndices.Count == 0 ||  listView.SelectedItems[0] == this.lviFreeMem)
            {
                e.Cancel = true;
            }
        }


        private void previewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            previewCall();
        }

        /// <summary>
        /// Fetches the selected object from the printer by name and shows it in a preview window. A
        /// null result shows nothing, and any exception goes to LoadFailedMsg. An item in the
        /// "Other" group matches no branch, so double-clicking the free-memory line does nothing.
        /// </summary>
        void previewCall()
        {
            if (!AssertOneItemIsSelected()) return;

            ListViewItem item = listView.SelectedItems[0];

            try
            {

                if (item.Group == lvgForms)
                {
                    FormDef fd = Shell.FormGetFromPrinter(item.Text);
                    if (fd != null)
                    {
                        FormContext fc = FormContext.GetPrinterContext();
                        // Checks the printer context for the data the form needs before the
                        // preview control is built with that context.
                        Shell.CheckAllDataIsAvailable(fd, fc);
                        ShowPreview(new FormPreviewControl(fd, fc), L._("Form: {0}", item.Text));
                        
                        
                    }
                }
                else if (item.Group == lvgFonts)
                {
                    BitFont font = Shell.FontLPGet(item.Text);
                    if (font != null)
                    {
                        ShowPreview(new BrameNia.GUI.FontEditControl(font, null, true), L._("Font: {0}", item.Text));
                    }
                }
                else if (item.Group == lvgGraphs)
                {
                    Image img = Shell.GraphicGetFromPrinter(item.Text);
					if (img != null)
					{
						MyImageBox box = new MyImageBox();
						box.ShowBorder = true;
						box.Image = img;
						box.BackColor = System.Drawing.Color.Gray;
						ShowPreview(box, L._("Graphic: {0}", item.Text));
					}
                }
                else if (item.Group == lvgScales)
                {
                    // Scale forms have no preview; the user only gets a message.
                    Shell.NotImpelementedMsg();
                }

            }
            catch (Exception ex)
            {
                Shell.LoadFailedMsg(ex.Message);
            }




        }

        private void saveToFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveToFileCall();
        }

        /// <summary>
        /// Checks that a printer exists before checking the selection, so the printer message comes
        /// first.
        /// </summary>
        void SaveToFileCall()
        {
            if (!Shell.AssertHasPrinter()) return;

            if (AssertOneItemIsSelected())
            {

                ListViewItem item = listView.SelectedItems[0];

                if (item.Group == lvgForms)
                {
                    Shell.FormSaveAsFromLP(item.Text);
                }
                else if (item.Group == lvgFonts)
                {
                    Shell.FontSaveAsFromLP(item.Text);
                }
                else if (item.Group == lvgGraphs)
                {
                    Shell.GraphicSaveAsFromLP(item.Text);
                }
                else if (item.Group == lvgScales)
                {
                    Shell.ScaleSaveAsFromLP(item.Text);
                }
            }
        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // deleteCall already resyncs after a successful delete; this second call also
            // refreshes the list when the user declined or the delete threw.
            deleteCall();
            SyncView();
        }

        void deleteCall()
        {
            if (!AssertOneItemIsSelected()) return;

            ListViewItem item = listView.SelectedItems[0];

            // Only an explicit Yes deletes; No leaves the printer unchanged.
            if (MessageBox.Show(
                L._("Are you sure you want to delete '{0}'",item.Text), 
                L._("Really delete"), 
                MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                try
                {

                    if (item.Group == lvgForms)
                    {

                        LabelPrinter.Inst.Forms.Delete(item.Text);

                    }
                    else if (item.Group == lvgFonts)
                    {

                        LabelPrinter.Inst.Fonts.Delete(item.Text);
                    }
                    else if (item.Group == lvgGraphs)
                    {

                        LabelPrinter.Inst.Graphs.Delete(item.Text);
                    }
                    else if (item.Group == lvgScales)
                    {

                        LabelPrinter.Inst.Scales.Delete(item.Text);
                    }
                    // Runs only if Delete did not throw; on failure the message is shown and the
                    // handler's own SyncView refreshes the list.
                    SyncView();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, L._("Delete failed"));
                }
            }

        }



        private void editToolStripMenuItem_Click(object sender, EventArgs e)
        {
            editCall();

        }
        /// <summary>
        /// Hands the selected name to the Shell editor for its kind; the list is not rebuilt
        /// afterwards.
        /// </summary>
        void editCall()
        {
            if (!AssertOneItemIsSelected()) return;

            ListViewItem item = listView.SelectedItems[0];

            if (item.Group == lvgForms)
            {
                Shell.FormEditFromLP(item.Text);
            }
            else if (item.Group == lvgFonts)
            {
                Shell.FontEditFromLP(item.Text);
            }
            else if (item.Group == lvgGraphs)
            {
                Shell.GraphicEditFromLP(item.Text);
            }
            else if (item.Group == lvgScales)
            {
                Shell.ScaleEditFromLP(item.Text);
            }

        }

        private void butActivateForm_Click(object sender, EventArgs e)
        {
            // The button is normally enabled only for a single selected form, but this check
            // covers only the selection count, not the group.
            if (!AssertOneItemIsSelected()) return;

            ListViewItem item = listView.SelectedItems[0];

            Shell.FormPrint(item.Text);
        }

        private void listView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // For example, selecting a font leaves the button disabled, and selecting a form
            // enables it.
            butActivateForm.Enabled = (listView.SelectedIndices.Count == 1) && (listView.SelectedItems[0].Group == lvgForms) ;
        }

		/// <summary>
		/// A new capability set replaces the printer's LPCaps only on OK; the list is not rebuilt,
		/// so the scale group follows the new SupportsScaleForms only at the next sync.
		/// </summary>
		private void butSelect_Click(object sender, EventArgs e)
		{
			BrameNia.GUI.LPCapsSelectDialog dlg = new BrameNia.GUI.LPCapsSelectDialog();
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				LPCaps caps = dlg.GetSelectedCaps();
				LabelPrinter.Inst.LPCaps = caps;
				labPrModel.Text = caps.PrinterModel;
			}
		}

		private void butReset_Click(object sender, EventArgs e)
		{
			// The user must confirm, since the reset clears all data and settings on the printer.
			if (MessageBox.Show(
				L._("Are you sure you want to reset the printer. All data and setting will be lost"), 
				L._("Confirm"), 
				MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				try
				{
					LabelPrinter.Inst.Reset();
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message, L._("Reset error"));
					// On failure the list keeps its earlier contents; SyncView runs only after a
					// successful reset.
					return;
				}
				SyncView();
			}
		}

		
    }
}
