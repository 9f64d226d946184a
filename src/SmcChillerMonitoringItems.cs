/*
 * Holds one snapshot of chiller monitoring values: target and current temperature, warning and
 * error ranges, a temperature status, four alarm integers and a status code. Clone copies each of
 * the ten properties into a new instance.
 */
using System;

namespace AuroraChiller
{
    public class SmcChillerMonitoringItems : IMonitoringItems, ICloneable
    {
        public double TargetTemp { get; set; }
        public double CurrentTemp { get; set; }
        public double WarningRange { get; set; }
        public double ErrorRange { get; set; }
        public eTemperatureStatus TempStatus { get; set; }
        public int AlamSt1 { get; set; }
        public int AlamSt2 { get; set; }
        public int AlamSt3 { get; set; }
        public int AlamSt4 { get; set; }
        public int Status { get; set; }

        /// <summary>
        /// Returns object as ICloneable requires, so callers must cast the copy back to
        /// SmcChillerMonitoringItems.
        /// </summary>
        public object Clone()
        {
            return new SmcChillerMonitoringItems()
            {
                TargetTemp = this.TargetTemp,
                CurrentTemp = this.CurrentTemp,
                WarningRange = this.WarningRange,
                ErrorRange = this.ErrorRange,
                TempStatus = this.TempStatus,
                AlamSt1 = this.AlamSt1,
                AlamSt2 = this.AlamSt2,
                AlamSt3 = this.AlamSt3,
                AlamSt4 = this.AlamSt4,
                Status = this.Status
            };
        }
    }
}
