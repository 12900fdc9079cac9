/*
 * Builds a receipt header from a header record whose content fields hold, in order, clerk number,
 * clerk name, date, receipt number, ECR number and time. Each field is read in its own try block.
 * An unreadable field keeps its default (0 or empty string) and adds a transformation note to the
 * header, and conversion carries on. Date and time are then combined and parsed, and the ECR
 * number is parsed after every '#' is stripped.
 */
namespace Common_Journal.Converter.IXNOVIK
{
    using System;

    using Common_Journal.JournalModels.General;
    using Common_Journal.JournalModels.P1P2BasedModel.Record;
    using Common_Journal.JournalModels.StandardJournal.Current.Receipt.HeaderFooter.Header;

    public static class HeaderConverter
    {
        public static ReceiptHeader Convert(P1P2BasedRecord pP1P2BasedHeader, bool pTraining = false, bool pCopy = false)
        {
            if (pP1P2BasedHeader == null)
            {
                throw new ArgumentNullException("pP1P2BasedHeader");
            }

            var lRet = new ReceiptHeader();

            var lContent = pP1P2BasedHeader.Content;

            long lClerkNumber = 0;
            try
            {
                lClerkNumber = lContent.GetContentAsLong(0);
            }
            catch (Exception)
            {
                lRet.Notes.AddNote(JournalModels.General.NoteSender.Transformation, "could not convert: clerkNumber");
            }

            string lClerkName = "";
            try
            {
                lClerkName = lContent.GetContentAsString(1);
            }
            catch (Exception)
            {
                lRet.Notes.AddNote(JournalModels.General.NoteSender.Transformation, "could not convert: clerkName");
            }

            string lDate = "";
            try
            {
                lDate = lContent.GetContentAsString(2);
            }
            catch (Exception)
            {
                lRet.Notes.AddNote(JournalModels.General.NoteSender.Transformation, "could not convert: clerkName");
            }

            long lReceiptNumber = 0;
            try
            {
                lReceiptNumber = lContent.GetContentAsLong(3);
            }
            catch (Exception)
            {
                lRet.Notes.AddNote(JournalModels.General.NoteSender.Transformation, "could not convert: receiptName");
            }

            string lECRNumber = "";
            try
            {
                lECRNumber = lContent.GetContentAsString(4);
            }
            catch (Exception)
            {
                lRet.Notes.AddNote(JournalModels.General.NoteSender.Transformation, "could not convert: ecr-number");
            }

            string lTime = "";
            try
            {
                lTime = lContent.GetContentAsString(5);
            }
            catch (Exception)
            {
                lRet.Notes.AddNote(JournalModels.General.NoteSender.Transformation, "could not convert: time");
            }

            // If both parts are missing, the string is a single space, which counts as whitespace.
            // Parsing is then skipped and EndDateTime stays DateTime.MinValue. Text that
            // DateTime.Parse rejects also leaves MinValue, and no note is added.
            string lDateTime = lDate + " " + lTime;
            var lParsedDateTime = DateTime.MinValue;
            try 
            {
                if (!string.IsNullOrWhiteSpace(lDateTime))
                {

                    // DateTime.Parse follows the current culture, so the same date text can parse
                    // differently on machines with different culture settings.
                    lParsedDateTime = DateTime.Parse(lDateTime);
                }
            }
            catch (Exception)
            {
               
            }
          
            lRet.ClerkInfo = new Clerk(lClerkNumber, lClerkName);
            lRet.EndDateTime = lParsedDateTime;
            lRet.ReceiptNumber = lReceiptNumber;
            long lParsedECRNumber = 0;
            if (!string.IsNullOrEmpty(lECRNumber))
            {
                try
                {
                    // Removes every '#' before parsing, so "#12" gives 12. An empty value, or one
                    // that still fails to parse, leaves the ECR number at 0.
                    lParsedECRNumber = long.Parse(lECRNumber.Replace("#", ""));
                }
                catch (Exception)
                {
                }
            }

            lRet.ECRNumber = lParsedECRNumber;
            // The training and copy flags come from the caller's arguments, not from the record.
            lRet.IsTrainingReceipt = pTraining;
            lRet.IsCopy = pCopy;
            return lRet;
        }
    }
}
