using System.Windows.Forms;

namespace BrameNia.Utils.GUI
{
   /// <summary>
   /// A panel that paints through a back buffer, so redrawing while dragging does not flicker.
   /// </summary>
   public class DoubleBufferedPanel : Panel
   {
      public DoubleBufferedPanel()
      {
         DoubleBuffered = true;
      }
   }
}
