using System;

namespace MiriRex.Helper {
    /// <summary>
    /// Kapselt Funktionen, um Inhalte von Variablen zu prüfen
    /// </summary>
    public static class ValidationHelper {
        /// <summary>
        /// Überprüft ob der übergebene String numerisch ist
        /// </summary>
        public static bool IsNumeric(string pString) {
            double result;
            // Parsing uses the current culture, so whether "1,5" counts as numeric depends on the
            // system language.
            return double.TryParse(pString,out result);
        }

        /// <summary>
        /// überprüft ob sich Wert zwischen den 2 IntervallRänder I1 & I2 liegt
        /// inclusive Intervallränder
        /// </summary>
        public static bool IsInRange(int pValue, int pI1, int pI2) {
            // Both borders are inclusive. Reversed borders throw instead of returning false.
            if (pI1 > pI2) throw new ArgumentException("intervalborder 1 has to be smaller then intervalborder 2");
            return (pValue <= pI2) && (pValue >= pI1);
        }

        /// <summary>
        /// überprüft ob sich Wert zwischen den 2 IntervallRänder I1 & I2 liegt
        /// inclusive Intervallränder
        /// </summary>
        public static bool IsInRange(string pValue, int pI1, int pI2) {
            // A value can pass IsNumeric and still make Int32.Parse throw, for example "1.5" or a
            // number beyond the int range.
            if(String.IsNullOrEmpty(pValue)) throw new ArgumentNullException("pValue");
            if(!IsNumeric(pValue)) throw new ArgumentException("Value is not numeric");
            return IsInRange(Int32.Parse(pValue), pI1, pI2);
        }

        /// <summary>
        /// überprüft ob sich Wert zwischen den 2 IntervallRänder I1 & I2 liegt
        /// inclusive Intervallränder
        /// </summary>
        public static bool IsInRange(double pValue, int pI1, int pI2) {
            // Convert.ToInt32 rounds half to even, so 2.5 is checked as 2 and 3.5 as 4.
            return IsInRange(Convert.ToInt32(pValue), pI1, pI2);
        }

        /// <summary>
        /// überpürft, ob bestimmte Länge einhälgt
        /// </summary>
        public static bool HasMaxLength(string pValue, int pMax) {
            // Null never satisfies a maximum length. The empty string satisfies any pMax of zero
            // or more.
            if(pValue == null) return false;
            return pValue.Length <= pMax;
        }

        /// <summary>
        /// überprüft ob sich Wert in Range I1 und I2 liegt
        /// </summary>
        public static bool IsInRange(long pValue, long pX1, long pX2) {
            // Unlike the int overload, reversed borders do not throw here; the check simply
            // returns false.
            return pValue <= pX2 && pValue >= pX1;
        }
    }
}
