using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using BrameNia.Utils;

namespace BrameNia.Forming
{
   /// <summary>
   /// A label form: its printer settings, variables and items. XmlSerializer (the .fwc file, through
   /// FormSavePack) takes the settings as they are and the variables and items as their printer
   /// commands in Commands.
   /// </summary>
   public class FormDef : IMonCloner
   {
      public delegate void FormChangeHandler();
      public delegate void VarValueChangedHandler();

      public event FormChangeHandler ItemAdded, ItemRemoved, VarAdded, VarRemoved, SizeChanged;
      /// <summary>
      /// Raised after any change of the settings, lists, items or variable values.
      /// </summary>
      public event FormChangeHandler Modified;
      public event VarValueChangedHandler VarValueChanged;

      // The defaults make printer bytes for the default model: 50 x 30 mm at 8 dots per mm, code
      // page 437 (I8,0,001).
      Size size = new Size(400, 240);
      int gap = 24, codePage, printDensity = 10;
      string dateFormat = "DD.MN.Y2", timeFormat = "H:M";
      PrintDirection printDirection = PrintDirection.Normal;
      Point offsetPoint = Point.Empty;
      Encoding textEncoding = Encoding.ASCII;

      public FormDef()
      {
         Items = new EventSendingList<FormItem>();
         Vars = new EventSendingList<FormVar>();
         Items.ItemAdded += OnItemAdded;
         Items.ItemRemoved += OnItemRemoved;
         Vars.ItemAdded += OnVarAdded;
         Vars.ItemRemoved += OnVarRemoved;
         CodePage = 437;
      }

      #region Settings

      public Size Size
      {
         get { return size; }
         set
         {
            if (size == value) return;
            size = value;
            Fire(SizeChanged);
         }
      }

      public int Gap { get { return gap; } set { Set(ref gap, value); } }

      /// <summary>
      /// Setting it also sets TextEncoding to that code page's encoding where there is one.
      /// </summary>
      public int CodePage
      {
         get { return codePage; }
         set
         {
            try
            {
               textEncoding = OneStatics.GetEncoding(value);
            }
            catch
            {
            }
            Set(ref codePage, value);
         }
      }

      [XmlIgnore]
      public Encoding TextEncoding { get { return textEncoding; } set { Set(ref textEncoding, value); } }

      public string DateFormat { get { return dateFormat; } set { Set(ref dateFormat, value); } }
      public string TimeFormat { get { return timeFormat; } set { Set(ref timeFormat, value); } }
      public int PrintDensity { get { return printDensity; } set { Set(ref printDensity, value); } }
      public PrintDirection PrintDirection { get { return printDirection; } set { Set(ref printDirection, value); } }
      public Point OffsetPoint { get { return offsetPoint; } set { Set(ref offsetPoint, value); } }

      void Set<T>(ref T field, T value)
      {
         if (EqualityComparer<T>.Default.Equals(field, value)) return;
         field = value;
         Fire(null);
      }

      /// <summary>
      /// Raises the given event, if any, and then Modified.
      /// </summary>
      void Fire(FormChangeHandler h)
      {
         if (h != null) h();
         if (Modified != null) Modified();
      }

      #endregion

      #region Items and variables

      [XmlIgnore]
      public EventSendingList<FormItem> Items { get; private set; }

      [XmlIgnore]
      public EventSendingList<FormVar> Vars { get; private set; }

      /// <summary>
      /// The variables' and then the items' commands. Setting it replaces both lists by the
      /// parsed commands.
      /// </summary>
      [XmlArrayItem("Cmd")]
      public string[] Commands
      {
         get
         {
            return Vars.Select(v => v.GenerateCommand()).Concat(Items.Select(i => i.GenerateCommand())).ToArray();
         }
         set
         {
            Items.Clear();
            Vars.Clear();
            FormParser.ParseItemLines(this, value);
         }
      }

      void OnItemAdded(FormItem fi, EventSendingListItemsEvent e)
      {
         fi.LocationChange += OnItemChange;
         fi.PropertyChange += OnItemChange;
         Fire(ItemAdded);
      }

      void OnItemRemoved(FormItem fi, EventSendingListItemsEvent e)
      {
         fi.LocationChange -= OnItemChange;
         fi.PropertyChange -= OnItemChange;
         Fire(ItemRemoved);
      }

      void OnItemChange(FormItem fi)
      {
         Fire(null);
      }

      void OnVarAdded(FormVar v, EventSendingListItemsEvent e)
      {
         v.ValueChanged += OnVarValueChanged;
         Fire(VarAdded);
      }

      void OnVarRemoved(FormVar v, EventSendingListItemsEvent e)
      {
         v.ValueChanged -= OnVarValueChanged;
         Fire(VarRemoved);
      }

