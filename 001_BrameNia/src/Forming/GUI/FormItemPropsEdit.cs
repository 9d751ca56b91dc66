/*
 * Base control for editing a form item's properties. SetFormItem loads an item through the
 * overridable SetFormItemInternal with event firing switched off, so control updates made while
 * loading don't raise PropsChanged. Afterwards FirePropsChangedEvent notifies subscribers.
 * fireEvents starts false, so nothing fires before the first SetFormItem call.
 */
using System.Runtime.CompilerServices;
using System.Windows.Forms;


namespace BrameNia.Forming.GUI
{
  public partial class FormItemPropsEdit : UserControl
  {
    //==========================================================================
    private FormItemPropsChangeHandler l;
    private bool fireEvents;

    //==========================================================================
    public FormItemPropsEdit()
    {
      InitializeComponent();
    }

    //==========================================================================
    public void SetFormItem(FormItem fi)
    {
      fireEvents = false;
      SetFormItemInternal(fi);
      fireEvents = true;
    }

    //==========================================================================
    protected virtual void SetFormItemInternal(FormItem fi)
    {

    }

    //==========================================================================
    public event FormItemPropsChangeHandler PropsChanged
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add { l += value; }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove { l -= value; }
    }

    public void FirePropsChangedEvent(FormItem fi)
    {
      // Calls the handlers with the changed item only when firing is switched on and at least one
      // handler is subscribed.
      if (fireEvents && l != null) l(fi);
    }
  }
}
