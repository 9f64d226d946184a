using System.Windows;
using System.Windows.Controls;

namespace AuroraChiller.SMC
{
    /// <summary>
    /// Interaction logic for UCChillerMonitoring_NoSimpleProtocol.xaml
    /// </summary>
    public partial class UCChillerMonitoring_NoSimpleProtocol : UserControl
    {
        /// <summary>
        /// Empty user control; content and bindings come from its XAML.
        /// </summary>
        public UCChillerMonitoring_NoSimpleProtocol()
        {
            InitializeComponent();
        }
    }
}
