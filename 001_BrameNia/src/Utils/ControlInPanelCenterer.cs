/*
 * Keeps a child control centered in a panel by recomputing its position whenever either one
 * resizes; a child larger than the panel on an axis is pinned to 0 there so the panel's scrolling
 * can reach it.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace BrameNia.Utils
{
    public class ControlInPanelCenterer
    {
        private Control c;
        private Panel p;

        public ControlInPanelCenterer(Control child, Panel holder)
        {
            c = child;
            p = holder;
            child.Resize += new EventHandler(onResizeing);
            holder.Resize += new EventHandler(onResizeing);
            RecalculatePositions();
        }
        public void RecalculatePositions()
        {

            // Scrolling is off while positions change and back on afterwards, so the scroll range
            // is rebuilt from the new layout.
            p.AutoScroll = false;

            int w, h;

            Size b = p.ClientSize;
            w = b.Width;
            if (c.Width < w) c.Left = (w - c.Width) / 2;
            else c.Left = 0;

            h = p.ClientSize.Height;
            if (c.Height < h) c.Top = (h - c.Height) / 2;
            else c.Top = 0;
            p.AutoScroll = true;
            p.Invalidate(true);
        }

        private void onResizeing(object sender, EventArgs e)
        {
            RecalculatePositions();
        }
    }

}
