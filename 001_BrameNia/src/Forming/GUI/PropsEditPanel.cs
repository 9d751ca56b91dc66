/*
 * A panel that shows at most one property editor, the one for the selected form item. The
 * constructor builds the four editors once and routes each one's PropsChanged to the given
 * handler. The Item setter removes the current editor, picks a new one by item kind, fills it and
 * places it at the top-left. Line, Rect and Frame items share one editor.
 */
using System.Drawing;
using System.Windows.Forms;
using BrameNia.Data;


namespace BrameNia.Forming.GUI
{
    internal class PropsEditPanel : Panel
    {
        FITextPropsEdit textpe;
        FITCPropsEdit tcpe;
        FIBarCodePropsEdit bcodepe;
        FIGraphicsPropsEdit grpe;

        public PropsEditPanel(FormContext formContext, FormItemPropsChangeHandler fipch)
        {
            textpe = new FITextPropsEdit(formContext);
            textpe.PropsChanged += fipch.Invoke;
            tcpe = new FITCPropsEdit();
            tcpe.PropsChanged += fipch.Invoke;
            bcodepe = new FIBarCodePropsEdit();
            bcodepe.PropsChanged += fipch.Invoke;
            grpe = new FIGraphicsPropsEdit(formContext);
            grpe.PropsChanged += fipch.Invoke;
        }

        public FormItem Item
        {
            set
            {
                // The setter leaves at most one child, so removing index 0 empties the panel;
                // scrolling is switched off while it is empty.
                if (this.Controls.Count > 0)
                {
                    this.Controls.RemoveAt(0);
                    AutoScroll = false;
                }
                // A null item leaves the panel empty.
                if (value == null) return;
                FormItemPropsEdit pe = null;
                switch(value.Kind)
                {
                    case FormItemKind.Text:
                        pe = textpe;
                        break;
                    case FormItemKind.Line:
                    case FormItemKind.Rect:
                    case FormItemKind.Frame:
                        pe = tcpe;
                        break;
                    case FormItemKind.BarCode:
                        pe = bcodepe;
                        break;
                    case FormItemKind.Graphic:
                        pe = grpe;
                        break;
                    // Kinds with no editor also leave the panel empty.
                    default:
                        pe = null;
                        break;
                }
                if (pe != null)
                {
                    pe.Location= Point.Empty;
                    // The editor is filled before it is sized to the panel and added, and
                    // AutoScroll lets the panel scroll if the editor's content is larger.
                    pe.SetFormItem(value);
                    pe.ClientSize = this.ClientSize;
                    Controls.Add(pe);
                    AutoScroll = true;
                }
            }
        }
    }
}
