/*
 * Maps a temperature status value to one of four brushes for a WPF binding. OK gives light green,
 * either warning gives yellow, and either error gives red. Any other value, including null or a
 * value of another type, falls through to white.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;

namespace AuroraChiller.SMC
{
    class ChillerConverter_TemperatureStatusColor : IValueConverter
    {

        /// <summary>
        /// Each converter instance creates these brushes once and returns the same objects on every
        /// call, rather than building a new brush for each conversion.
        /// </summary>
        SolidColorBrush _LightGreen = new SolidColorBrush(Colors.LightGreen);
        SolidColorBrush _Yellow = new SolidColorBrush(Colors.Yellow);
        SolidColorBrush _Red = new SolidColorBrush(Colors.Red);
        SolidColorBrush _White = new SolidColorBrush(Colors.White);


        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is eTemperatureStatus)
            {
                if ((eTemperatureStatus)value == eTemperatureStatus.OK)
                    return _LightGreen;
                else if ((eTemperatureStatus)value == eTemperatureStatus.WARNING_HIGH || (eTemperatureStatus)value == eTemperatureStatus.WARNING_LOW)
                    return _Yellow;
                else if ((eTemperatureStatus)value == eTemperatureStatus.ERROR_HIGH || (eTemperatureStatus)value == eTemperatureStatus.ERROR_LOW)
                    return _Red;
            }

            // Reached for input that is not an eTemperatureStatus and for any enum member not
            // tested above.
            return _White;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
