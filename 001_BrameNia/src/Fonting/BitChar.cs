/*
 * Holds one glyph as a bitmap plus its one-byte character code; a pixel counts as set when its
 * alpha is nonzero. Glyphs are made blank, from the placeholder resource, or by unpacking rows of
 * packed bits, and GetBytesFormatLP packs them back in that layout. HeightClip and WidthEdit swap
 * in a resized copy of the bitmap and dispose the old one.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using BrameNia.Properties;

namespace BrameNia.Fonting
	// the basic building block of a font in this program.  It's an image of a glyph in Windows.
{
    public class BitChar // char with wich every1 works in program
    {
        protected byte charCodeID;
         
        protected Bitmap image;

        public BitChar(int width, int height, byte cc)
        {
            charCodeID = cc;
            image = new Bitmap(width, height);
        }
        /// <summary>
        /// Used by Clone and the byte loaders; the clone of the passed bitmap means this glyph
        /// never shares pixels with the caller's bitmap.
        /// </summary>
        private BitChar(byte cc, Bitmap image)
        {
            charCodeID = cc;
            this.image = (Bitmap)image.Clone();
        }
        public BitChar Clone()
        {
            return new BitChar(charCodeID, image);
        }
        /// <summary>
        /// Scales the placeholder resource to a wh by wh square and gives it code 0.
        /// </summary>
        public static BitChar Unavailable(int wh)
        {
            Image u = Resources.UnavailableGliph;
            return new BitChar(0,new Bitmap(u, wh ,wh));
        }
  
        public byte CharCode { get { return charCodeID; } }
        public int Width { get { return image.Width; } }
        public int Height { get { return image.Height; } }

        /// <summary>
        /// Removes top rows from the top and bottom rows from the bottom, e.g. height 20, top 3,
        /// bottom 2 gives a 15-row bitmap holding old rows 3 to 17; the destination size cuts off
        /// whatever the source rectangle holds past that.
        /// </summary>
        public void HeightClip(int top, int bottom)
        {
            int newheight = image.Height - (top + bottom);
            Bitmap newb = new Bitmap(image.Width, newheight);
            Graphics g = Graphics.FromImage(newb);
            g.DrawImage(image, 0, 0, new Rectangle(0, top, image.Width, image.Height - bottom), GraphicsUnit.Pixel);
            g.Dispose();
            image.Dispose();
            image = newb;
        }

        /// <summary>
        /// Moves the pixels right by widthOffset inside a new bitmap of newWidth; uncovered columns
        /// stay transparent and pixels shifted past the edge are lost.
        /// </summary>
        public void WidthEdit(int widthOffset, int newWidth)
        {
            Bitmap b = new Bitmap(newWidth, this.Height);
            Graphics g = Graphics.FromImage(b);
            g.Clear(Color.Transparent);
            g.DrawImage(image, widthOffset, 0);
            g.Dispose();
            image.Dispose();
            image = b;
        }

        // methods to access image pixels on font view and editing
        protected static Color charColor = Color.Black;
        protected static Color backColor = Color.Empty; // transparent

        /// <summary>
        /// True when the pixel's alpha is nonzero; setting writes opaque black or fully
        /// transparent, so reads after writes agree.
        /// </summary>
        public bool this[int x, int y]
        {
            get
            {
                if (x >= image.Width) throw new ArgumentOutOfRangeException("x");
                if (y >= image.Height) throw new ArgumentOutOfRangeException("y");
                return (image.GetPixel(x, y).A == 0) ? false : true;
                
            }
            set
            {
                if (x >= image.Width) throw new ArgumentOutOfRangeException("x");
                if (y >= image.Height) throw new ArgumentOutOfRangeException("y");

                if (value) image.SetPixel(x, y, charColor);
                else image.SetPixel(x, y, backColor);
            }
        }

        public void Draw(int x, int y, Graphics g)
        {
            g.DrawImage(image, x, y, image.Width, image.Height);
        }
        #region Bytes
        /// <summary>
        /// Rounds the width up to whole bytes, e.g. width 12 gives 1 full byte plus 1 for the 4
        /// leftover pixels, so 2.
        /// </summary>
        public byte BytesPerRow
        {
            get
            {
                int only = image.Width / 8;
                int front = image.Width % 8;
                if (front != 0) only++;
                return (byte)only;
            }
        }

        /// <summary>
        /// Packs each row into BytesPerRow bytes, leftmost pixel in the high bit (128); the break
        /// at the last column leaves the unused low bits of a row's final byte at 0, e.g. width 12
        /// fills only bits 128 to 16 of the second byte.
        /// </summary>
        public byte[] GetBytesFormatLP()
        {
            byte[] barr = new byte[BytesPerRow * image.Height];
            int barrI = 0;

            for (int y = 0; y < image.Height; y++)
            {
                int x = 0;
                for (int w = 0; w < BytesPerRow; w++)
                {
                    byte newb = 0;
                    byte bitval = 128;
                    while (bitval != 0)
                    {
                        // do bit
                        // Set as the indexer reads it: any pixel that is not fully transparent.
                        if (image.GetPixel(x, y).A != 0) newb |= bitval;
                        if (x == image.Width - 1) break;
                        x++; 
                        bitval >>= 1;
                    }
                    barr[barrI++] = newb;
                }
            }

            return barr;
        }

        /// <summary>
        /// Reverse of GetBytesFormatLP: ba must hold at least ceil(width/8) * height bytes in that
        /// layout, and only set bits are drawn onto the cleared bitmap.
        /// </summary>
        public static BitChar CreateFromLPBytes(byte cc, byte[] ba, int width, int height)
        {
            Bitmap b = new Bitmap(width, height);

            Graphics g = Graphics.FromImage(b);
            g.Clear(backColor);

            int bytesperrow = width / 8;
            if (width % 8 != 0) bytesperrow++;

            int barI = 0;

            for (int y = 0; y < height; y++)
            {
                int x = 0;
                for (int w = 0; w < bytesperrow; w++)
                {
                    byte newb = ba[barI++];
                    byte bitval = 128;
                    while (bitval != 0)
                    {
                        // do bit
                        if ((newb & bitval) != 0) b.SetPixel(x, y, charColor);
                        if (x == width - 1) break;
                        x++;
                        bitval >>= 1;
                    }
                }
            }

            return new BitChar(cc, b);
        }

        /// <summary>
        /// Here ba[0] holds the bytes per row and the pixel data starts at ba[1]; the bitmap is
        /// that many bytes times 8 wide, but the bit loop stops at column width - 1.
        /// </summary>
        public static BitChar CreateFromXMLBytes(byte cc, byte[] ba, int width, int height)
        {
            byte bytesperrow = ba[0];
            Bitmap b = new Bitmap(bytesperrow * 8 /* the xml format has to be byte aligned */ , height);

            Graphics g = Graphics.FromImage(b);
            g.Clear(backColor);
            
            int barI = 1;

            for (int y = 0; y < height; y++)
            {
                int x = 0;
                for (int w = 0; w < bytesperrow; w++)
                {
                    byte newb = ba[barI++];
                    byte bitval = 128;
                    while (bitval != 0)
                    {
                        // do bit
                        if ((newb & bitval) != 0) b.SetPixel(x, y, Color.Black);
                        if (x == width - 1) break;
                        x++;
                        bitval >>= 1;
                    }
                }
            }

            return new BitChar(cc, b);
        }
        #endregion
    }
}
