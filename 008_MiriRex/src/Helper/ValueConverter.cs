using System;
using Common_Journal.General.Enumerals;
using Common_Journal.Helper.Converter;

namespace MiriRex.Helper {
    /// <summary>
    /// Wandelt bestimmmte Werteformate in andere 
    /// </summary>
    public static class ValueConverter {
        /// <summary>
        /// konvertiert einen Prozentwert an die Kasse in einen richtigen
        /// Prozentwert
        /// 19.000 -> 19%   --- ECR120
        /// 1200   -> 12%   --- ECR 900
        /// ......
        /// </summary>
        public static double ECRIntegerPercentToPercent(int pRateAsInteger,ECRModel pModel=ECRModel.Unknown) {
            // Only ECR120 uses thousandths; every other model, including Unknown, uses hundredths.
            // For example, ECR120 turns 19000 into 19, and any other model turns 1900 into 19.
            double lDouble = double.Parse(pRateAsInteger.ToString());
            if(pModel==ECRModel.ECR120) {
                lDouble/=1000.0;
            } else {
                lDouble/=100.0;
            }
            return lDouble;
        }

        /// <summary>
        /// konvertiert einen "richtigen" Prozentwert in einen Kassenspezifischen Prozentwert
        /// je nach Kassenmodell (120) erfolgt eine Multiplikation mit 1000,
        /// bei allen anderen eine Multiplikation mit 100
        /// 
        /// Beispiel für ECR120
        /// 19 -> 19.000
        /// 
        /// Beispiel für ECR900
        /// 19 -> 1900
        /// </summary>
        public static int PercentToECRInteger(double pRateAsDouble,ECRModel pModel=ECRModel.Unknown) {
            int lReturn;
            if(pModel==ECRModel.ECR120) {
                // The product goes through a string into int.Parse, so any fractional remainder in
                // the product makes the parse throw.
                lReturn = int.Parse((pRateAsDouble*1000.0).ToString());
            } else {
                lReturn = int.Parse((pRateAsDouble*100.0).ToString());
            }
            return lReturn;
        }

        /// <summary>
        /// Verschiebt Komma nach Links - Entspricht DevideByXNullen
        /// z.B. 10000 -> 100.0
        /// </summary>
        public static double ShiftDecimalPointLeft(double pAsDouble,int pPrecision) {
            // Precision 2 gives factor 100, so 10000 becomes 100.0.
            int lFactor = GetFactorFromPrecision(pPrecision);
            return (pAsDouble)/lFactor;
        }

        /// <summary>
        /// Verschiebt Komma nach Rechts - entspricht MultiplyWithXNullen
        /// 100.0 -> 10000
        /// </summary>
        public static int ShiftDecimalPointRight(double pAsDouble,int pPrecision) {
            int lFactor = GetFactorFromPrecision(pPrecision);
            return ConvertHelper.DoubleToInteger(pAsDouble*lFactor);
        }

        /// <summary>
        /// Gibt Potenz des angefragten Precisionwertes zurück
        /// ob Precision + oder - wird nicht geprüft
        /// </summary>
        private static int GetFactorFromPrecision(int pPrecision) {
            // A negative precision gives a fraction below 1 that casts to 0, which makes the
            // division by lFactor yield infinity or NaN.
            return (int)Math.Pow(10,pPrecision);
        }

        /// <summary>
        /// Rundet Double auf bestimmten Precision-Wert
        /// </summary>
        public static double DoubleToPrecision(double pValue,int pPrecision) {
            // Midpoints round away from zero, so 2.345 at precision 2 becomes 2.35 where exactly
            // representable, unlike the default banker's rounding.
            return Math.Round(pValue,pPrecision,MidpointRounding.AwayFromZero);
        }
    }
}
