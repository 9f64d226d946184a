using System.Windows;
using System.Windows.Controls;

namespace AuroraChiller.SMC
{
    /// <summary>
    /// UCLaserManagementMonitoring.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class UCLaserManagementMonitoring : UserControl
    {
        /// <summary>
        /// Holds only the generated XAML loading; no logic of its own.
        /// </summary>
        public UCLaserManagementMonitoring()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Hands the visibility to the view model, which polls the chiller only while it is shown.
        /// </summary>
        private void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            (DataContext as UCLaserManagementMonitoringViewModel)?.CMD_VisibleChanged.Execute(e.NewValue);
        }
    }
}
