/*
 * Maps DSFinV-K receipt type strings onto BonTypEnum and supplies the date patterns used for
 * DSFinV-K values. IsSecureableReceiptType parses through CastReceiptTypeString, so both share its
 * handling of hyphens and letter case. DSFinVKTimeFormats.GetByEnum turns a DSFinVKDateFormat
 * value into one of its four pattern fields.
 */
using System;
using System.Collections.Generic;


namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.General
{
    public static class DSFinVKHelper
    {

        public static bool IsSecureableReceiptType(string pReceiptTypeAsString)
        {
            // The list is built anew on each call. Only these four types count as secureable, and
            // any other type that parses returns false.
            var tList = new List<BonTypEnum>();
            tList.Add(BonTypEnum.AVBelegabbruch);   // s0420 
            tList.Add(BonTypEnum.Beleg);            // s0440
            tList.Add(BonTypEnum.AVBestellung);     // s1330
            tList.Add(BonTypEnum.AVBelegStorno);    // s2620

            try
            {
                var tType =    CastReceiptTypeString(pReceiptTypeAsString);
                return tList.Contains(tType);

            }
            catch (Exception)
            {
                // Every parse failure reaches the caller as an ArgumentException naming the input,
                // including the ArgumentNullException thrown for null or empty input.
                throw new ArgumentException("could not check value: " + pReceiptTypeAsString);
            }
        }

        // das ist doof, ich weiss, ich habe mich entschieden, die enum zu nehmen, so wie es in der Re schon, so ist
        public static BonTypEnum CastReceiptTypeString(string pAsString)
        {
            if (string.IsNullOrEmpty(pAsString))
            {
                throw new ArgumentNullException("pAsString");
            }

            // Hyphens become underscores before parsing, and parsing ignores case, so "beleg"
            // yields BonTypEnum.Beleg. An unknown name makes Enum.Parse throw.
            string tHelper = pAsString.Replace("-", "_");
            return (BonTypEnum)Enum.Parse(typeof(BonTypEnum), tHelper, true);
        }
    }

    public static class DSFinVKTimeFormats{

        public static string Normal = "yyyy-MM-ddTHH:mm:ss";
        public static string NormalWithoutTime = "yyyy-MM-dd";
        public static string NormalWithoutSeconds = "yyyy-MM-ddTHH:mm";
        /// <summary>
        /// The trailing Z is copied as a literal letter and is not derived from the value, so the
        /// DateTime formatted with this pattern should already be UTC.
        /// </summary>
        public static string TSEDate = "yyyy-MM-ddTHH:mm:ss.fffZ";

        public static string GetByEnum(DSFinVKDateFormat pFormat)
        {
            switch (pFormat)
            {
                case DSFinVKDateFormat.Normal:
                    return Normal;
                case DSFinVKDateFormat.NormalWithoutTime:
                    return NormalWithoutTime;
                case DSFinVKDateFormat.NormalWithoutSeconds:
                    return NormalWithoutSeconds;
                case DSFinVKDateFormat.TSEDate:
                    return TSEDate;
                default:
                    throw new ArgumentOutOfRangeException(nameof(pFormat), pFormat, null);
            }
        }
    }
}
