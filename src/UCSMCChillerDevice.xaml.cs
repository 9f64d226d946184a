using Aurora;
using Aurora.Api;
using System.Windows;
using System.Windows.Controls;

namespace AuroraChiller
{
    /// <summary>
    /// UCSMCChillerDevice.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class UCSMCChillerDevice : UserControl
    {
        public UCSMCChillerDevice()
        {
            // This must run first so the elements declared in the XAML exist before anything uses
            // them.
            InitializeComponent();
        }

        /// <summary>
        /// Hands the visibility to the view model, which polls the device only while it is shown.
        /// </summary>
        private void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            (DataContext as UCSMCChillerDeviceViewModel)?.CMD_VisibleChanged.Execute(e.NewValue);
        }
    }
}
