using System.Drawing;

namespace BrameNia.Forming
{
   /// <summary>
   /// A form item placed by one point, PTop.
   /// </summary>
   public abstract class FormItemOnePoint : FormItem
   {
      public Point PTop;

      public override void MoveTo(int x, int y)
      {
         MoveWith(x - PTop.X, y - PTop.Y);
      }

      protected override void MoveWith(int x, int y)
      {
         PTop.Offset(x, y);
         FireLocationChangeEvent();
      }

      /// <summary>
      /// A new one-point item follows the pointer while it is laid out.
      /// </summary>
      public override void AdjPoint(Point p)
      {
         MoveTo(p.X, p.Y);
      }
   }
}
