/*
 * Holds one monitored item with a name, index, unit, current value, maximum and two warning
 * levels, and raises change notifications so bound views refresh. Only the four double properties
 * notify; Index, Name and Unit are plain auto-properties, so changing them after binding does not
 * update the view.
 */
using Aurora.View;

namespace AuroraChiller.SMC
{
    public class LaserManagement : NotifyPropertyChangedBase
    {
        private double currentValue;
        private double maxValue;
        private double warning1;
        private double warning2;
        public int Index { get; set; }
        public string Name { get; set; }
        public double CurrentValue
        {
            get
            {
                return currentValue;
            }
            set
            {
                // The equality check skips the notification when the same value is written again,
                // so a poller that reassigns an unchanged value causes no extra view update; the
                // other three setters follow the same pattern.
                if (currentValue != value)
                {
                    currentValue = value;
                    NotifyPropertyChanged("CurrentValue");
                }
            }
        }
        public double MaxValue
        {
            get
            {
                return maxValue;
            }
            set
            {
                if (maxValue != value)
                {
                    maxValue = value;
                    NotifyPropertyChanged("MaxValue");
                }
            }
        }
        public double Warning1
        {
            get
            {
                return warning1;
            }
            set
            {
                if (warning1 != value)
                {
                    warning1 = value;
                    NotifyPropertyChanged("Warning1");
                }
            }
        }
        public double Warning2
        {
            get
            {
                return warning2;
            }
            set
            {
                if (warning2 != value)
                {
                    warning2 = value;
                    NotifyPropertyChanged("Warning2");
                }
            }
        }
        public string Unit { get; set; }
    }
}
