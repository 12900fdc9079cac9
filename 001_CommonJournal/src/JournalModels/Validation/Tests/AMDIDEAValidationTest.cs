/*
 * Base class for validation tests on IDEA tables. The constructor stores the test name and
 * description. Derived tests report findings through AddValidationError, AddValidationWarning and
 * AddValidationInfo, which add them to Messages under AppliedTestName; errors can also be attached
 * as a note to the row concerned. CheckRowBaseData gives derived tests a shared check of a row's
 * date, clerk and progression reference.
 */
using System;
using System.IO;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.OriginInfo;
using Common_Journal.JournalModels.General.Validation;
using Common_Journal.JournalModels.General.Validation.Details;
using Common_Journal.JournalModels.IDEADesctiptionStandard.General;
using Common_Journal.JournalModels.IDEADesctiptionStandard.Position;
using Common_Journal.JournalModels.IDEADesctiptionStandard.Receipt;
using Common_Journal.JournalModels.Tables.Receipt;

namespace Common_Journal.JournalModels.Validation.Tests;

/// <summary>
/// [AMDIDEAValidationTest.CS]
/// Basic-layout of an IDEA-validation-test
/// Date of creation: 20-03-2023
/// </summary>
public abstract class AMDIDEAValidationTest:AValidationTest
{

    /// <summary>
    /// The base receives null, and the name and description are set afterwards; derived classes
    /// pass fixed strings.
    /// </summary>
    protected AMDIDEAValidationTest(string pName ,string pDesctription):base(null)
    {
        AppliedTestName = pName;
        TestDecription = pDesctription;

    }


    /// <summary>
    /// Points the origin at a file named after the table with a ".csv" extension and at the given
    /// row, which defaults to 0; a null table gives null.
    /// </summary>
    private static DataOriginInfo? CreateDataOriginFromTable(AIDEADescriptionTable? pTable, long pRow = 0)
    {
        if (pTable != null)
        {
            
            return new DataOriginInfo()
            {
                OriginalFile = new FileInfo(pTable.TableName+".csv"),
                TableReference = new TableOriginInfo(pTable.TableName, pRow)
            };
        }
        return null;
    }

    protected void AddValidationError(string pMessage, ValidationDetails? pDetails = null, DataOriginInfo? pOrigin = null,
        AMDIdeaBaseRow? pRow=null)
    {
        // Only errors are written to the row. The notes list is created on demand, so the message
        // is kept with the row as well as in Messages; warnings and info ignore pRow.
        if (pRow != null)
        {
            if (pRow.Notes == null)
            {
                pRow.Notes = new NoteList();
            }
            
            pRow.Notes.AddNote(NoteSender.Validation, pMessage);
        }
        Messages.AddError(AppliedTestName, pMessage, pDetails, pOrigin);
       
    }

    protected void AddValidationWarning(string pMessage, ValidationDetails? pDetails = null, DataOriginInfo? pOrigin = null,
        AMDIdeaBaseRow? pRow = null)
    {
        Messages.AddWarning(AppliedTestName , pMessage, pDetails, pOrigin);

    }

    protected void AddValidationInfo(string pMessage, ValidationDetails? pDetails = null, DataOriginInfo? pOrigin = null,
        AMDIdeaBaseRow? pRow = null)
    {
        Messages.AddInfo(AppliedTestName , pMessage, pDetails, pOrigin);

    }
    private ValidationDetails CreateDetails_ValueMissmatch(decimal pExpectedValue , decimal pCurrentValue)
    {
        ValidationDetails details = new ValidationDetails();
        details.AddExpectedAndCurrentValue(pExpectedValue, pCurrentValue);
        return details;
    }

    /// <summary>
    /// Throws ArgumentNullException for a null table or row. Each failed check adds its own message
    /// with an empty details object and an origin made of the table name and the row's PkID.
    /// </summary>
    protected void CheckRowBaseData(AMDIdeaBaseRow? pRow, AIDEADescriptionTable? pTable, bool pProgressionNeeded = true)
    {
        if (pTable == null)
        {
            throw new ArgumentNullException(nameof(pTable));
        }

        if (pRow == null)
        {
            throw new ArgumentNullException(nameof(pRow));
        }
        ValidationDetails? details;

        var origin = new DataOriginInfo()
        {
            TableReference = new TableOriginInfo(pTable.TableName, pRow.PkID)
        };

        if (!pRow.DateIsSet())
        {
            details = new ValidationDetails();
            AddValidationError("Date of record is missing", details, origin);
        }

        // An error when the clerk is missing, or when it has a name but ID 0; a clerk with an
        // empty name and ID 0 passes.
        if (pRow.Clerk == null || (!string.IsNullOrEmpty(pRow.Clerk.ClerkName) && pRow.Clerk.ClerkID == 0))
        {
            details = new ValidationDetails();

            AddValidationError("Clerk of record is not set", details, origin);
        }

        // BelongsToPkID of 0 means no progression reference. It yields only a warning, and only
        // when pProgressionNeeded is true.
        if (pRow.BelongsToPkID == 0)
        {
            if (pProgressionNeeded)
            {
                details = new ValidationDetails();

                AddValidationWarning("progression-reference is not set", details, origin);
            }
        }
    }
}
