using System;
using System.Drawing;
using BrameNia.Utils;

namespace BrameNia.Forming
{
   /// <summary>
   /// A graphic stored on the printer, printed by GGx,y,"name" with its top left corner at PTop.
   /// </summary>
   public class FIGraphic : FormItemOnePoint
   {
      string graphicName;
      // The size of the image last drawn; a missing graphic shows as a 40x20 orange box.
      Size size = new Size(40, 20);

      public override FormItemKind Kind { get { return FormItemKind.Graphic; } }
      public override string Name { get { return L._("Graphic"); } }
      public override string PrimeValue { get { return graphicName; } }

      public string GraphicName
      {
         get { return graphicName; }
         set
         {
            graphicName = value;
            FirePropertyChangeEvent();
         }
      }

      /// <summary>
      /// From the arguments of a GG command: x,y,"name".
      /// </summary>
      public FIGraphic(string cmdArgs)
      {
         string[] args = SplitCommand(cmdArgs);
         if (args.Length != 3)
            throw new ArgumentException(L._("Arguments not valid for Graphic: {0}", cmdArgs));
         PTop.X = int.Parse(args[0]);
         PTop.Y = int.Parse(args[1]);
         graphicName = args[2].Trim('"');
      }

      public FIGraphic(string name, Point p)
      {
         graphicName = name;
         PTop = p;
      }

      public override Rectangle DrawRect
      {
         get { return new Rectangle(PTop, size); }
      }

      public override void Draw(Graphics g, FormDef form, FormContext context)
      {
         Image img = null;
         try
         {
            img = context.GetGraphic(graphicName);
         }
         catch
         {
         }
         if (img == null)
         {
            size = new Size(40, 20);
            g.FillRectangle(Brushes.Orange, DrawRect);
         }
         else
         {
            size = img.Size;
            // The rectangle keeps one image pixel per label dot whatever the image's resolution.
            g.DrawImage(img, DrawRect);
         }
      }

      public override string GenerateCommand()
      {
         return "GG" + Joiner.CommaJoin(PTop.X, PTop.Y, "\"" + graphicName + "\"");
      }
   }
}
