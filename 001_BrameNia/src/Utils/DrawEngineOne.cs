/*
 * Runs a command through the shared draw engine, unpacks the engine's 1-bit buffer into a
 * 384-pixel-wide bitmap, and returns a copy cropped to the drawn pixels plus a one-pixel margin.
 * Parse errors are shown in a message box and give null, as does a command that draws nothing. The
 * engine buffer is cleared first, so each call starts from a blank page.
 */
using System;
using System.Drawing; 
using DrawEngineWrap;
using System.Windows.Forms;

namespace BrameNia.Utils
{
         // class to run the command's draw engine and receive a cropped Image.
        /*
         * The draw engine is set to LP2844 B_mode 384 printer.
         *  Which means anything over 384 pixels on x is invisible.
         */
    public class DrawEngineOne  
    {
        private const int DRAW_BUFFER_HEIGHT = 200;

        public static Image ImageForCommand(string cmd)
        {
            DrawEngine.Inst().ClearBuffer();
            try
            {
                DrawEngine.Inst().Parse(cmd);
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, L._("Argument error"));
                return null;
            }

            
            // find size of draw buffer
            byte[] rarr = DrawEngine.Inst().GetDrawBuffer();
            // Start values above any reachable coordinate so the first set pixel replaces them;
            // the maxima only grow from 0.
            int min_x = 384 /*max width*/, min_y = 1200 /*max height*/, max_x = 0, max_y = 0;

            const int BYTES_PER_ROW = 48; // 384 pixels / 8
            const int full_width = BYTES_PER_ROW * 8;

            // Each row is 48 bytes, so the height follows from the buffer length.
            int full_height = rarr.Length / BYTES_PER_ROW;
            Bitmap rarrImg = new Bitmap(full_width, full_height);

            int rarrI = 0;
            for (int yy = 0; yy < full_height; yy++)
            {
                int xx = 0;
                for (int w = 0; w < BYTES_PER_ROW; w++)
                {
                    byte b = rarr[rarrI++];
                    byte bitval = 128;
                            while (bitval != 0)
                            {
                                 if ((b & bitval) != 0)
                                {
                                    rarrImg.SetPixel(xx, yy, Color.Black);
                                    if (min_x > xx) min_x = xx;
                                    if (max_x < xx) max_x = xx;
                                    if (min_y > yy) min_y = yy;
                                    if (max_y < yy) max_y = yy;
                                }

                                if (xx == full_width - 1) break;
                                xx++;
                                bitval >>= 1;
                                
                            }
                }
            }

            // With no set pixel both maxima stay at 0.
            if (max_x == 0 || max_y == 0)
            {
                // this will happen on an empty command
                return null;
            }

            // Widens the box by one pixel per side, e.g. ink in columns 10 to 20 and rows 5 to 8
            // becomes 9 to 21 and 4 to 9, a 13 by 6 image.
            min_x--;
            min_y--;
            max_x++;
            max_y++;

            Bitmap img = new Bitmap(max_x - min_x + 1, max_y - min_y + 1);
            Graphics g = Graphics.FromImage(img);
            g.DrawImage(rarrImg, 0, 0, new Rectangle(min_x, min_y, img.Width, img.Height), GraphicsUnit.Pixel);
            g.Flush();
            g.Dispose();
            rarrImg.Dispose();

            return img;

        }
    }
}
