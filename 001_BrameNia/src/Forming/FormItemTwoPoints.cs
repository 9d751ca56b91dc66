using System.Drawing;

namespace BrameNia.Forming
{
    /// <summary>
    /// Any form item that has two points.
    /// </summary>
    abstract public class FormItemTwoPoints : FormItem
    {
        public Point POne; // A line's two points
        public Point PTwo;

        /// <summary>
        /// Move the picture to a new position
        /// </summary>
        /// <param name="x">X location to move to</param>
        /// <param name="y">Y location to move to</param>
        public override void MoveTo(int x, int y)
        {
            // Move by difference between location to move to, and item top left
            int xd = x - POne.X;
            // Moving uses POne as the anchor, so after the move POne sits exactly at (x, y) and
            // PTwo keeps its offset from it.
            int yd = y - POne.Y;
            MoveWith(xd, yd);
        }

        /// <summary>
        /// Move the picture by an amount
        /// </summary>
        /// <param name="x">X location to move by</param>
        /// <param name="y">Y location to move by</param>
        protected override void MoveWith(int x, int y)
        {
            // Both points shift by the same amount, so length and direction stay unchanged.
            POne.X += x;
            POne.Y += y;
            PTwo.X += x;
            PTwo.Y += y;

            FireLocationChangeEvent();
        }

        /// <summary>
        /// Only the second point follows the pointer while laying out; POne stays where the item
        /// was started.
        /// </summary>
        public override void AdjPoint(Point p)
        {
            PTwo = p;
            FireLocationChangeEvent();
        }

        /// <summary>
        /// Builds a rectangle from two corners given in any order, swapping coordinates so width
        /// and height are never negative; for (10,40) and (30,5) it gives X=10, Y=5, width 20,
        /// height 35.
        /// </summary>
        public static Rectangle RectFromPoints(int x1, int y1, int x2, int y2)
        {
            if (x1 > x2)
            {
                int t = x1;
                x1 = x2;
                x2 = t;
            }
            if (y1 > y2) {
                int t = y1;
                y1 = y2;
                y2 = t;
            }
            return new Rectangle( 
                x1,y1,
                x2 - x1, y2 - y1);
        }
    }
}
