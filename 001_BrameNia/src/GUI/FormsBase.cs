using System.Windows.Forms;

namespace BrameNia.GUI
{
   /// <summary>
   /// Base of the program's own windows.
   /// </summary>
   public class FormsBase : Form
   {
   }
}
