/*
 * Holds maintenance dates for each chiller and the warning thresholds all chillers share, as one
 * setting item. The constructor fills one ChillerValues entry per device, so a lookup by device
 * number finds an entry as long as the number is in range.
 */
using System;
using Aurora.Api;
using PropertyTools.DataAnnotations;

namespace AuroraChiller.SMC
{
    //칠러값
    public class ChillerValues
    {
        [Category("ChillerCollant")]
        public DateTime CHILLER_LAST_COOLANT_CHANGED { get; set; } = DateTime.Now;
        public DateTime CHILLER_MAIN_BODY_CHANGED { get; set; } = DateTime.Now;
    }
    public class ChillerSetting : ISettingItem
    {

        [Category("Chiller")]
        public int WATER_LEVEL_1 { get; set; }
        public int WATER_LEVEL_2 { get; set; }
        public int WATER_LEVEL_MAX { get; set; }

        public int WATER_TIME_1 { get; set; }
        public int WATER_TIME_2 { get; set; }
        public int WATER_TIME_MAX { get; set; }

        public int CHILLER_TIME_1 { get; set; }
        public int CHILLER_TIME_2 { get; set; }
        public int CHILLER_TIME_MAX { get; set; }
        public ChillerValues[] CurrentValues
        {
            get;
            set;
        }


        /// <summary>
        /// A deviceCount of zero gives an empty array, so every later lookup fails; a negative
        /// count throws.
        /// </summary>
        public ChillerSetting(int deviceCount)
        {
            CurrentValues = new ChillerValues[deviceCount];

            for (int i = 0; i < deviceCount; i++)
            {
                CurrentValues[i] = new ChillerValues();
            }
        }

        public ChillerValues GetChillerCurrentValue(int deviceNo)
        {
            // deviceNo is a zero-based array index, and an out-of-range value throws
            // IndexOutOfRangeException.
            return CurrentValues[deviceNo];
        }
    }
}
