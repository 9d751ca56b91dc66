using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;

namespace BrameNia.Forming
{
   /// <summary>
   /// One item of a label form: it parses from and writes back to its printer command, draws
   /// itself and moves. Subclasses fire LocationChange and PropertyChange on every change.
   /// </summary>
   public abstract class FormItem
   {
      public delegate void LocationChangeHandler(FormItem item);
      public delegate void PropertyChangeHandler(FormItem item);

      public event LocationChangeHandler LocationChange;
      public event PropertyChangeHandler PropertyChange;

      public abstract FormItemKind Kind { get; }
      public abstract string Name { get; }
      public abstract string PrimeValue { get; }
      public abstract Rectangle DrawRect { get; }

      public abstract string GenerateCommand();
      public abstract void Draw(Graphics g, FormDef form, FormContext context);
      public abstract void MoveTo(int x, int y);
      protected abstract void MoveWith(int x, int y);

      /// <summary>
      /// Follows the pointer while a new item is laid out.
      /// </summary>
      public abstract void AdjPoint(Point p);

      protected void FireLocationChangeEvent()
      {
         if (LocationChange != null)
            LocationChange(this);
      }

      protected void FirePropertyChangeEvent()
      {
         if (PropertyChange != null)
            PropertyChange(this);
      }

      public bool IsSelectedBy(Point p)
      {
         return DrawRect.Contains(p);
      }

      private Point dragLast;

      /// <summary>
      /// begin only takes the grab point; later calls move the item by the pointer's travel, so
      /// the grab point stays at the same place on the item.
      /// </summary>
      public void Drag(Point p, bool begin)
      {
         if (!begin)
            MoveWith(p.X - dragLast.X, p.Y - dragLast.Y);
         dragLast = p;
      }

      /// <summary>
      /// Called once a new item has been laid out with the pointer, before it joins the form.
      /// </summary>
      public virtual void Finished()
      {
      }

      public void DrawSelectBorder(Graphics g)
      {
         using (Pen pen = new Pen(Color.Red))
         {
            pen.DashStyle = DashStyle.Dash;
            Rectangle r = DrawRect;
            r.Inflate(2, 2);
            g.DrawRectangle(pen, r);
         }
      }

      /// <summary>
      /// Splits command arguments at the commas outside quotes. A quoted part keeps its quotes
      /// and its commas, and a backslash inside quotes keeps the next character, so
      /// 1,"a,\"b",V1 gives 1 | "a,\"b" | V1.
      /// </summary>
      public static string[] SplitCommand(string cmd)
      {
         List<string> fields = new List<string>();
         StringBuilder sb = new StringBuilder();
         bool quoted = false;
         for (int i = 0; i < cmd.Length; i++)
         {
            char c = cmd[i];
            if (c == ',' && !quoted)
            {
               fields.Add(sb.ToString());
               sb.Length = 0;
               continue;
            }
            sb.Append(c);
            if (c == '"')
               quoted = !quoted;
            else if (c == '\\' && quoted && i + 1 < cmd.Length)
               sb.Append(cmd[++i]);
         }
         fields.Add(sb.ToString());
         return fields.ToArray();
      }

      /// <summary>
      /// Makes the item of one command, or returns null when the command is not an item.
      /// </summary>
      public static FormItem Parse(string cmd)
      {
         FormDef form = new FormDef();
         FormParser.ParseItemLines(form, new string[] { cmd });
         if (form.Items.Count != 1)
            return null;
         FormItem fi = form.Items[0];
         // Removing it drops the scratch form's handlers from the item.
         form.Items.Remove(fi);
         return fi;
      }
   }
}
