using System.Security.Cryptography;
using System.Text;
using CytaNex.Helper.ByteList;

namespace BribeLix.Helper
{
    /// <summary>
    /// The factory PUK and PINs a new TSE starts with.
    /// </summary>
    public class InitialSecurityValues
    {
        public string InitialPUK { get; set; }
        public string InitialAdminPIN { get; set; }
        public string InitialTimeAdminPIN { get; set; }

        public override string ToString()
        {
            return $"PUK: {InitialPUK}, AdminPIN: {InitialAdminPIN}, TimeAdminPIN: {InitialTimeAdminPIN}";
        }
    }

    /// <summary>
    /// A new TSE derives its initial PUK (6 digits) and PINs (5 digits each) from its serial:
    /// consecutive bytes of the SHA-256 hash of the serial, each taken modulo 10.
    /// </summary>
    public static class InitialPINCalculationHelper
    {
        public static InitialSecurityValues CalculateInitialSecurityValues(ByteList pSerial)
        {
            if (pSerial == null || pSerial.Count == 0 || pSerial.AllBytesNotSet())
            {
                return null;
            }
            byte[] hash;
            using (var sha = SHA256.Create())
            {
                hash = sha.ComputeHash(pSerial.ToArray());
            }
            return new InitialSecurityValues
            {
                InitialPUK = Digits(hash, 0, 6),
                InitialAdminPIN = Digits(hash, 6, 5),
                InitialTimeAdminPIN = Digits(hash, 11, 5)
            };
        }

        private static string Digits(byte[] pHash, int pOffset, int pCount)
        {
            var result = new StringBuilder();
            for (var i = pOffset; i < pOffset + pCount; i++)
            {
                result.Append(pHash[i] % 10);
            }
            return result.ToString();
        }
    }
}