      void OnVarValueChanged(FormVar v)
      {
         if (VarValueChanged != null) VarValueChanged();
         Fire(null);
      }

      #endregion

      /// <summary>
      /// The label drawn on white at its size, the items in their order.
      /// </summary>
      public Image GetImage(FormContext context)
      {
         Bitmap bmp = new Bitmap(System.Math.Max(size.Width, 1), System.Math.Max(size.Height, 1));
         using (Graphics g = Graphics.FromImage(bmp))
         {
            g.Clear(Color.White);
            foreach (FormItem fi in Items)
            {
               try
               {
                  fi.Draw(g, this, context);
               }
               catch
               {
                  // An item that cannot draw itself shows as an orange box, like a missing font.
                  g.FillRectangle(Brushes.Orange, fi.DrawRect);
               }
            }
         }
         return bmp;
      }

      /// <summary>
      /// The topmost item, the last one drawn, under the point; null if none.
      /// </summary>
      public FormItem GetItemSelectedBy(Point p)
      {
         for (int i = Items.Count - 1; i >= 0; i--)
            if (Items[i].IsSelectedBy(p))
               return Items[i];
         return null;
      }

      #region Variable helpers

      /// <summary>
      /// By name, such as "V1" or "C0"; null if there is none.
      /// </summary>
      public FormVar GetVarByName(string name)
      {
         return Vars.FirstOrDefault(v => v.Name == name);
      }

      public FormVar GetVarByPrompt(string prompt)
      {
         return Vars.FirstOrDefault(v => v.Prompt == prompt);
      }

      public string[] GetVarPrompts()
      {
         return Vars.Select(v => v.Prompt).ToArray();
      }

      /// <summary>
      /// Each prompt with its variable's value, as the printer asks for them.
      /// </summary>
      public Dictionary<string, string> GetVarsPromptValueDict()
      {
         Dictionary<string, string> d = new Dictionary<string, string>();
         foreach (FormVar v in Vars)
            d[v.Prompt] = v.Value;
         return d;
      }

      public FVCnt[] GetAllCntVars()
      {
         return Vars.OfType<FVCnt>().ToArray();
      }

      public FVStr[] GetAllStrVars()
      {
         return Vars.OfType<FVStr>().ToArray();
      }

      /// <summary>
      /// A counter in the lowest free counter slot; it is not added to Vars.
      /// </summary>
      public FVCnt NewCntVar()
      {
         return new FVCnt(FreeSlot<FVCnt>());
      }

      /// <summary>
      /// A string variable in the lowest free string slot; it is not added to Vars.
      /// </summary>
      public FVStr NewStrVar()
      {
         return new FVStr(FreeSlot<FVStr>());
      }

      int FreeSlot<T>() where T : FormVar
      {
         int n = 0;
         while (Vars.Any(v => v is T && v.Slot == n))
            n++;
         return n;
      }

      #endregion

      #region Fonts and graphics used

      /// <summary>
      /// The fonts the texts use, each once, without the stock fonts: FormContext names those by
      /// their number, 1 up to nine (LPCaps.SetStockFonts), and the printer holds them already.
      /// </summary>
      public string[] UsedFontNames()
      {
         return Items.OfType<FIText>().Select(t => t.FontName)
            .Where(n => !(n.Length == 1 && n[0] >= '1' && n[0] <= '9')).Distinct().ToArray();
      }

      public string[] UsedGraphicNames()
      {
         return Items.OfType<FIGraphic>().Select(g => g.GraphicName).Distinct().ToArray();
      }

      public void RenameUsedFont(string oldName, string newName)
      {
         foreach (FIText t in Items.OfType<FIText>().Where(t => t.FontName == oldName))
            t.FontName = newName;
      }

      public void RenameUsedGraphic(string oldName, string newName)
      {
         foreach (FIGraphic g in Items.OfType<FIGraphic>().Where(g => g.GraphicName == oldName))
            g.GraphicName = newName;
      }

      #endregion

      /// <summary>
      /// A copy that shares no item, variable or handler with this form; the variables keep
      /// their values.
      /// </summary>
      public IMonCloner Clone()
      {
         FormDef f = new FormDef();
         f.size = size;
         f.gap = gap;
         f.codePage = codePage;
         f.textEncoding = textEncoding;
         f.dateFormat = dateFormat;
         f.timeFormat = timeFormat;
         f.printDensity = printDensity;
         f.printDirection = printDirection;
         f.offsetPoint = offsetPoint;
         f.Commands = Commands;
         for (int i = 0; i < f.Vars.Count && i < Vars.Count; i++)
         {
            try
            {
               f.Vars[i].Value = Vars[i].Value;
            }
            catch
            {
               // A value its own setter refuses (a slot number longer than the length) stays
               // as parsed.
            }
         }
         return f;
      }
   }
}
