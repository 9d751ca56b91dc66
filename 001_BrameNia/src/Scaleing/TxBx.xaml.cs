using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace BrameNia.Scaleing
{
    /// <summary>
    /// Interaction logic for TxBx.xaml
    /// </summary>
    public partial class TxBx : UserControl
    {
        public TxBx()
        {
            // Loads the markup that creates stackPanel1 and TheBox.
            InitializeComponent();
        }
    }
}
