using System.Windows;
using System.Windows.Controls;
using Scriber.Views.Devices;

namespace AuroraChiller.SMC
{
    /// <summary>
    /// Interaction logic for UCChillerMonitoring_NoSimpleProtocol.xaml
    /// </summary>
    public partial class UCChillerMonitoring_NoSimpleProtocol : UserControl
    {
        /// <summary>
        /// Content and bindings come from its XAML.
        /// </summary>
        public UCChillerMonitoring_NoSimpleProtocol()
        {
            InitializeComponent();
        }

        UCChillerMonitoringViewModel ViewModel => DataContext as UCChillerMonitoringViewModel;

        /// <summary>
        /// Hands the visibility to the view model, which polls the chiller only while it is shown.
        /// </summary>
        private void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ViewModel?.CMD_VisibleChanged.Execute(e.NewValue);
        }

        private void OnLastCoolantSizeChanged(object sender, SizeChangedEventArgs e)
        {
            ViewModel?.CMD_GridLastCoolantActualWidthChanged.Execute(((FrameworkElement)sender).ActualWidth);
        }

        private void OnMainBodySizeChanged(object sender, SizeChangedEventArgs e)
        {
            ViewModel?.CMD_GridMainBodyActualWidthChanged.Execute(((FrameworkElement)sender).ActualWidth);
        }
    }
}
