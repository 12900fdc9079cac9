using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Common_Journal.Converter.ResultParameter;
using Common_Journal.General.Enumerals;
using Common_Journal.JournalModels;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel;
using Common_Journal.JournalModels.Combined.StandardJournal.Current;
using Common_Journal.JournalModels.General;

// the journal index copies each file into one place in the temp folder, so the tests run one after another
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace CommonJournal.Tests
{
    /// <summary>Journal files made byte by byte: records of two classification bytes (P1, P2),
    /// tab-separated fields and a closing 0 byte.</summary>
    internal static class Journals
    {
        public static DirectoryInfo NewFolder()
        {
            // the program reads the registers' numbers on a German machine
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "CJ_" + Guid.NewGuid().ToString("N")));
        }

        public static byte[] Record(byte pP1, byte pP2, params string[] pFields)
        {
            var bytes = new List<byte> { pP1, pP2 };
            bytes.AddRange(Encoding.ASCII.GetBytes(string.Join("\t", pFields)));
            bytes.Add(0);
            return bytes.ToArray();
        }

        public static FileInfo Write(DirectoryInfo pDir, string pName, params byte[][] pRecords)
        {
            var file = new FileInfo(Path.Combine(pDir.FullName, pName));
            File.WriteAllBytes(file.FullName, pRecords.SelectMany(r => r).ToArray());
            return file;
        }

        /// <summary>A registration receipt of an EJ-ALL register: 2 x Cola at 1.50, 19 % tax, paid cash 5.00, change 2.00;
        /// pMore: records that come before the day's Z report.</summary>
        public static FileInfo EjAllFile(DirectoryInfo pDir, params byte[][] pMore)
        {
            return Write(pDir, "EJALL_1.dat", new[] {
                Record(0xD0, 0xFF, "20261201", "0800", "16", "1", "3"),
                Record(0xD0, 0x04, "ER-260"),
                Record(0xD0, 0x01, "4711"),
                Record(0xD0, 0x02, "USt-IdNr. DE123456789"),
                Record(0xD0, 0x05, "2.1.0"),
                Record(0x50, 0xFF, "20261201", "0930", "17", "1", "3"),
                Record(0x50, 0x02, "7", "Cola", "2", "1.50", "3.00", "1"),
                Record(0x50, 0x07, "1", "2.52", "0.48", "3.00", "19.00"),
                Record(0x50, 0x0F, "1", "BAR", "5.00"),
                Record(0x50, 0x14, "Rueckgeld", "2.00") }.Concat(pMore).Concat(new[] {
                Record(0x92, 0xFF, "20261201", "2200", "18", "1", "3"),
                Record(0x92, 0xFE, "1"),
                Record(0x92, 0x05, "UMSATZ 1", "1", "3.00"),
                Record(0x92, 0x19, "NETTO", "1", "2.52") }).ToArray());
        }

        /// <summary>A registration receipt of an IXNOVIK register: department sale 4.00 at 7 %, paid cash; the day's Z report.</summary>
        public static FileInfo IxnovikFile(DirectoryInfo pDir)
        {
            return Write(pDir, "JOURNAL1.ej",
                Record(0x01, 0x99, "3", "Anna", "01.12.2026", "42", "1", "10:15"),
                Record(0x01, 0x04, "2", "Kuchen", "1", "4.00", "4.00", "2"),
                Record(0x01, 0x07, "2", "3.74", "0.26", "7%", "4.00"),
                Record(0x01, 0x06, "CASH", "4.00"),
                Record(0x62, 0x99, "3", "Anna", "01.12.2026", "43", "1", "22:00"));
        }

        public static StandardJournal ToStandardJournal(P1P2BasedModel pModel, FileInfo pFile)
        {
            pModel.SetFiles(new List<FileInfo> { pFile });
            pModel.CreateIndex_Sync();
            pModel.Interpret(new InterpretationParameter());
            var result = pModel.Convert(new ConversionParameter
            {
                SourceModel = pModel,
                TargetModel = DatamodelFactory.GetMetadataByType(FiscalDataModel.StandardJournal),
                InterpretationParameter = new InterpretationParameter()
            });
            return (StandardJournal)result.ConvertedData;
        }
    }
}
