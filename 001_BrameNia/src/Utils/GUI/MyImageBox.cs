using System.Drawing;
using System.Windows.Forms;

namespace BrameNia.Utils.GUI
{
   /// <summary>
   /// Shows an image centred when it fits and scrollable when it does not, with an optional
   /// border around it.
   /// </summary>
   public class MyImageBox : UserControl
   {
      private const int Margin4 = 4;
      private Image image;
      private bool showBorder;

      public MyImageBox()
      {
         SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer |
            ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
         AutoScroll = true;
      }

      /// <summary>
      /// A box that is not docked takes the image's size, so a window made around it shows the
      /// whole image.
      /// </summary>
      public Image Image
      {
         get { return image; }
         set
         {
            image = value;
            Size s = image == null ? Size.Empty : new Size(image.Width + 2 * Margin4, image.Height + 2 * Margin4);
            AutoScrollMinSize = s;
            if (image != null && Dock == DockStyle.None)
               ClientSize = s;
            Invalidate();
         }
      }

      public bool ShowBorder
      {
         get { return showBorder; }
         set { showBorder = value; Invalidate(); }
      }

      protected override void OnPaint(PaintEventArgs e)
      {
         base.OnPaint(e);
         if (image == null) return;
         // Centred while it fits; otherwise placed at the margin and moved by the scroll offset.
         int x = System.Math.Max(Margin4, (ClientSize.Width - image.Width) / 2) + AutoScrollPosition.X;
         int y = System.Math.Max(Margin4, (ClientSize.Height - image.Height) / 2) + AutoScrollPosition.Y;
         e.Graphics.DrawImage(image, x, y, image.Width, image.Height);
         if (showBorder)
            e.Graphics.DrawRectangle(Pens.Black, x - 1, y - 1, image.Width + 1, image.Height + 1);
      }
   }
}
