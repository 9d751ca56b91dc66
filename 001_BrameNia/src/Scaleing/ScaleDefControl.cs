/*
 * Editor for a scale definition made of a baud rate, a two-character version and a list of IO
 * lines. Each line is an output line, stored as '<' plus its text, or an input line, stored as '>'
 * plus a two-digit timeout and its text. The text may contain data fields in braces. When the
 * caret moves in the hosted WPF box, FromText parses the field under it into the Data group; edits
 * in that group go back into the text through ToText. Apply writes the text back into the list,
 * and saving builds a ScaleDef from the controls for a file or the printer.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using BrameNia.Utils;
using BrameNia.GUI;
using System.Windows.Input;

namespace BrameNia.Scaleing
{
  public partial class ScaleDefControl: EditorControl
  {
    //=========================================================================
    private DataVar cDatVar;
    /// <summary>
    /// Bounds of the content of the braced field under the caret, from just after '{' to the '}'.
    /// Both are -1 when there is no field, and 0 before the first parse.
    /// </summary>
    private int stIx, endIx;
    
    //-------------------------------------------------------------------------
    public ScaleDefControl(ScaleDef scDef, string src):
      base(src)
    {
      InitializeComponent();
      L.LocalizeControlTexts(this);

      // The combo boxes get items and a selection before any line is loaded, because ToText casts
      // their SelectedItem.
      cDatVar = new DataVar( );
      cbType.Items.Add(SfDataType.ASCII);
      cbType.Items.Add(SfDataType.Digits);
      cbType.Items.Add(SfDataType.BCD);
      cbType.SelectedIndex = 0;
      cbPoz.Items.Add(SfPositioning.Normal);
      cbPoz.Items.Add(SfPositioning.Inverted);
      cbPoz.SelectedIndex = 0;

      ftex.TheBox.PreviewMouseUp += new MouseButtonEventHandler(TheBox_PreviewMouseUp);
      ftex.TheBox.KeyUp += new System.Windows.Input.KeyEventHandler(TheBox_KeyUp);
      ftex.TheBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(TheBox_TextChanged);

      SetScaleDef(scDef);
      ActivateUndoRedo(scDef);

      new ControlInPanelCenterer(panCenter, panAll);  
    }

    private void TheBox_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
    {
      FromText();
    }

    //-------------------------------------------------------------------------
    private void TheBox_PreviewMouseUp(object sender, MouseButtonEventArgs e)
    {
      FromText();
    }

    //-------------------------------------------------------------------------
    private void TheBox_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
    {
      // Only text typed by the user is parsed again. Text set by code while the box is unfocused
      // leaves stIx and endIx as they are.
      if (ftex.TheBox.IsFocused) FromText();
    }

    //-------------------------------------------------------------------------
    private void changeEvent(object sender, EventArgs e)
    {
      // While the box has focus, the Data controls are being filled by FromText, so writing them
      // back would loop.
      if (ftex.TheBox.IsFocused) return;
      ToText();
    }

    //-------------------------------------------------------------------------
    private void SetDataVar(DataVar dv)
    {
      nudVar.Value = dv.VarIndex;
      cbType.SelectedItem = dv.DatType;
      cbPoz.SelectedItem = dv.Poz;
      nudDecIx.Value = dv.DecIx;
      tbPtrn.Text = dv.Ptrn;
    }

    //-------------------------------------------------------------------------
    private bool CheckBraks(string txt, int ci, out int stIx, out int endIx)
    {
      // Finds the nearest '{' at or before ci and the next '}' after it. The pair counts only if
      // no other '{' lies between ci and that '}'. For "ab{xy}c" with ci 4 this gives stIx 3 and
      // endIx 5. A caret on the '{' itself, or at the end of the text, finds no field.
      if (ci < txt.Length)
      {
        int ix = txt.LastIndexOf('{', ci);
        if (ix != -1 && ix != ci)
        {
          int ix2 = txt.IndexOf('}', ix);
          if (ix2 != -1 && ix2 >= ci)
          {
            int ix3 = txt.IndexOf('{', ci);
            if (ix3 == -1 || ix3 > ix2)
            {
              stIx = ix + 1; endIx = ix2;
              return true;
            }
          }
        }
      }

      stIx = endIx = -1;
      return false;
    }

    //-------------------------------------------------------------------------
    private int lastCaretIndex;
    private void FromText()
    {
      string s = ftex.TheBox.Text;
      // The caret position is kept so butAddData can insert a new field there.
      lastCaretIndex = ftex.TheBox.CaretIndex;

      if (CheckBraks(s, lastCaretIndex, out stIx, out endIx))
      {
        cDatVar.SetFromString(s.Substring(stIx, endIx - stIx));
        SetDataVar(cDatVar); gbData.Enabled = true; butAddData.Enabled = false;
      }
      else { gbData.Enabled = false; butAddData.Enabled = true; }
    }

    //-------------------------------------------------------------------------
    private void ToText()
    {
      // A found field always has stIx of at least 1, so nothing is written while no field is
      // selected.
      if (stIx < 1) return;

      string s = ftex.TheBox.Text;

      // get from UI
      cDatVar.VarIndex = (int) nudVar.Value;
      cDatVar.DatType = (SfDataType) cbType.SelectedItem;
      cDatVar.Poz = (SfPositioning) cbPoz.SelectedItem;
      cDatVar.DecIx = (int) nudDecIx.Value;
      cDatVar.Ptrn = tbPtrn.Text;

      StringBuilder newStr = new StringBuilder();
      String ss2 = cDatVar.GetStringForm();
      // Keeps the text up to and including '{' and from '}' onward. endIx is then moved so the
      // next edit replaces the new text: "ab{xy}c" with new form "xyz" becomes "ab{xyz}c", and
      // endIx goes from 5 to 6.
      newStr.Append(s.Substring(0, stIx));
      newStr.Append(ss2);
      newStr.Append(s.Substring(endIx));
      ftex.TheBox.Text = newStr.ToString();
      endIx = stIx + ss2.Length;
    }

    private void butFinish_Click(object sender, EventArgs e)
    {
      // An input line stores its timeout as two digits, so a timeout of 5 gives ">05" before the
      // text. SetLine reads the same layout back. ixInLb is the index of the last selected line.
      if (rbInput.Checked)
        lbCmds.Items[ixInLb] = ">" + ((int)nudTimeout.Value).ToString("D2") + ftex.TheBox.Text;
      else
        lbCmds.Items[ixInLb] = "<" + ftex.TheBox.Text;
      SetModified(true);
    }

    private void butNewLine_Click(object sender, EventArgs e)
    {
      // A new line starts as an empty output line and is selected, which loads it into the editor.
      lbCmds.Items.Add("<");
      lbCmds.SelectedIndex = lbCmds.Items.Count - 1;
      SetModified(true);
    }

    private void butDel_Click(object sender, EventArgs e)
    {
      if (lbCmds.SelectedIndices.Count == 1)
      {
        lbCmds.Items.RemoveAt(lbCmds.SelectedIndex);
        // At least one line always remains; after a delete, the first line is selected.
        if (lbCmds.Items.Count == 0) lbCmds.Items.Add("<");
        lbCmds.SelectedIndex = 0; SetModified(true);
      }
    }

    int ixInLb;
    private void lbCmds_SelectedIndexChanged(object sender, EventArgs e)
    {
      string s = lbCmds.SelectedItem as string;
      // SelectedItem is null when nothing is selected, and ixInLb then keeps its earlier value.
      if (s != null)
      {
        ixInLb = lbCmds.SelectedIndex;
        SetLine(s);
      }
    }

    private void SetLine(string ln)
    {
      try
      {
        // An empty line, or a timeout that is missing or not numeric, throws here, and the catch
        // disables the line editor.
        if (ln[0] == '>')
        {
          nudTimeout.Value = short.Parse(ln.Substring(1, 2));
          ftex.TheBox.Text = ln.Substring(3);
          rbInput.Checked = true;
        }
        else
        {
          ftex.TheBox.Text = ln.Substring(1);
          rbOutput.Checked = true;
        }
        gbLineEdit.Enabled = true;
        // A newly selected line starts with the insert point at its start and no field selected.
        lastCaretIndex = 0;
        stIx = endIx = -1; gbData.Enabled = false; butAddData.Enabled = true;
      }
      catch { 
        gbLineEdit.Enabled = false; 
      }
    }

    private void directionChanged(object sender, EventArgs e)
    {
      // Timeout and data fields can be edited only for input lines. This also runs when SetLine
      // sets the radio buttons.
      panInputs.Enabled = rbInput.Checked;
      butAddData.Enabled = true;
      gbData.Enabled = false;
    }

    private void butAddData_Click(object sender, EventArgs e)
    {
      StringBuilder sb = new StringBuilder();
      string curText = ftex.TheBox.Text;
      // Inserts a braced field built from cDatVar's current values at the last caret position, or
      // appends it at the end. With text "ab" and the caret at 1, the result is "a{…}b".
      if (lastCaretIndex < curText.Length)
      {
        sb.Append(curText.Substring(0, lastCaretIndex));
        sb.Append('{'); sb.Append(cDatVar.GetStringForm()); sb.Append('}');
        sb.Append(curText.Substring(lastCaretIndex));
      }
      else
      {
        sb.Append(curText);
        sb.Append('{'); sb.Append(cDatVar.GetStringForm()); sb.Append('}');
      }
      ftex.TheBox.Text = sb.ToString();
    }

    //=================================================
    private ScaleDef GetScaleDefUnsafe()
    {
      ScaleDef scDef = new ScaleDef();
      // Throws if no baud rate is selected or if the version has fewer than two characters. Only
      // the first two characters are kept, so "123" becomes "12". Callers catch the exception.
      scDef.Baud = int.Parse(cbBaud.SelectedItem as String);
      scDef.Version = tbVersion.Text.Substring(0, 2);
      foreach (String s in lbCmds.Items) scDef.Lines.Add(s);
      return scDef;
    }

    //=================================================
    private void SetScaleDef(ScaleDef scDef)
    {
      foreach (String s in scDef.Lines) lbCmds.Items.Add(s);

      cbBaud.SelectedItem = scDef.Baud.ToString();
      tbVersion.Text = scDef.Version;

      if (lbCmds.Items.Count == 0) lbCmds.Items.Add("<");
      lbCmds.SelectedIndex = 0;
    }

    //=================================================
    //=================================================
    public override void New()
    {
      Shell.ScaleEditNew();
    }

    //=================================================
    public override void Open()
    {
      Shell.ScaleOpenDialog();
    }

    //=================================================
    protected override bool Save(string fileName)
    {
      ScaleDef scDef;

      try
      {
        scDef = GetScaleDefUnsafe();
      }
      catch (Exception ex)
      {
        // If the controls don't form a valid definition, nothing is written and the save reports
        // failure.
        MessageBox.Show(ex.Message, L._("Error")); return false;
      }

      if (Shell.SaveDataInFile(fileName, scDef.GetBytes()))
      {
        return true;
      }

      return false;
    }

    //=================================================
    public override bool SaveToFile()
    {
      SaveFileDialog saveFileDialog = new SaveFileDialog();
      saveFileDialog.Filter = Shell.ScaleFilterText;
      // Records the chosen file name and clears the modified flag only after a successful write.
      // Cancelling returns false.
      if (saveFileDialog.ShowDialog() == DialogResult.OK)
        if (Save(saveFileDialog.FileName))
        {
          saveFile = saveFileDialog.FileName;
          SetModified(false); 
          return true;
        }
      return false;
    }

    //=================================================
    public override void SaveOnPrinter()
    {
      // The dialog is filled in with the name last used on the printer.
      using (AskNameDialog nameDlg = AskNameDialog.ForScale(nameOnPrinter))
      if (nameDlg.ShowDialog() == DialogResult.OK)
      {
        try
        {
          // The definition is built first, so a bad version or baud leaves the printer's form as
          // it is. An existing form with the same name is deleted only after the user confirms
          // overriding it.
          ScaleDef scDef = GetScaleDefUnsafe();
          if (LabelPrinter.Inst.Scales.GetNames().Contains(nameDlg.GivenName))
            if (MessageBox.Show(L._("Scale form '{0}' already exists on printer. Override", nameDlg.GivenName), L._("Override scale form"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
              return;
            else 
              LabelPrinter.Inst.Scales.Delete(nameDlg.GivenName);

          LabelPrinter.Inst.Scales.Store(nameDlg.GivenName, scDef);
          nameOnPrinter = nameDlg.GivenName;
          // The printer's stored forms have changed, so the overview is refreshed.
          MainForm.UpdateOverview();
        }
        catch (Exception ex)
        {
          MessageBox.Show(ex.Message, L._("Save failed"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
      }
    }

    //=================================================
     public override string ItemType
    {
      get { return L._("Scale form"); }
    }
  }
}
