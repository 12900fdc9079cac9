/*
 * Runs the taxonomy-to-CSV converter end to end. One cash point closing is written as JSON into a
 * fresh temp directory, converted, and the first data row of the transactions, lines and lines_vat
 * tables is checked, along with the vat table's row count. Each checked row begins with the serial
 * number, creation timestamp and closing number as a shared key. A second test expects an empty
 * file list to be rejected with ArgumentException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Taxonomie2CSVWrapper_BL;
using Xunit;

namespace Taxonomie.Tests
{
    public class Taxonomie2CSVConverterTests
    {
        // One closing as Common_Journal writes it (Newtonsoft, indented): one receipt with one line.
        private const string Closing = @"{
  ""cash_point_closing"": {
    ""number"": 7,
    ""taxonomy_version"": ""1.0"",
    ""head"": {
      ""company"": { ""name"": ""Cafe"", ""location"": { ""cash_register"": { ""serial_number"": ""SN1"",
        ""vat_definitions"": [ { ""id"": 1, ""percentage"": 19.0, ""description"": ""Regelsteuersatz"" } ] } } },
      ""creation_date"": ""2024-03-05T20:00:00+01:00""
    },
    ""transactions"": [ {
      ""head"": { ""type"": ""Beleg"", ""number"": 12, ""storno"": true },
      ""data"": { ""full_amount_incl_vat"": 11.9, ""lines"": [ {
        ""line_number"": ""1"", ""text"": ""Kaffee"", ""business_case"": { ""type"": ""Umsatz"",
          ""amounts_per_vat_id"": [ { ""id"": 1, ""incl_vat"": 11.9, ""excl_vat"": 10.0, ""vat"": 1.9 } ] },
        ""item"": { ""number"": ""42"", ""quantity"": 2.0, ""price_per_unit"": 5.95 } } ] }
    } ]
  }
}";

        [Fact]
        public void Convert_RunsTheScriptAndReturnsTheClosingsCsvTables()
        {
            // The converter finds Script/ and 3rdParty/ relative to the working directory.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            // A GUID in the name gives each run its own directory, so repeated runs don't see each
            // other's files.
            var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "tax2csv_" + Guid.NewGuid().ToString("N")));
            var json = new FileInfo(Path.Combine(dir.FullName, "TAX2024_3_5_SN1_7.json"));
            File.WriteAllText(json.FullName, Closing);

            var result = Taxonomie2CSVConverter.Convert(new Tax2CSVParameter
            {
                Files2Convert = new List<FileInfo> { json },
                TargetDirectory = new DirectoryInfo(Path.Combine(dir.FullName, "csv"))
            });

            // Single throws if the named table is missing or appears twice. Index 1 is the first
            // data row after the header.
            Func<string, string[]> table = name => File.ReadAllLines(result.ResultFiles.Single(f => f.Name == name).FullName);
            // The key columns are quoted, joined by semicolons, and keep the timestamp exactly as
            // written in the JSON.
            const string key = "\"SN1\";\"2024-03-05T20:00:00+01:00\";\"7\";";
            Assert.Equal(key + "\"12\";\"\";\"Beleg\";\"1\";\"\";\"\";\"\";\"\";\"\";\"\";\"\";\"11.9\";\"\"", table("transactions.csv")[1]);
            Assert.Equal(key + "\"12\";\"1\";\"Kaffee\";\"Umsatz\";\"\";\"\";\"42\";\"\";\"2\";\"5.95\";\"\";\"\"", table("lines.csv")[1]);
            Assert.Equal(key + "\"12\";\"1\";\"1\";\"11.9\";\"10\";\"1.9\"", table("lines_vat.csv")[1]);
            // A header plus one row for the single VAT definition in the closing.
            Assert.Equal(2, table("vat.csv").Length);
            // Deletes the temp directory recursively, including the csv output directory inside
            // it.
            Directory.Delete(dir.FullName, true);
        }

        [Fact]
        public void Convert_WithoutFilesIsRefused()
        {
            // The target directory is an existing temp path, so only the empty Files2Convert list
            // can cause the rejection.
            Assert.Throws<ArgumentException>(() => Taxonomie2CSVConverter.Convert(new Tax2CSVParameter
            {
                Files2Convert = new List<FileInfo>(),
                TargetDirectory = new DirectoryInfo(Path.GetTempPath())
            }));
        }
    }
}
