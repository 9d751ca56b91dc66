/*
 * A form item drawn as a filled rectangle between two corner points, with a colour kept as a
 * one-character code. Items are built either at a clicked point or from command text.
 * GenerateCommand writes the same text back out.
 */
using System;
using System.Drawing;
using BrameNia.Utils;

namespace BrameNia.Forming
{
   public class FIFilledRect : FormItemTwoPoints, IColored
   {
      /// <summary>
      /// A FormItemColor value is an index into this array, so the enum order and this order must
      /// stay in step.
      /// </summary>
      static char[] FilledRectColorCodes = { 'O', 'W', 'E' };

      char _color;

      public override FormItemKind Kind
      {
         get { return FormItemKind.Rect; }
      }

      public override string Name
      {
         get { return L._("Rectangle"); }
      }

      public FormItemColor FIColor
      {
         get 
         {
            // If _color is not one of the three codes, this throws. A parsed command with an
            // unknown first character fails only here, when Draw or PrimeValue reads the colour.
            for (int i = 0; i < FilledRectColorCodes.Length; i++)
            {
               if (_color == FilledRectColorCodes[i])
                  return (FormItemColor)i;
            }

            throw new ArgumentException(L._("Internal argument exception"));
         }
         set 
         { 
            // A value outside the array's range throws IndexOutOfRangeException here.
            _color = FilledRectColorCodes[(int)value];
            FirePropertyChangeEvent();
         }
      }

      public override string PrimeValue
      {
         get { return "CC=" + FilledRectColorCodes[(int)FIColor]; }
      }

      public FIFilledRect(Point p)
      {
         POne.X = PTwo.X = p.X;
         POne.Y = PTwo.Y = p.Y;

         // A new rectangle starts 5 units wide and 5 high from the clicked point.
         PTwo.X += 5;
         PTwo.Y += 5;
         FIColor = FormItemColor.Black;
      }

      public FIFilledRect(string cmdArgs)
      {
         // The argument starts with the colour code and then gives x,y,width,height. An empty
         // string throws here. For example, "O10,20,30,40" gives POne (10,20) and PTwo (40,60).
         _color = cmdArgs[0];
         string rest = cmdArgs.Substring(1); 
         string[] commas = rest.Split(',');
         if (commas.Length != 4) throw new ArgumentException(L._("Arguments not valid for a Filled Rect: {0}", cmdArgs));
         POne.X = int.Parse(commas[0]);
         POne.Y = int.Parse(commas[1]);
         PTwo.X = POne.X + int.Parse(commas[2]);
         PTwo.Y = POne.Y + int.Parse(commas[3]);
      }

      public override void Draw(Graphics g, FormDef form, FormContext context)
      {
         Rectangle toDraw = RectFromPoints(POne.X, POne.Y, PTwo.X, PTwo.Y);

         switch (FIColor)
         {
            case FormItemColor.Black:
            // XOR is shown as black in the preview. Any other colour value draws nothing.
            case FormItemColor.XOR:
               g.FillRectangle(Brushes.Black, toDraw);
               break;
            case FormItemColor.White:
               g.FillRectangle(Brushes.White, toDraw);
               break;
            default:
               break;
         }
      }

      public override Rectangle DrawRect
      {
         get
         {
            return RectFromPoints(POne.X, POne.Y, PTwo.X, PTwo.Y);
         }
      }

      public override string GenerateCommand()
      {
         Rectangle da = DrawRect;
         // Uses _color as stored, so the code from a parsed command is written back unchanged.
         return "L" + _color + Joiner.CommaJoin(da.Left, da.Top, da.Width, da.Height);
      }
   }
}
