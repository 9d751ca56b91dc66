/*
 * Represents a bar code placed on a form at one anchor point, read from and written back to a
 * comma-separated command that begins with B. Drawing is lazy: the image is rebuilt only when the
 * recreate flag is set, and any property change sets it, including value changes of the form
 * variables the data refers to. To build the image, the data text is parsed against the form,
 * rendered by the drawing engine as an unrotated command at the origin, then rotated, and the draw
 * rectangle is recomputed around the anchor. A failed render leaves a null image, which is drawn
 * as an orange placeholder.
 */
using System;
using System.Drawing;
using System.Xml.Serialization;
using BrameNia.Utils;
using BrameNia.Fonting;

namespace BrameNia.Forming
{
    public class FIBarCode : FormItemOnePoint
    {
        /// <summary>
        /// Width of the orange placeholder shown when rendering fails; its height follows Height.
        /// </summary>
        private const int FailedBCImgWidth = 30;
        /// <summary>
        /// Orientation is stored as the command's digit character, and each step from '0' is one
        /// quarter turn.
        /// </summary>
        char orientation;
        public int ThinStripWidth, WideStripWidth, Height;
        /// <summary>
        /// showDigs is 'B' when digits are printed and 'N' otherwise; CR holds the alignment letter
        /// 'L', 'C' or 'R'.
        /// </summary>
        char showDigs;
        char CR;
        string _dataUnparsed;
        private Image barCodeImage;
        FormVar[] usedVars;
        private Rectangle drawRect;

        public override FormItemKind Kind { get { return FormItemKind.BarCode; } }
        public override string Name { get { return L._("BarCode"); } }
        #region Properties and Constance
        /// <summary>
        /// Example: orientation '3' gives 3 * 90 = 270. The setter divides by 90 with integer
        /// division, so 100 is stored as '1' and reads back as 90.
        /// </summary>
        public int RotateDegrees 
        {
            get
            {
                return ((orientation - '0') * 90);
            }
            set
            {
                orientation = (char)('0' + value / 90);
            }
        }
        public string BarCodeType { get; set; }
        public bool ShowDigits
        {
            get
            {
                return (showDigs == 'B');
            }
            set
            {
                if (value)
                    showDigs = 'B';
                else
                    showDigs = 'N';
            }
        }
        /// <summary>
        /// Reads as 0, 1 or 2 for left, center and right, and any other letter reads as -1; the
        /// setter throws for anything outside 0 to 2.
        /// </summary>
        public int DigsPosition
        {
            get
            {
                switch (CR)
                {
                    case 'L':
                        return 0;
                    case 'C':
                        return 1;
                    case 'R':
                        return 2;
                    default:
                        return -1;
                }
            }
            set
            {
                switch ((int)value)
                {
                    case 0:
                        CR = 'L';
                        break;
                    case 1: CR = 'C';
                        break;
                    case 2: CR = 'R';
                        break;
                    default:
                        throw new ArgumentException(L._("Invalid value '{0}' for DigsPosition", value));
                }
            }
        }
        /// <summary>
        /// Reports NoText unless digits are shown; with digits on, an alignment letter other than
        /// L, C or R throws.
        /// </summary>
        public TextPosition TextPos
        {
            get
            {
                if (showDigs == 'B')
                {
                    switch (CR)
                    {
                        case 'L': return TextPosition.Left;
                        case 'R': return TextPosition.Right;
                        case 'C': return TextPosition.Center;
                        default: throw new Exception(L._("Invalid value '{0}' for text position", CR));
                    }
                }
                else
                    return TextPosition.NoText;     
            }
        }
        public string DataUnparsed
        {
            get { return _dataUnparsed; }
            set
            {
                _dataUnparsed = value;
            }
        }
        public override string PrimeValue { get { return _dataUnparsed; } }

        #endregion

        /// <summary>
        /// Expects nine fields: x, y, orientation digit, type, thin width, wide width, height,
        /// digit flag with optional alignment letter, and data. A non-numeric number throws from
        /// int.Parse, and an empty orientation or digit field throws when its first character is
        /// read.
        /// </summary>
        public FIBarCode(string cmdArgs)
        {
            string[] pp = FormItem.SplitCommand(cmdArgs);
            if (pp.Length != 9)
            {
                throw new Exception(L._("Wrong number of arguments for BarCode in {0}", cmdArgs));
            }
            PTop.X = int.Parse(pp[0]);
            PTop.Y = int.Parse(pp[1]);
            orientation = pp[2][0];
            BarCodeType = pp[3];
            ThinStripWidth = int.Parse(pp[4]);
            WideStripWidth = int.Parse(pp[5]);
            Height = int.Parse(pp[6]);
            showDigs = pp[7][0];
            // A field of "BC" sets CR to 'C', while "B" alone falls back to 'L'; GenerateCommand
            // writes the letter only when it is not 'L'.
            if (pp[7].Length > 1)
                CR = pp[7][1];
            else
                CR = 'L';   //Note:old default
            _dataUnparsed = pp[8];
            drawRect = new Rectangle();
            ConnectEvents();
        }
        /// <summary>
        /// Goes through the properties, so orientation becomes '0', showDigs 'B' and CR 'L'.
        /// </summary>
        public FIBarCode(Point p)
        {
            PTop = p;
            RotateDegrees = 0;
            BarCodeType = "3";
            ThinStripWidth = 2;
            WideStripWidth = 3;
            Height = 40;
            ShowDigits = true;
            DigsPosition = 0;
            DataUnparsed = "\"1234\"";
            drawRect = new Rectangle(); 
            ConnectEvents();
        }

