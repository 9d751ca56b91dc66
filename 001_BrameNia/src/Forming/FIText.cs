/*
 * Renders one text form item as a bitmap anchored at a point, built from and written back to a
 * command of eight comma-separated fields. Any property change only sets a rebuild flag. Draw then
 * rebuilds the image on demand from the context's font and the variable-expanded text, and
 * subscribes to the variables that text uses so that their changes trigger another rebuild. Moving
 * the item only recomputes the draw rectangle. With no font or empty text, an orange placeholder
 * box is drawn instead.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using BrameNia.Fonting;
using BrameNia.Utils;


namespace BrameNia.Forming {
    public class FIText: FormItemOnePoint, IColored{
        public const string DefaultFontName = "3";

        /// <summary>
        /// Holds a digit character, so RotateDegrees is (char - '0') * 90: '2' gives 180. The
        /// setter reverses this with integer division, so 270 stores '3' and 100 stores '1'.
        /// </summary>
        char orientation;//Calculate degrees orientation
        int xMult, yMult;

        FormItemColor _ficolor;

        public bool Bold;
        string _textUnparsed;
        Image textImg;

        string fontName;
        Rectangle drawRect;
        override public FormItemKind Kind {
            get { return FormItemKind.Text; }
        }
        public override string Name { get { return L._("Text"); } }
        public int RotateDegrees { get { return (orientation - '0') * 90; }
            set {
                char newVal = (char)('0' + value / 90);
                if(newVal!=orientation) {
                    orientation = newVal;
                    FirePropertyChangeEvent();
                }
            }
        }
        /// <summary>
        /// Color of text black or white(xor)
        /// </summary>
        public FormItemColor FIColor {
            get { return _ficolor; }
            set {
                _ficolor = value;FirePropertyChangeEvent();
            }
        }

        /// <summary>
        /// Packs Bold and FIColor into one command character: N is normal black, R normal XOR, B
        /// bold black, W bold XOR.
        /// </summary>
        char Mode {
            get {
                if (Bold) {
                    if (FIColor == FormItemColor.Black)
                        return 'B';
                    else if (FIColor == FormItemColor.XOR)
                        return 'W';
                }else{
                    if (FIColor == FormItemColor.Black)
                        return 'N';
                    else if (FIColor == FormItemColor.XOR)
                        return 'R';
                }
                // Reached for any FIColor other than Black or XOR, whatever Bold is.
                throw new ArgumentException(L._("Internal argument exception. Text color value non valid"));
            }
            set {
                char par = value;
                // An unlisted character leaves Bold and FIColor unchanged, but the change event
                // below still fires.
                switch (par) {
                    case 'N':FIColor=FormItemColor.Black;Bold=false;break;
                    case 'R':FIColor = FormItemColor.XOR; Bold = false; break;
                    case 'B':FIColor = FormItemColor.Black; Bold = true; break;
                    case 'W': FIColor = FormItemColor.XOR; Bold = true; break;
                }
                FirePropertyChangeEvent();
            }
        }
        public string TextUnparsed { get { return _textUnparsed; }
            set { _textUnparsed = value; FirePropertyChangeEvent(); }
        }
        public string FontName {
            get { return fontName; }
            set { fontName = value; FirePropertyChangeEvent(); }
        }

        public override string PrimeValue { get { return _textUnparsed; } }

        //Fields used to save calculations of draw parts and draw
        bool recreate = true;
        /// <summary>
        /// Constructor taking string originating from original artworkfile
        /// </summary>
        /// <param name="cmdArgs"></param>
        public FIText(string cmdArgs)
        {
            string[] args = FormItem.SplitCommand(cmdArgs);
            // Field order is x, y, orientation, font, xMult, yMult, mode, text, the same order
            // GenerateCommand writes.
            if (args.Length != 8)
                throw new ArgumentException(L._("Arguments not valid for Text: {0}",cmdArgs));

            //PTop: x, y
            PTop.X = int.Parse(args[0]);
            PTop.Y = int.Parse(args[1]);

            // Only the first character of the orientation and mode fields is kept.
            orientation = args[2][0];
            fontName = args[3];
            xMult = int.Parse(args[4]);
            yMult = int.Parse(args[5]);

            Mode = args[6][0];
            //For text Hgt is not signficant either and derived from font
            TextUnparsed = args[7];
            //PTop at top left
            drawRect = new Rectangle();
            // Handlers are attached after the setters above have fired their events; recreate
            // already starts true, so the first Draw builds the image anyway.
            ConnectEvents();
        }
        public FIText(Point p) {
            PTop = p;
            orientation = '0';
            fontName = DefaultFontName;
            xMult = yMult = 1;
            Mode = 'N';
            //Init these fields to default values
            TextUnparsed = "\"TEXT\"";
            drawRect = new Rectangle();
            ConnectEvents();
        }
        void ConnectEvents() {
            LocationChange += new FormItem.LocationChangeHandler(FIText_LocationChange);
            PropertyChange += new FormItem.PropertyChangeHandler(FIText_PropertyChange);
        }

        void FIText_PropertyChange(FormItem item) {
            recreate = true;
        }

        /// <summary>
        /// A move keeps the same image, so only the rectangle is recomputed and no rebuild is
        /// flagged.
        /// </summary>
        void FIText_LocationChange(FormItem item) {
            SyncDrawArea();
        }
        //This is a subscriber for FormVar events
        public void OnVarValueChange(FormVar fv) {
            FirePropertyChangeEvent();
        }

        public override void Draw(Graphics g, FormDef form, FormContext context) {
            if (recreate) {
                // The flag is cleared first, so the image is rebuilt at most once per change, on
                // the next Draw.
                recreate = false;
                BitFont bf=null;
                try{
                    bf=context.GetFont(fontName);
                }catch{}
                if(bf!=null)RecreateTextImage(form, bf);
                else textImg=null;
                SyncDrawArea();
            }
            if (textImg == null) {
                g.FillRectangle(Brushes.Orange, DrawRect);
                return;
            }
            g.DrawImage(textImg, DrawRect.Location);
        }
        
        override public Rectangle DrawRect {
            get { return drawRect; }
        }
        /// <summary>
        /// PTop is the anchor corner, and rotation makes the text extend left or up from it.
        /// Example: a 100x20 image at PTop (50,60) with 180 degrees gives a rectangle at (-50,40).
        /// </summary>
        void SyncDrawArea() {
            if (textImg != null) {
                int left = PTop.X;
                int top = PTop.Y;
                switch (RotateDegrees) {
                    case 90: left-=textImg.Width;break;
                    case 180: left-=textImg.Width; top-=textImg.Height;break;
                    case 270: top-=textImg.Height;break;
                }
                drawRect.Location=new Point(left,top);
                drawRect.Width = textImg.Width;
                drawRect.Height = textImg.Height;
            }
            else {
                // With no image, a fixed 40x20 box at PTop marks the item so it can still be seen
                // and selected.
                drawRect.Location = PTop;
                drawRect.Height = 20;
                drawRect.Width = drawRect.Height*2;
            }
        }
        private void RecreateTextImage(FormDef form, BitFont bf) {
            if (_textUnparsed.Length > 0) {
                LPTextParser lpparse = new LPTextParser(form);
                //Contine variable expansion
                string text = lpparse.Parse(_textUnparsed);
                // Rebinds the variable subscriptions to those found in the current text, so edits
                // to other variables do not trigger rebuilds.
                ResetUsedVars(lpparse.UsedVars);
                    
                if (text.Length > 0) {
                    bf.Encoding = form.TextEncoding;
                    // The previous bitmap is disposed before the new one replaces it.
                    if (textImg != null) textImg.Dispose();
                    textImg = bf.StringImage(text);
                    OneStatics.RotateImage(RotateDegrees, textImg);
                    
                }
                else {
                    textImg = null;
                }
            }
            else textImg = null;
        }
        /// <summary>
        /// usedVars is null until the first rebuild, so the unsubscribe step is skipped then.
        /// </summary>
        void ResetUsedVars(FormVar[] newUsedVars) {
            if (usedVars != null) {
                foreach (FormVar fv in usedVars) {
                    fv.ValueChanged -= OnVarValueChange;
                }            
            }
            usedVars = newUsedVars;
            foreach (FormVar fv in usedVars) {
                fv.ValueChanged += OnVarValueChange;
            }
        }
        FormVar[] usedVars=null;
        #region ILPArtworkGenerate implementaion
        /// <summary>
        /// Prefixes "A" and joins the fields in the constructor's parse order, with orientation and
        /// Mode as single characters, so the output parses back to the same item.
        /// </summary>
        public override string GenerateCommand()
        {
            return "A"+Joiner.CommaJoin(
                     PTop.X,  PTop.Y , orientation  ,
                    FontName , xMult , yMult , Mode , TextUnparsed);
        }
        #endregion
    }
}
