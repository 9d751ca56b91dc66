/*
 * Hosts the label-form editor: a drawing panel where items are created, selected and dragged,
 * virtual lists of the form's items and variables, a property panel, zoom, clipboard, file saving
 * and upload to the label printer. All edits work on one FormDef held in form, whose events keep
 * the list sizes and the drawing in step, and every completed change goes through NoteChange into
 * urdo. Undo and redo hand back a whole FormDef through SetItem, which rewires events by way of
 * SwitchForm and LoadForm. Mouse handling is a press, move, release sequence that shares newFI,
 * SelectedItem, dragReady, dragBegun and lastClickPoint. Points from the panel are divided by the
 * zoom factor before use, so items always hold unzoomed form coordinates.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BrameNia.Forming;
using BrameNia.Utils;

namespace BrameNia.GUI {
    public partial class FormEditControl: EditorControl {

        //Construction - Destruction
        public FormEditControl(FormDef form, FormContext context, string src ): base(src) {
            // The order matters: context must be set before InitPropsPan hands it to the property
            // panel, and the lists must be in virtual mode before LoadForm sets their sizes from
            // the form.
            InitializeComponent();
            L.LocalizeControlTexts(this);
            this.context = context;
            InitPropsPan();
            InitListViews();
            LoadForm(form);
            ActivateUndoRedo(form);
            labZoom.Text = ZoomPercent + "%";
            // Unchecking and then checking again makes the radio button raise its checked-change
            // notification, although the designer already left it checked.
            rbSelectMode.Checked = false;
            rbSelectMode.Checked = true;
            new Utils.ControlInPanelCenterer(dbpFormDraw, holderPanel);
            // ResetInternals inside LoadForm already brought the factor to 1.0, so this assignment
            // matches and does not resize the panel.
            ZoomPercent = 100;
        }
        /// <summary>
        /// Each zoom button press adds or removes this many percent, so starting at 100 the steps
        /// are 150, 200 and so on upward, and 50 is the smallest level.
        /// </summary>
        private int  ZoomStep = 50;
        private float _zoomMult = 1.0f;
        /// <summary>
        /// Passes a state change of urdo on as a capability change, so the host can refresh its
        /// undo and redo commands.
        /// </summary>
        private void urdo_StateChange() {
            FireCapsChange();
        }
        
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        public  LPCaps LPCaps { get; set; }
        private void InitPropsPan() {
            // The panel is given OnFormItemsPropsChange, so every property edit made there is
            // recorded for undo and redraws the form and the items list.
            pep = new Forming.GUI.PropsEditPanel(context, OnFormItemsPropsChange);
            this.gbPropsPanHolder.Controls.Add(pep);
            pep.Dock = DockStyle.Fill;
        }
        private void InitListViews() {
            // In virtual mode the lists keep no rows of their own; each row is built on demand
            // from form.Items or form.Vars, so VirtualListSize must always equal those counts.
            lvItems.VirtualMode = true;
            lvItems.RetrieveVirtualItem += lvItems_RetrieveVirtualItem;
            lvVars.VirtualMode = true;
            lvVars.RetrieveVirtualItem += lvVars_RetrieveVirtualItem;
            // Item rows use (int)fi.Kind as their image index, so the order of these Adds must
            // line up with the numeric values of Kind: 0 line, 1 rect, 2 border, 3 barcode, 4
            // text, 5 graphic.
            var il = new ImageList();
            il.ImageSize = new System.Drawing.Size(24, 24);
            il.Images.Add("line",  Properties.Resources.line241);
            il.Images.Add("rect",  Properties.Resources.rect24);
            il.Images.Add("border",Properties.Resources.border24);
            il.Images.Add("barcode",Properties.Resources.barcode24);
            il.Images.Add("text",  Properties.Resources.text24);
            il.Images.Add("graphic",Properties.Resources.graphic16);
            lvItems.SmallImageList = il;
        }
        FormContext context;
        FormDef form;
        private Utils.GUI.DoubleBufferedPanel dbpFormDraw;
        private Forming.GUI.PropsEditPanel pep;
        
        //Form Load/Switch
        private void LoadForm(FormDef form) {
            // Called both at construction and when undo or redo replaces the form; callers must
            // first remove handlers from any previous form, as SwitchForm does.
            this.form = form;
            FormPanelInternalInvalidate();
            // List sizes are set from the new form's counts before the Added and Removed events
            // are hooked, which keep them in step afterwards.
            lvVars .VirtualListSize = form.Vars.Count;
            lvItems.VirtualListSize = form.Items.Count;
            form.ItemAdded        += NumItemsChanged;
            form.ItemRemoved      += NumItemsChanged;
            form.VarAdded         += NumVarsChanged;
            form.VarRemoved       += NumVarsChanged;
            form.VarValueChanged  += form_VarValueChanged;
            form.SizeChanged      += FormSizeChanged;
            form.Modified         += OnFormModifiedEvent;
            ResetInternals();
        }
        void form_VarValueChanged() {
            dbpFormDraw.Invalidate();
        }
        
        /// <summary>
        /// Must detach exactly the handlers LoadForm attaches; any subscription added there needs
        /// its removal here, or a replaced form keeps redrawing and resizing this control's lists.
        /// </summary>
        private void DisconectCurrentFormEvents() {
            if(form != null) {
                form.ItemAdded        -= NumItemsChanged;
                form.ItemRemoved      -= NumItemsChanged;
                form.VarAdded         -= NumVarsChanged;
                form.VarRemoved       -= NumVarsChanged;
                form.VarValueChanged  -= form_VarValueChanged;
                form.SizeChanged      -= FormSizeChanged;
                form.Modified         -= OnFormModifiedEvent;
            }
        }
        /// <summary>
        /// Used when undo or redo restores a saved FormDef; the old form is detached first so that
        /// only the restored one drives the lists and drawing.
        /// </summary>
        private void SwitchForm(FormDef newForm) {
            DisconectCurrentFormEvents();
            LoadForm(newForm);
        }
        private void ResetInternals() {
            // Clearing SelectedItem goes through its setter, which empties the property panel and
            // the list selection.
            newFI = SelectedItem = null;
            dragReady = dragBegun = false;
            // Zoom is reset here, so loading a form, switching forms or adding a graphic all
            // return the view to 100%.
            ZoomPercent = 100;
            labZoom.Text = ZoomPercent + "%";
            this.Invalidate(true);
            // Mono's Invalidate(true) reaches only the direct children, not the drawing panel
            // or the items list.
            dbpFormDraw.Invalidate();
            lvItems.Invalidate();
        }
        private void OnFormModifiedEvent() {
        }
        
        //Events
        private void NumVarsChanged() {
            // Keeps the virtual row count equal to form.Vars.Count; a stale larger count would
            // make the list ask for an index past the end.
            lvVars.VirtualListSize = form.Vars.Count;

        }
        private void NumItemsChanged() {
            lvItems.VirtualListSize = form.Items.Count;
        }

        private void FormSizeChanged() {
            FormPanelInternalInvalidate();
        }
        void lvItems_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e) {
            // The row index is used directly as an index into form.Items, which holds as long as
            // NumItemsChanged keeps the list size current.
            var fi = form.Items[e.ItemIndex];
            // The Type and Property columns show the item's Name and PrimeValue, and the image
            // comes from the ImageList via Kind.
            e.Item = new ListViewItem(
                new string[2] { fi.Name, fi.PrimeValue },
                (int)fi.Kind
                );
        }
        void lvVars_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e) {
            string[] arr = new string[3];
            var v = form.Vars[e.ItemIndex];
            // The Name column is "V" for string variables and "C" for any other kind, followed by
            // the slot, so a string variable in slot 3 shows "V3" and a counter in slot 1 shows
            // "C1".
            arr[0] = (v is FVStr ?"V":"C") + v.Slot;
            arr[1] = v.Prompt;
            arr[2] = v.Value;
            e.Item = new ListViewItem(arr);
        }
        private void lvItems_SelectedIndexChanged(object sender, EventArgs e) {
            // MultiSelect is off, so at most one index is selected and it maps straight onto
            // form.Items.
            if (lvItems.SelectedIndices.Count == 1) {
                SelectedItem = form.Items[lvItems.SelectedIndices[0]];
            } else {
                SelectedItem = null;
            }
        }
        private void addGraphicBut_Click(object sender, EventArgs e) {
            SelectGraphicDialog sgd = new SelectGraphicDialog(context);
            if (sgd.ShowDialog() == DialogResult.OK && sgd.SelectedGraphic != null) {
                // The chosen graphic is placed at (30, 10) in unzoomed form coordinates; the tool
                // returns to select mode whether or not the dialog was accepted.
                AddGraphicItem(new FIGraphic(sgd.SelectedGraphic, new System.Drawing.Point(30, 10)));
            }
            rbSelectMode.Checked = true;
        }
        private void editSelectedVar() {
            if (lvVars.SelectedIndices.Count == 1) {
                FormVar var = form.Vars[lvVars.SelectedIndices[0]];
                // The dialog is given the variable object itself, and after OK the undo note reads
                // its name and value from that same object.
                Forming.GUI.EditVarDialog evd = new Forming.GUI.EditVarDialog(var);
                if (evd.ShowDialog() == DialogResult.OK) {
                    lvVars.Invalidate();
                    NoteChange(L._("Set var {0} value to {1}", var.Name, var.Value));
                }
            }
        }
        private void lvVars_DoubleClick(object sender, EventArgs e) {
            editSelectedVar();
        }
        private void addNumVarBut_Click(object sender, EventArgs e) {
            // The new counter exists only in this local until OK; on Cancel it is dropped and
            // form.Vars is left unchanged.
            var ncunsafe = form.NewCntVar();
            Forming.GUI.EditVarDialog evd = new Forming.GUI.EditVarDialog(ncunsafe);
            if (evd.ShowDialog() == DialogResult.OK) {
                form.Vars.Add(ncunsafe);
                NoteChange(L._("Add counter {0}",ncunsafe.Name));
            }
        }
        private void addStrVarBut_Click(object sender, EventArgs e) {
            // Same pattern as the counter: the string variable is added to form.Vars and recorded
            // only when the dialog returns OK.
            var nsunsafe = form.NewStrVar();
            Forming.GUI.EditVarDialog evd = new Forming.GUI.EditVarDialog(nsunsafe);
            if (evd.ShowDialog() == DialogResult.OK) {
                form.Vars.Add(nsunsafe);
                NoteChange(L._("Add string variable {0}", nsunsafe.Name));
            }
        }
        private void cmiVarEdit_Click(object sender, EventArgs e) {
            editSelectedVar();
        }
        private void cmiVarDelete_Click(object sender, EventArgs e) {
            if (lvVars.SelectedIndices.Count == 1) {
                FormVar var = form.Vars[lvVars.SelectedIndices[0]];
                // Removes by reference; the name is read from the local afterwards, so the note
                // still names the deleted variable.
                form.Vars.Remove(var);
                NoteChange(L._("Delete var {0}", var.Name));
            }
        }
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e) {
            // The menu's Opening handler enables Delete only while SelectedItem is set; the note
            // is written before the selection is cleared because it reads SelectedItem.Name.
            form.Items.Remove(SelectedItem);
            NoteChange(L._("Delete {0} item", SelectedItem.Name));
            SelectedItem = null;
        }
        private void butFormSettings_Click(object sender, EventArgs e) {
            Forming.GUI.LPFormSettingsEditDialog lpfsx = new BrameNia.Forming.GUI.LPFormSettingsEditDialog(form);
            if (lpfsx.ShowDialog() == DialogResult.OK) {
                // Invalidating with children set redraws the holder panel and the drawing panel
                // inside it after the settings dialog edited the form.
                this.holderPanel.Invalidate(true);
                NoteChange(L._("Change form settings"));
            }
        }

        public override void SaveOnPrinter() {
            // The name dialog starts from nameOnPrinter, the name the form was last stored under
            // on the printer by this method.
            AskNameDialog and = AskNameDialog.ForForm(nameOnPrinter);
            if(and.ShowDialog() == DialogResult.OK) {
                ICollection<string> targetFontNames   = LabelPrinter.Inst.Fonts.GetNames();
                ICollection<string> targetGraphicNames= LabelPrinter.Inst.Graphs.GetNames();

                List<string> fontsToUpload = new List<string>();
                List<string> graphsToUpload= new List<string>();
                // Any font or graphic the form uses that the printer does not already list is
                // collected for upload; names are compared as plain strings.
                foreach(string neededFont in form.UsedFontNames()) {
                    if(!targetFontNames.Contains(neededFont))
                        fontsToUpload.Add(neededFont);
                }
                foreach(string neededGraphic in form.UsedGraphicNames()) {
                    if(!targetGraphicNames.Contains(neededGraphic))
                        graphsToUpload.Add(neededGraphic);
                }
                if(fontsToUpload.Count > 0 || graphsToUpload.Count > 0) {
                    var sb = new System.Text.StringBuilder();
                    sb.Append(L._("The following items need to also be uploaded:"));
                    if(fontsToUpload.Count > 0) {
                        sb.Append('\n');
                        sb.Append(L._("Fonts: {0}", String.Join(", ",fontsToUpload.ToArray())));
                    }
                    if(graphsToUpload.Count > 0) {
                        sb.Append('\n');
                        sb.Append(L._("Graphics: {0}", String.Join(", ",graphsToUpload.ToArray())));
                    }
                    // Cancel here stops the whole save before anything is sent to the printer.
                    if(MessageBox.Show(sb.ToString(), L._("Upload dependent Items"), MessageBoxButtons.OKCancel) == DialogResult.Cancel) {
                        return;
                    }
                }
                // Each font is uploaded in its own try, so a missing or failing font shows a
                // message and the loop goes on; the form is still stored afterwards.
                foreach(string fontToUpload in fontsToUpload) {
                    try {
                        var bftu = context.GetFont(fontToUpload);
                        if(bftu == null)
                            throw new Exception(L._("Failed to get font '{0}' data", fontToUpload));
                        LabelPrinter.Inst.Fonts.Store(fontToUpload, bftu);
                    }
                    catch(Exception excunsafe) {
                        MessageBox.Show(excunsafe.Message, L._("Upload failed"));
                    }
                }
                foreach(string graphToUpload in graphsToUpload) {
                    try {
                        var ituo = context.GetGraphic(graphToUpload);
                        if(ituo == null)
                            throw new Exception(L._("Failed to get graphic '{0}' data", graphToUpload));
                        LabelPrinter.Inst.Graphs.Store(graphToUpload, ituo);
                    }
                    catch(Exception excunsafe) {
                        MessageBox.Show(excunsafe.Message, L._("Upload failed"));
                    }
                }
                // The outer finally refreshes the main overview on every path through this block,
                // including the Cancel and error returns.
                try {
                    try {
                        var formsNames = LabelPrinter.Inst.Forms.GetNames();
                        if(formsNames.Contains(and.GivenName)) {
                            if(MessageBox.Show(L._("Form {0} already exists. If you continue it will be overriten", and.GivenName),
                                L._("Override form"), MessageBoxButtons.OKCancel) == DialogResult.Cancel) {
                                return;
                            }
                            // An existing form with the same name is deleted before the new one is
                            // stored under that name.
                            LabelPrinter.Inst.Forms.Delete(and.GivenName);
                        }
                        LabelPrinter.Inst.Forms.Store(and.GivenName, form);
                    }
                    catch(Exception exctunsafe) {
                        MessageBox.Show(exctunsafe.Message, L._("Error"));
                        return;
                    }
                }
                finally {
                    MainForm.UpdateOverview();
                }
                // Reached only when the store succeeded, so later saves suggest this name.
                nameOnPrinter = and.GivenName;
            }
        }

        public override bool SaveToFile() {
            var saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = Shell.FormFilterFSP+"|"+Shell.FormFilterText;
            // Save runs only after the dialog returns OK; saveFile and the modified flag change
            // only when Save reports success.
            if(saveFileDialog.ShowDialog() == DialogResult.OK && Save(saveFileDialog.FileName)) {
                saveFile = saveFileDialog.FileName;
                SetModified(false);
                return true;
            }
            return false;
        }
        protected override bool Save(string fileName) {
            // The extension picks the format: a name ending in "fwc" saves the form with its
            // context, one ending in "ejf" saves the form alone, and any other ending throws.
            if(fileName.EndsWith("fwc"))
                return SaveFormWithContext(fileName);
            if(fileName.EndsWith("ejf"))
                return SaveFormOnly(fileName);
            throw new Exception("File extention is of unknown type");
        }

        private bool SaveFormOnly(string dst) {
            // The capabilities chosen in this dialog are passed to FormParser.GetBytes along with
            // the form; Cancel returns false and nothing is written.
            var capsSelectDialog = new LPCapsSelectDialog();
            if(capsSelectDialog.ShowDialog() == DialogResult.OK) {
                byte[] infobytes;
                try {
                    infobytes = FormParser.GetBytes(form, capsSelectDialog.GetSelectedCaps());
                }
                catch(Exception exctunsafe) {
                    MessageBox.Show(exctunsafe.Message, L._("Error"));
                    return false;
                }
                return Shell.SaveDataInFile(dst, infobytes);
            }
            return false;
        }
        public override void New() {
            Shell.FormEditNew();
        }
        public override void Open() {
            Shell.FormOpenDialog();
        }

        private bool SaveFormWithContext(string dst) {
            try {
                // Any failure while packing form and context or writing the file is shown to the
                // user and reported as false instead of being thrown.
                var fsp = FormSavePack.CreateUnsafe(form, context);
                Utils.QuickSerializer.SaveUnsafe(dst, fsp);
            }
            catch(Exception excunsafe) {
                MessageBox.Show(excunsafe.Message, L._("Save failed"));
                return false;
            }
            return true;
        }

        public override string ItemType {
            get { return L._("Form"); }
        }
        private void butZoomIn_Click(object sender, EventArgs e) {
            // Zoom in has no upper bound; each press adds ZoomStep and resizes the drawing panel
            // through the ZoomPercent setter.
            ZoomPercent += ZoomStep;
            labZoom.Text = ZoomPercent + "%";
        }
        private void butZoomOut_Click(object sender, EventArgs e) {
            // With a step of 50, going from 100 to 50 is allowed, but from 50 the result would be
            // 0, so the message is shown and the zoom stays at 50.
            if(ZoomPercent - ZoomStep > 0) {
                ZoomPercent -= ZoomStep;
                labZoom.Text = ZoomPercent + "%";
            } else {
                MessageBox.Show(L._("No more ZoomOut space"));
            }
        }

        //Cut Copy Paste
        private void cmItems_Opening(object sender, System.ComponentModel.CancelEventArgs e) {
            // Cut, Copy and Delete need a selected item; Paste follows the same test as the main
            // paste command.
            cutToolStripMenuItem.Enabled = copyToolStripMenuItem.Enabled = deleteToolStripMenuItem.Enabled = SelectedItem != null;
            pasteToolStripMenuItem.Enabled = CanPaste();
        }

        public override bool CanCutCopy() {
            return SelectedItem != null;
        }
        /// <summary>
        /// The item is removed only after copying succeeded, so a failed copy (for example a
        /// missing graphic or font) leaves the form untouched.
        /// </summary>
        public override void CutSelectedItem() {
            if(SelectedItem != null) {
                try {
                    CopySelectedItemUnsafe();
                }
                catch(Exception excunsafe) {
                    MessageBox.Show(excunsafe.Message, L._("Error"));
                    return;
                }
                form.Items.Remove(SelectedItem);
                // The note reads SelectedItem.Name, so it must run before the selection is
                // cleared.
                NoteChange(L._("Cut {0} item", SelectedItem.Name));
                SelectedItem = null;
            }
        }

        private void cutToolStripMenuItem_Click(object sender, EventArgs e) {
            CutSelectedItem();
        }
        public override void CopySelectedItem() {
            try {
                CopySelectedItemUnsafe();
            }
            catch(Exception excunsafe) {
                MessageBox.Show(excunsafe.Message, L._("Error"));
            }
        }
        /// <summary>
        /// Copies the item as its command text together with the graphic image or font bytes it
        /// needs, so pasting into a form with a different context can recreate those resources.
        /// </summary>
        private void CopySelectedItemUnsafe() {
            if(SelectedItem != null) {
                // The clipboard is cleared before the resource lookups, so if one of them throws
                // the clipboard is left empty.
                Clipboard.Clear();
                var ficfc = new Utils.FormItemForClipboardObject();
                ficfc.Cmd = SelectedItem.GenerateCommand();
                if(SelectedItem is FIGraphic) {
                    string gN = (SelectedItem as Forming.FIGraphic).GraphicName;
                    System.Drawing.Image image = context.GetGraphic(gN);
                    if(image == null)
                        throw new Exception(L._("Image for graphic '{0}' is not available", gN));
                    ficfc.hasImage = true;
                    ficfc.Image = image;
                } else if(SelectedItem is FIText) {
                    string fN = (SelectedItem as Forming.FIText).FontName;
                    Fonting.BitFont font = context.GetFont(fN);
                    if(font == null)
                        throw new Exception(L._("Font '{0}' for text is not available", fN));
                    ficfc.hasBitFont = true;
                    ficfc.BitFontBytes = font.GetLPBytes();
                }
                // Mono's clipboard keeps a plain object under no format, so it goes in a DataObject
                // under its type's name, as Windows does itself.
                Clipboard.SetDataObject(new DataObject(typeof(Utils.FormItemForClipboardObject).FullName, ficfc));
                // Raised so the host can re-evaluate CanPaste now that the clipboard holds an
                // item.
                FireCapsChange();
            }
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e) {
            CopySelectedItem();
        }
        public override bool CanPaste() {
            // Any image on the clipboard counts as pasteable, since it can become a new graphic
            // item.
            if(Clipboard.ContainsImage()) {
                return true;
            } else {
                var ido = Clipboard.GetDataObject();
                // The null-conditional covers a clipboard with no data object; anything not of the
                // item type gives null and means no paste.
                var ficfc = ido?.GetData(typeof(Utils.FormItemForClipboardObject)) as Utils.FormItemForClipboardObject;
                return ficfc != null;
            }
        }
        public override void PasteFromClipboard() {
            try {
                PasteFromClipboardUnsafe();
            }
            catch(Exception excunsafe) {
                MessageBox.Show(excunsafe.Message, L._("Error"));
            }
        }
        private void PasteFromClipboardUnsafe() {
            if(Clipboard.ContainsImage()) {
                // A pasted image becomes a new named graphic in the context; names already taken
                // are given to the dialog as occupied.
                var ipo = AskNameDialog.ForGraphic(null);
                ipo.OcupiedNames = context.GraphicNames;
                if(ipo.ShowDialog() == DialogResult.OK) {
                    // The clipboard image is converted through MonoPCX bytes and loaded back
                    // before being stored in the context.
                    var image = MonoPCX.Load(MonoPCX.GetBytes(Clipboard.GetImage()));
                    if(image == null) throw new Exception(L._("Failed to create image from clipboard data"));
                    context.AddGraphic(ipo.GivenName, image);
                    // The graphic is placed at lastClickPoint, the unzoomed point of the last
                    // mouse press on the drawing, or (0, 0) if there has been none.
                    var FIG = new FIGraphic(ipo.GivenName, lastClickPoint);
                    AddGraphicItem(FIG);
                }
            } else {
                var ido = Clipboard.GetDataObject();
                var ficfc = ido.GetData(typeof(Utils.FormItemForClipboardObject)) as Utils.FormItemForClipboardObject;
                if(ficfc == null) {
                    throw new Exception("Paste called without a valid object in clipboard");
                }
                var fi = FormItem.Parse(ficfc.Cmd);
                if(fi == null)
                    throw new Exception(String.Format("Failed to create form item from command: {0}", ficfc.Cmd));
                if(ficfc.hasImage) {
                    var fig = fi as FIGraphic;
                    if(fig == null) throw new Exception("Clipboard object's hasImage flag is up but item is not FIGraphic");
                    // When a graphic of the same name exists, MD5 of the PCX bytes decides:
                    // identical images reuse the existing graphic, different ones need a new name,
                    // and Cancel aborts the whole paste.
                    if(context.GraphicNames.Contains(fig.GraphicName)) {
                        string md1 = Utils.OneStatics.CalcMD5(MonoPCX.GetBytes(context.GetGraphic(fig.GraphicName)));
                        string md2 = Utils.OneStatics.CalcMD5(MonoPCX.GetBytes(ficfc.Image));
                        if(md1 != md2) {
                            var ipo = AskNameDialog.ForGraphic(null);
                            ipo.OcupiedNames = context.GraphicNames;
                            if(ipo.ShowDialog() == DialogResult.OK) {
                                fig.GraphicName = ipo.GivenName;
                                context.AddGraphic(fig.GraphicName, ficfc.Image);
                            } else {
                                return;
                            }
                        }
                    } else {
                        context.AddGraphic(fig.GraphicName, ficfc.Image);
                    }
                } else if(ficfc.hasBitFont) {
                    var fit = fi as FIText;
                    if(fit == null) throw new Exception("Clipboard object's hasBitFont flag is up but item is not FIText");
                    // makeCopy is set when the font is absent from the context or the user chose a
                    // new name for a differing font; an identical font is reused without adding it
                    // again.
                    bool makeCopy = false;
                    if(context.FontNames.Contains(fit.FontName)) {
                        string md1 = Utils.OneStatics.CalcMD5(context.GetFont(fit.FontName).GetLPBytes());
                        string md2 = Utils.OneStatics.CalcMD5(ficfc.BitFontBytes);
                        if(md1 != md2) {
                            var ipo = AskNameDialog.ForFont(null);
                            ipo.OcupiedNames = context.FontNames;
                            if(ipo.ShowDialog() == DialogResult.OK) {
                                fit.FontName = ipo.GivenName;
                                makeCopy = true;
                            } else {
                                return;
                            }
                        }
                    } else {
                        makeCopy = true;
                    }
                    if(makeCopy) {
                        var font = Fonting.BitFont.LoadFromBytes(ficfc.BitFontBytes);
                        if(font == null)
                            throw new Exception("Could not create BitFont from bytes in clipboard");
                        context.AddFont(fit.FontName, font);
                    }
                }
                // The parsed item keeps its own coordinates until it is moved here to the last
                // click point.
                fi.MoveTo(lastClickPoint.X, lastClickPoint.Y);
                form.Items.Add(fi);
                SelectedItem = fi;
                NoteChange(L._("Paste {0} item", fi.Name));
            }
        }

        private void pasteToolStripMenuItem_Click(object sender, EventArgs e) {
            PasteFromClipboard();
        }
        public int ZoomPercent {
            get {
                // Reports the zoom factor as a whole percent, so a factor of 1.5 reads as 150.
                return (int)((_zoomMult * 100));
            }
            set {
                // The setter only resizes the drawing panel to the form size times the factor, so
                // at 150% a 400 by 300 form gives a 600 by 450 panel; callers update labZoom
                // themselves.
                float tZM = value/100.0f;
                if(_zoomMult != tZM) {
                    _zoomMult = tZM;
                    dbpFormDraw.ClientSize = new System.Drawing.Size((int)(form.Size.Width * _zoomMult), (int)(form.Size.Height * _zoomMult));
                }

            }
        }
        FormItem sfi;
        /// <summary>
        /// Selection shared by the drawing, the items list and the property panel; setting it keeps
        /// all three in step.
        /// </summary>
        public Forming.FormItem SelectedItem {
            get { return sfi; }
            set {
                // Setting the same value again does nothing, which stops the list selection and
                // this setter from triggering each other in a loop.
                if(sfi != value) {
                    sfi = value;
                    pep.Item = sfi;
                    if(sfi != null) {
                        // A new item still being drawn is not yet in form.Items, so its index is
                        // -1 and the list selection is left as it is.
                        int index = form.Items.IndexOf(sfi);
                        // Mono's virtual list clears and reselects on Selected = true, raising
                        // SelectedIndexChanged each time, so a selected row is left alone.
                        if(index != -1 && !lvItems.SelectedIndices.Contains(index)) {
                            lvItems.Items[index].Selected = true;
                            lvItems.Invalidate();
                        }
                    } else {
                        lvItems.SelectedIndices.Clear();
                    }
                    dbpFormDraw.Invalidate();
                    lvItems.Invalidate();
                    // Raised so commands that depend on a selection, such as Cut and Copy, are
                    // re-evaluated.
                    FireCapsChange();
                }
            }
        }
        /// <summary>
        /// Recreates the drawing buffer for the form size and resizes the drawing panel
        /// </summary>
        public void FormPanelInternalInvalidate() {
            // bufImg holds the form at unzoomed size; only the panel's client size is scaled by
            // the zoom factor.
            bufImg = new Bitmap(form.Size.Width, form.Size.Height);
            int width  = (int)(bufImg.Width * _zoomMult);
            int height = (int)(bufImg.Height * _zoomMult);
            this.dbpFormDraw.ClientSize = new System.Drawing.Size(width, height);
        }
        Image bufImg;
        /// <summary>
        /// Callback from the property panel after it changed an item, recorded for undo like any
        /// other edit.
        /// </summary>
        public void OnFormItemsPropsChange(FormItem fi) {
            NoteChange(L._("{0} item props change", fi.Name));
            dbpFormDraw.Invalidate();
            lvItems.Invalidate();
        }
        FormItem newFI;
        
        //Add Items
        public void AddGraphicItem(Forming.FIGraphic fig) {
            // Clears any half-drawn item and the selection and resets zoom to 100% before the
            // graphic is added and selected.
            ResetInternals();
            form.Items.Add(fig);
            SelectedItem = fig;
            this.Invalidate();
            NoteChange(L._("Add graphic item"));
        }
        //Form Drawing
        private System.Drawing.Point lastClickPoint;
        /// <summary>
        /// Fixes the point by currect Panel Zoom
        /// </summary>
        private System.Drawing.Point ZoomFix(System.Drawing.Point p) {
            // Turns a panel point into form coordinates by dividing by the zoom factor and
            // truncating, so at 150% the panel point (90, 45) becomes (60, 30).
            var np = new System.Drawing.Point((int)(p.X/_zoomMult), (int)(p.Y/_zoomMult));
            return np;
        }
        
        private void dbpFormDraw_Paint(object sender, PaintEventArgs e) {
            // The whole form is rendered from its items and context on every paint; bufImg is
            // rebuilt only when that image's size differs from it.
            var fipcimg = form.GetImage(context);
            
            if(bufImg.Width != fipcimg.Width || bufImg.Height != fipcimg.Height) {
                bufImg = new System.Drawing.Bitmap(fipcimg.Width, fipcimg.Height);
            }
            
            var dbpFormDrawGraphics = Graphics.FromImage(bufImg);
            dbpFormDrawGraphics.DrawImage(fipcimg,0,0);
            // The item being drawn is not in form.Items yet, so it is drawn here on top of the
            // form image.
            if(newFI != null) {
                newFI.Draw(dbpFormDrawGraphics, form, context);
            }
            if(SelectedItem != null) {
                SelectedItem.DrawSelectBorder(dbpFormDrawGraphics);
            }
            dbpFormDrawGraphics.Dispose();
            
            int width  = (int)(bufImg.Width * _zoomMult);
            int height = (int)(bufImg.Height * _zoomMult);
            
            // Everything is composed at form size and scaled once here to the zoomed panel size.
            e.Graphics.DrawImage(bufImg, 0, 0,width,height);
        }
        
        bool modifiedDuringDrag = false;
        private void dbpFormDraw_MouseDown(object sender, MouseEventArgs e) {
            // All later hit tests and new item anchors use form coordinates, while the context
            // menu below is placed at the raw panel point.
            var curPoint = ZoomFix(e.Location);
            lastClickPoint = curPoint;
            // A right click selects whatever item lies under the point, or none, shows the item
            // menu and prevents any drag.
            if(e.Button == MouseButtons.Right) {
                SelectedItem = form.GetItemSelectedBy(curPoint);
                cmItems.Show(dbpFormDraw, e.Location);
                dragReady = false;
                return;
            }

            if(rbSelectMode.Checked) {
                // An item that is already selected and still under the point stays selected, so it
                // can be dragged even when other items overlap it.
                if(SelectedItem == null || !SelectedItem.IsSelectedBy(curPoint)) {
                    SelectedItem = form.GetItemSelectedBy(curPoint);
                }
            } else if(rbLine.Checked) {
                newFI = new FILine(curPoint);
                (newFI as FILine).StraitLine = false;
            } else if(rbStraightLine.Checked) {
                newFI = new FILine(curPoint);
                (newFI as FILine).StraitLine = true;
            } else if(rbFrameRect.Checked) {
                newFI = new FIFrameRect(curPoint);
            } else if(rbFilledRect.Checked) {
                newFI = new FIFilledRect(curPoint);
            } else if(rbBarCode.Checked) {
                newFI = new FIBarCode(curPoint);
            } else if(rbText.Checked) {
                newFI = new FIText(curPoint);
            }
            // A new item is selected at once, so the property panel shows it while it is being
            // drawn.
            if(newFI != null) {
                SelectedItem = newFI;
            }
            if(SelectedItem != null) {
                modifiedDuringDrag = false;
                // LocationChange is watched only for the length of the press, so MouseUp can tell
                // whether the item actually moved.
                SelectedItem.LocationChange += SelectedItem_LocationChange;
                dragReady = true;
                dragBegun = false;
            } else {
                dragReady = false;
            }
            dbpFormDraw.Invalidate();
        }

        void SelectedItem_LocationChange(FormItem item) {
            modifiedDuringDrag = true;
        }
        
        private void dbpFormDraw_MouseUp(object sender, MouseEventArgs e) {
            // MouseDown subscribed on every press, with or without a drag after it.
            if(SelectedItem != null)
                SelectedItem.LocationChange -= SelectedItem_LocationChange;
            // Without a new item, a Move note is written only if the mouse moved after the press
            // and the item reported a location change, so a plain click adds no undo step.
            if(newFI == null) {
                if(dragBegun) {
                    if(modifiedDuringDrag)
                        NoteChange(L._("Move {0} item", SelectedItem.Name));
                }
            } else {
                // The new item is added to the form only on release, is recorded as created and
                // the tool returns to select mode.
                newFI.Finished();
                form.Items.Add(newFI);
                NoteChange(L._("Create {0} item", newFI.Name));
                newFI = null;
                rbSelectMode.Checked = true;
            }
            dragReady = dragBegun = false;
            dbpFormDraw.Invalidate();
        }
        
        bool dragReady = false;
        bool dragBegun = false;
        private void dbpFormDraw_MouseMove(object sender, MouseEventArgs e) {
            // Moves only count after a press that left an item selected; dragReady is cleared on
            // release and on right clicks.
            if(!dragReady) return;
            var curPoint = ZoomFix(e.Location);
            if(!dragBegun) {
                dragBegun = true;
                // The first move after a press calls Drag with true to start the drag; later moves
                // either reshape the new item through AdjPoint or move the selected one.
                SelectedItem.Drag(curPoint, true);
            } else {
                if(newFI != null) {
                    newFI.AdjPoint(curPoint);
                } else {
                    SelectedItem.Drag(curPoint,false);
                }
            }
            dbpFormDraw.Invalidate();
        }

        private void NoteChange(string descr) {
            // Every completed change goes through here, so urdo gets the current form together
            // with a description of the change.
            urdo.ActionDone(form, descr);
        }

        /// <summary>
        /// The base class takes the form from here when it records undo and redo state.
        /// </summary>
        protected override IMonCloner GetItem() {
            return form;
        }

        protected override void SetItem(IMonCloner item) {
            // A FormDef handed back by undo or redo replaces the current form, with events rewired
            // through SwitchForm.
            var nf = item as FormDef;
            SwitchForm(nf);
        }
    }
}
