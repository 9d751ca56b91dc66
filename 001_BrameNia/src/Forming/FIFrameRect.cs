/*
 * Represents a rectangular frame between two corner points with a line thickness, read from and
 * written to a five-field command that begins with X, and drawn as nested one-pixel outlines.
 */
using System;
using System.Drawing;
using System.Xml.Serialization;
using BrameNia.Utils;

namespace BrameNia.Forming
{
    public class FIFrameRect : FormItemTwoPoints, IThick
    {
        protected int thickness;

        public override FormItemKind Kind { get { return FormItemKind.Frame; } }
        public override string Name { get { return L._("Frame"); } }
        #region Properties and Constance
        public int Thickness 
        {
            get { return thickness; }
            set
            {
                // The constructors set the field directly and fire no event; only this setter
                // notifies listeners.
                thickness = value;
                FirePropertyChangeEvent();
            }
        }
        public override string PrimeValue { get { return L._("Thickness = {0}", thickness); } }
        #endregion

        /// <summary>
        /// Starts as a 5 by 5 box from the given point with thickness 4.
        /// </summary>
        public FIFrameRect(Point p)
        {
            POne.X = PTwo.X = p.X;
            POne.Y = PTwo.Y = p.Y;
            PTwo.X += 5;
            PTwo.Y += 5;
            thickness = 4;
        }

        /// <summary>
        /// Fields are x1, y1, thickness, x2, y2, the same order GenerateCommand writes; any count
        /// other than five throws.
        /// </summary>
        public FIFrameRect(string cmdArgs)
        {
            string[] pp = cmdArgs.Split(new char[] { ','});
            if (pp.Length != 5)
            {
                throw new ArgumentException(L._("Arguments not valid for a Frame Rect: {0}", cmdArgs));
            }
            POne.X = int.Parse(pp[0]);
            POne.Y = int.Parse(pp[1]);
            thickness = int.Parse(pp[2]);
            PTwo.X = int.Parse(pp[3]);
            PTwo.Y = int.Parse(pp[4]);
        }

        public override void Draw(System.Drawing.Graphics g, FormDef form, FormContext context)
        {
            Rectangle r = RectFromPoints(POne.X, POne.Y, PTwo.X, PTwo.Y);
            g.DrawRectangle(Pens.Black, r);
            // Each pass insets the outline by one pixel on every side. Example: thickness 4 on a
            // 20 by 10 rectangle draws 20x10, 18x8, 16x6 and 14x4, while thickness 0 or 1 draws
            // only the outer line.
            for (int i = 1; i < thickness; i++)
            {
                r.X += 1; r.Y += 1; r.Width -= 2; r.Height -= 2;
                g.DrawRectangle(Pens.Black, r);
            }
        }

        public override System.Drawing.Rectangle DrawRect
        {
            get { return RectFromPoints(POne.X, POne.Y, PTwo.X, PTwo.Y); }
        }

        public override string GenerateCommand()
        {
            Rectangle rr = RectFromPoints(POne.X, POne.Y, PTwo.X, PTwo.Y);
            // The corners come from the rectangle that RectFromPoints builds and are written as
            // left, top, thickness, right, bottom.
            return "X" + Joiner.CommaJoin(rr.Left, rr.Top, thickness, rr.Right, rr.Bottom);
        }
    }
}
