/*
 * Converts between the internal SI values (m³/h, m, m³) and gpm, ft and yd³, depending on the
 * static UseSiUnits flag. When the flag is true, every method returns its input unchanged. The
 * GetFlow, GetLength and GetVolume methods multiply by a factor to get the displayed unit, and the
 * InInternalUnit methods divide by the same factor to go back. ConvertWithUnit applies the same
 * conversion to a "value unit" string.
 */
using System;

namespace display_viewer.control
{
    public class UnitConverter
    {
        #region Fields

        private static bool mUseSiUnits = true;

        private static bool mEnabled = false;

        #endregion

        #region Properties

        public static bool UseSiUnits
        {
            get
            {
                return mUseSiUnits;
            }
            set
            {
                mUseSiUnits = value;
            }
        }

        public static bool Enabled
        {
            get
            {
                return mEnabled;
            }
            set
            {
                mEnabled = value;
            }
        }
        #endregion

        #region Public methods

        /// <summary>
        /// With UseSiUnits false, "1,5 m" splits into "1,5" and "m", parses to 1.5, becomes 1.5 ×
        /// 3.2808399 = 4.92125985, and is formatted as "4.92 ft" in the current culture. Text
        /// without exactly one space, or with another unit, comes back unchanged. Null input throws
        /// on Split.
        /// </summary>
        public static string ConvertWithUnit(string valAndUnit)
        {
            string s = valAndUnit;

            string[] valueAndUnit = s.Split(new char[] {' '});

            if (valueAndUnit.Length == 2 && !UseSiUnits)
            {
                // A comma or a dot is the decimal separator ("1,5" as PitCtrl passes AI values);
                // text that is not a number throws.
                decimal val = decimal.Parse(valueAndUnit[0].Replace(',', '.'), System.Globalization.NumberFormatInfo.InvariantInfo);
                string unit = valueAndUnit[1];

                if (unit.Equals("m³/h"))
                {
                    return String.Format("{0:0.00} gpm", GetFlow(val));
                }
                else if (unit.Equals("m³"))
                {
                    return String.Format("{0:0.00} yd³", GetVolume(val));
                }
                else if (unit.Equals("m"))
                {
                    return String.Format("{0:0.00} ft", GetLength(val));
                }
            }
            return valAndUnit;
        }

        /// <summary>
        /// Inverse of GetFlow; for example, 10 gpm becomes 10 / 4.4028675 ≈ 2.2713 m³/h.
        /// </summary>
        public static decimal GetFlowInInternalUnit(decimal val)
        {
            return UseSiUnits ? val : val / 4.4028675M;
        }

        public static decimal GetLengthInInternalUnit(decimal val)
        {
            return UseSiUnits ? val : val / 3.2808399M;
        }

        public static decimal GetVolumeInInternalUnit(decimal val)
        {
            return UseSiUnits ? val : val / 1.3079500M;
        }

        #endregion

        #region Conversion methods

        public static decimal GetFlow(decimal val)
        {
            return UseSiUnits ? val : val * 4.4028675M;
        }

       public static decimal GetLength(decimal val)
        {
            return UseSiUnits ? val : val * 3.2808399M;
        }

        public static decimal GetVolume(decimal val)
        {
            return UseSiUnits ? val : val * 1.3079500M;
        }

       /// <summary>
       /// The float overloads use slightly differently rounded factors, so their results can differ
       /// from the decimal versions in the last digits.
       /// </summary>
       public static float GetFlow(float val)
       {
           return UseSiUnits ? val : val * 4.4028673f;
       }

       public static float GetLength(float val)
       {
           return UseSiUnits ? val : val * 3.28084f;
       }

       public static float GetVolume(float val)
       {
           return UseSiUnits ? val : val * 1.30795F;
       }

        #endregion 
    }
}
