/*
 * Uri is 0 and the default; File is 1.
 */
using System;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.HeaderFooter.Logo
{
    public enum LogoType
    {
        Uri, File
    }
}