        /// <summary>
        /// Both constructors call this; without it, moves would not update the rectangle and
        /// property changes would not trigger a new image.
        /// </summary>
        private void ConnectEvents()
        {
            this.LocationChange += this.FIBarCode_LocationChange;
            this.PropertyChange += new PropertyChangeHandler(FIBarCode_PropertyChange);
        }

        private void FIBarCode_PropertyChange(FormItem item)
        {
            recreate = true;
        }

        /// <summary>
        /// A move only shifts the rectangle around the existing image, with no re-render.
        /// </summary>
        private void FIBarCode_LocationChange(FormItem item)
        {
            SyncDrawArea();
        }

        /// <summary>
        /// Passes a variable change on as a property change, which sets recreate so the next Draw
        /// shows the new value.
        /// </summary>
        public void OnVarValueChange(FormVar fv)
        {
            FirePropertyChangeEvent();
        }

        /// <summary>
        /// Old variables are unhooked before the new ones are hooked, so a variable that is no
        /// longer used stops causing redraws and one that is still used is not subscribed twice.
        /// </summary>
        private void ResetUsedVars(FormVar[] newUsedVars)
        {
            if (usedVars != null)
            {
                foreach (FormVar v in usedVars)
                {
                    v.ValueChanged -= OnVarValueChange;
                }
            }
            usedVars = newUsedVars;
            foreach (FormVar v in usedVars)
            {
                v.ValueChanged += OnVarValueChange;
            }
        }

        public void NotifyPropertiesChange()
        {
            FirePropertyChangeEvent();
        }

        /// <summary>
        /// Starts true so that the first Draw builds the image.
        /// </summary>
        bool recreate = true;
        public override void Draw(Graphics g, FormDef form, FormContext context)
        {
            // The flag is cleared before the image is built, so a failed render is not retried
            // until another property change; the old image is disposed before it is replaced.
            if (recreate)
            {
                recreate = false;
                if (barCodeImage != null) barCodeImage.Dispose();
                barCodeImage = GenerateBarCodeImage(form);

                OneStatics.RotateImage(RotateDegrees, barCodeImage);
                SyncDrawArea();
            }
            if (barCodeImage == null)
                g.FillRectangle(Brushes.Orange, this.DrawRect);
            else
                g.DrawImage(barCodeImage, DrawRect.Location);
        }

        public override System.Drawing.Rectangle DrawRect { get { return drawRect; } }

        /// <summary>
        /// Positions the rotated image relative to PTop. Example: a 60 by 100 image at 90 degrees
        /// with PTop (200, 50) gets location (140, 50), so its right edge meets the anchor; at 180
        /// both x and y shift, and at 270 only y shifts.
        /// </summary>
        private void SyncDrawArea()
        {
            if (barCodeImage == null)
            {
                drawRect.Location = PTop;
                drawRect.Width = FailedBCImgWidth;
                drawRect.Height = Height;
            }
            else
            {
                int x = PTop.X;
                int y = PTop.Y;
                switch (RotateDegrees)
                {
                    case 90:
                        x -= barCodeImage.Width;
                        break;
                    case 180:
                        x -= barCodeImage.Width;
                        y -= barCodeImage.Height;
                        break;
                    case 270:
                        y -= barCodeImage.Height;
                        break;
                }
                drawRect.Location = new Point(x,y);
                drawRect.Width = barCodeImage.Width;
                drawRect.Height = barCodeImage.Height;
            }
        }

        /// <summary>
        /// Writes the fields in the order the string constructor reads them, with the data still
        /// unparsed, so a loaded item saves back the same way.
        /// </summary>
        public override string GenerateCommand()
        {
            string cr = "";
            if (showDigs == 'B' && CR != 'L')
                cr += CR;
            return "B" + Joiner.CommaJoin(PTop.X, PTop.Y, orientation, BarCodeType, ThinStripWidth, WideStripWidth, Height, showDigs + cr, _dataUnparsed);
        }

        /// <summary>
        /// Builds a command used only for rendering: position and orientation are zero and the
        /// already parsed data is quoted, so the engine draws an unrotated bar code and Draw
        /// rotates it afterwards.
        /// </summary>
        protected string CommandForHorizontal0_0(string directString)
        {
            string cr = "";
            if (showDigs == 'B' && CR != 'L')
                cr += CR;
            return "B" + Joiner.CommaJoin(0, 0, 0, BarCodeType, ThinStripWidth, WideStripWidth, Height, showDigs + cr, "\"" + directString + "\"");
        }

        /// <summary>
        /// Parsing also collects the variables the data uses, and these are resubscribed on each
        /// build. An exception from the engine becomes a null image instead of escaping Draw.
        /// </summary>
        private Image GenerateBarCodeImage(FormDef form)
        {
            LPTextParser parser = new LPTextParser(form);
            string parsed = parser.Parse(_dataUnparsed);
            ResetUsedVars(parser.UsedVars);
            string cmd = CommandForHorizontal0_0(parsed) + "\r\n";
            try
            {
                return DrawEngineOne.ImageForCommand(cmd);
            }
            catch
            {
                return null;
            }
       }
    }
}
