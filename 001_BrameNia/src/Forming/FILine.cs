using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using BrameNia.Utils;

namespace BrameNia.Forming
{
    /// <summary>
    /// A line in a form definition
    /// </summary>
    public class FILine : FormItemTwoPoints, IColored, IThick
    {
        /// <summary>
        /// Kind that this form item is
        /// </summary>
        public override FormItemKind Kind
        {
            get
            {
                return FormItemKind.Line;
            }
        }

        /// <summary>
        /// Name of this form item
        /// </summary>
        public override string Name
        {
            get { return L._("Line");  }
        }

        /// <summary>
        /// Display colors, # is the index into the LineColors array. The color to use is shown
        /// below
        /// </summary>
        static String[] LineColorCodes = { "", // Black
                                             "W", // White
                                             "E" // XOR
                                         };
        /// <summary>
        /// This pen is shared by every line, and Draw resets its color and width before each use,
        /// so drawing must stay on one thread.
        /// </summary>
        static Pen pen = new Pen(Color.Azure);

        public FormItemColor FIColor
        {
            get
            {
                // The getter only accepts a code present in the table; a color letter read from a
                // command that is not listed makes it throw.
                for (int i = 0; i < LineColorCodes.Length; i++)
                {
                    if (_color == LineColorCodes[i])
                        return (FormItemColor)i;
                }
                throw new ArgumentException(L._("Internal argument exception"));
            }
            set
            {
                _color = LineColorCodes[(int)value];
                FirePropertyChangeEvent();
            }
        }
        private string _color;

        /// <summary>
        /// Line thickness
        /// </summary>

        public int Thickness
        {
            get { return thickness; }
            set
            {
                thickness = value;
                FirePropertyChangeEvent();
            }
        }
        /// <summary>
        /// How thik is the line
        /// </summary>
        private int thickness;

        public override string PrimeValue
        {
            get { return L._("Thickness = {0}", thickness); }
        }

        /// <summary>
        /// A form line whose parameters come from a command
        /// </summary>
        /// <param name="cmdArgs">Command, not including LS or color code</param>
        public FILine(string cmdArgs)
        {
            // Black is set first so a command with no leading color letter leaves the empty code,
            // which is the code for Black.
            FIColor = FormItemColor.Black;
            // A leading non-digit is taken as the color code and cut off before splitting; an
            // empty cmdArgs throws here on the index.
            if (!char.IsDigit(cmdArgs[0]))
            {
                _color = cmdArgs[0].ToString();
                cmdArgs = cmdArgs.Substring(1);
            }
            // Expects exactly five numbers in the order x1,y1,thickness,x2,y2, the same order
            // GenerateCommand writes them.
            String[] args = cmdArgs.Split(',');
            if (args.Length != 5)
                throw new ArgumentException(L._("Arguments not valid for Line: {0}", cmdArgs));
            POne.X = int.Parse(args[0]);
            POne.Y = int.Parse(args[1]);
            Thickness = int.Parse(args[2]);
            PTwo.X = int.Parse(args[3]);
            PTwo.Y = int.Parse(args[4]);
        }

        /// <summary>
        /// A new line, from the given point to the same point
        /// </summary>
        /// <param name="p">Initial line location</param>
        public FILine(Point p)
        {
            // A new line starts with zero length, and AdjPoint then stretches PTwo as the pointer
            // moves.
            POne.X = PTwo.X = p.X;
            POne.Y = PTwo.Y = p.Y;
            Thickness = 4;
            FIColor = FormItemColor.Black;
        }

        /// <summary>
        /// Should the line be strait when adjusted? i.e. vertical or horizontal
        /// </summary>
        public bool StraitLine { get; set; }

        /// <summary>
        /// Adjust the stop point of a line while the user is laying it out
        /// </summary>
        /// <param name="p">New point</param>
        public override void AdjPoint(Point p)
        {
            if (StraitLine)
            {
                // Whichever axis the pointer moved further along decides the direction: a move of
                // (50,-10) gives a horizontal line at POne.Y, and equal distances give a vertical
                // one.
                int xDif = p.X - POne.X;
                int yDif = p.Y - POne.Y;


                if (xDif < 0)
                    xDif = -xDif;
                if (yDif < 0)
                    yDif = -yDif;
                if (xDif > yDif)
                {   // Horisontalish line
                    PTwo.X = p.X;
                    PTwo.Y = POne.Y;
                }
                else
                {
                    PTwo.Y = p.Y;
                    PTwo.X = POne.X;
                }

                FireLocationChangeEvent();
            }
            else
                base.AdjPoint(p);
        }
        

        /// <summary>
        /// Draw the line at its location
        /// </summary>
        public override void Draw(Graphics g, FormDef form, FormContext context)
        {

            // XOR has no screen equivalent here and is drawn in black like a normal line.
            switch (FIColor)
            {
                case FormItemColor.Black:
                case FormItemColor.XOR:
                    pen.Color = Color.Black;
                    break;
                case FormItemColor.White:
                    pen.Color = Color.White;
                    break;
            }
            pen.Width = thickness;
            g.DrawLine(pen, POne.X, POne.Y, PTwo.X, PTwo.Y);
        }

        /// <summary>
        /// Draw rect for a line
        /// </summary>
        public override Rectangle DrawRect
        {
            get
            {
                _drawRect = RectFromPoints(POne.X, POne.Y, PTwo.X, PTwo.Y);
                // A bit larger because of lines width
                int widthH = thickness / 2 + 2;
                _drawRect.X -= widthH;
                _drawRect.Y -= widthH;
                _drawRect.Width += widthH * 2;
                _drawRect.Height += widthH * 2;
                return _drawRect;
            }
        }
        private Rectangle _drawRect;

        /// <summary>
        /// The color code goes right after "LS" and black adds nothing, so the output parses back
        /// through the string constructor.
        /// </summary>
        public override string GenerateCommand()
        {
            return "LS" + _color + Joiner.CommaJoin(POne.X, POne.Y,
                thickness, PTwo.X, PTwo.Y);
        }

    }
}
