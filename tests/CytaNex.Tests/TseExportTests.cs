/*
 * Tests the reading and checking of TSE log messages. A TestTse makes a P-256 key and a
 * self-signed certificate once for the class, FinishTransaction builds a finish-transaction
 * message whose serial number is the SHA-256 of that key, and Sign puts a plain r||s signature on
 * it. The signed bytes then reach a reader by three routes: a tar archive written by WriteTar, a
 * verification text, and a bare log file of concatenated records. Each route's test checks that
 * the read message keeps its fields and that Verify accepts the matching certificate. One test
 * checks that Verify rejects changed data, a foreign key, a missing signature and a null
 * certificate, and another checks the signature-counter filter's range on tar entry names alone.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using CytaNex.Commands.BaseCommands.Export.Filter.SigCount;
using CytaNex.Helper.ByteList;
using CytaNex.Helper.TarContainer;
using CytaNex.IF;
using CytaNex.LogMessages;
using CytaNex.LogMessages.ApplicationData.Transaction;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.General;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Payment;
using CytaNex.LogMessages.Helper;
using CytaNex.LogMessages.Meta;
using CytaNex.LogMessages.Sig;
using SignatureAlgorithm = CytaNex.LogMessages.Meta.SignatureAlgorithm;
using ICSharpCode.SharpZipLib.Tar;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Crypto.Signers;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using Xunit;

namespace CytaNex.Tests
{
    /// <summary>The TSE's key, as a TSE holds it: an ECDSA P-256 key and its self-signed certificate.</summary>
    internal class TestTse
    {
        /// <summary>
        /// Kept as the BouncyCastle pair so Sign can use the private half directly; Certificate and
        /// PublicKey are both derived from it in the constructor.
        /// </summary>
        public readonly AsymmetricCipherKeyPair Key;
        public readonly X509Certificate2 Certificate;
        public readonly byte[] PublicKey;

        public TestTse()
        {
            // A fresh random key on each construction, so a second TestTse never shares this one's
            // key, which the failing-verification test relies on.
            var generator = GeneratorUtilities.GetKeyPairGenerator("ECDSA");
            generator.Init(new ECKeyGenerationParameters(Org.BouncyCastle.Asn1.Sec.SecObjectIdentifiers.SecP256r1, new SecureRandom()));
            Key = generator.GenerateKeyPair();
            var certGen = new X509V3CertificateGenerator();
            // Issuer equals subject and the validity runs from one day before to one day after
            // construction, so the certificate is current while the tests run.
            certGen.SetSerialNumber(BigInteger.One);
            certGen.SetIssuerDN(new X509Name("CN=Test TSE"));
            certGen.SetSubjectDN(new X509Name("CN=Test TSE"));
            certGen.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            certGen.SetNotAfter(DateTime.UtcNow.AddDays(1));
            certGen.SetPublicKey(Key.Public);
            var cert = certGen.Generate(new Asn1SignatureFactory("SHA256WITHECDSA", Key.Private));
            // Re-encoded into the .NET certificate type, which Verify takes and whose raw bytes
            // Pem writes out.
            Certificate = new X509Certificate2(cert.GetEncoded());
            // Uncompressed point encoding, 0x04 then the 32-byte X and 32-byte Y, 65 bytes in all;
            // the message serial number and the verification text are both built from these bytes.
            PublicKey = ((ECPublicKeyParameters)Key.Public).Q.GetEncoded(false);
        }

        /// <summary>
        /// Base64 of the DER encoding on one line between the PEM markers; the tar test stores this
        /// text as TSE_cert.pem.
        /// </summary>
        public string Pem => "-----BEGIN CERTIFICATE-----\n" + Convert.ToBase64String(Certificate.RawData) + "\n-----END CERTIFICATE-----\n";

        /// <summary>Signs as the TSE does: plain r||s over SHA-256 of the entries version..logTime (container content).</summary>
        public byte[] Sign(LogMessage pMessage)
        {
            // The signature is cleared before serialising and set only after signing, so the bytes
            // hashed are taken from the message with no signature set.
            pMessage.Signature = null;
            byte[] full = pMessage.ToByteArray();
            // Skips the outer DER tag and length so only the content is hashed: a length byte
            // below 0x80 is the short form, header 2; otherwise its low seven bits count the
            // length bytes that follow, e.g. 0x82 gives 2 + 2 = 4.
            int header = full[1] >= 0x80 ? 2 + (full[1] & 0x7F) : 2;
            var signer = new ECDsaSigner();
            signer.Init(true, Key.Private);
            // ECDSA over the SHA-256 digest of the bytes from the end of the header to the end of
            // the array; the signer returns r and s.
            BigInteger[] rs = signer.GenerateSignature(SHA256.Create().ComputeHash(full, header, full.Length - header));
            // Each of r and s is left-padded to 32 unsigned big-endian bytes and joined, giving
            // the 64-byte plain form named by ecdsa_plain_SHA256 rather than a DER sequence.
            byte[] plain = Org.BouncyCastle.Utilities.BigIntegers.AsUnsignedByteArray(32, rs[0])
                .Concat(Org.BouncyCastle.Utilities.BigIntegers.AsUnsignedByteArray(32, rs[1])).ToArray();
            // Stored on the message and also returned, so a caller can base64 the raw value into a
            // verification text.
            pMessage.Signature = new Signature { SignatureValue = new ByteList(plain) };
            return plain;
        }
    }

    public class TseExportTests
    {
        /// <summary>
        /// One key for the whole class: every test signs with it and verifies against its
        /// certificate.
        /// </summary>
        private static readonly TestTse Tse = new TestTse();

        /// <summary>
        /// Builds an unsigned finish-transaction message for client KASSE1, transaction 7, with one
        /// cash payment of 12.50; only the signature counter varies, so callers can make distinct
        /// records.
        /// </summary>
        private static LogMessage FinishTransaction(long pCounter)
        {
            var invoice = new InvoiceProcessData { DSFinVKProcessType = DSFinVKProcessType.Beleg };
            invoice.AddPaymentSum(12.50m, DSFinVKPaymentType.Bar);
            return new LogMessage
            {
                Version = 2,
                ApplicationData = new CytaNex.LogMessages.ApplicationData.ApplicationData
                {
                    CertifiedDataType = CertifiedDataType.LogTra,
                    CertifiedData = new CertifiedDataTransaction
                    {
                        OperationType = OperationType.FinishTransaction,
                        ClientID = "KASSE1",
                        TransactionID = 7,
                        ProcessData = invoice,
                        ProcessDataType = new ProcessDataDataType(AoProcessDataType.Kassenbeleg) { Version = 1 },
                    }
                },
                ProtocolData = new CytaNex.LogMessages.ProtocolData.ProtocolData
                {
                    SerialNumber = new ByteList(SHA256.Create().ComputeHash(Tse.PublicKey)),
                    SignatureAlgorithm = SignatureAlgorithm.ecdsa_plain_SHA256,
                    SignatureCounter = pCounter,
                    LogTime = new DateTime(2026, 12, 13, 10, 0, 0),
                }
            };
        }

        /// <summary>
        /// Writes each name and byte pair as a tar entry in a new, uniquely named temp file; the
        /// size goes into the header before PutNextEntry, and disposing the stream finishes the
        /// archive. The caller deletes the file.
        /// </summary>
        private static FileInfo WriteTar(params (string Name, byte[] Data)[] pEntries)
        {
            var file = new FileInfo(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".tar"));
            using (var tar = new TarOutputStream(File.Create(file.FullName), Encoding.ASCII))
            {
                foreach (var entry in pEntries)
                {
                    var header = TarEntry.CreateTarEntry(entry.Name);
                    header.Size = entry.Data.Length;
                    tar.PutNextEntry(header);
                    tar.Write(entry.Data, 0, entry.Data.Length);
                    tar.CloseEntry();
                }
            }
            return file;
        }

        [Fact]
        public void TarExport_GivesLogMessagesCertificatesAndInfo_AndTheSignatureVerifies()
        {
            var message = FinishTransaction(42);
            Tse.Sign(message);
            // The log entry's name carries the same counter (Sig-42), transaction number (No-7)
            // and client as the message inside it.
            var tar = WriteTar(
                ("Unixt_1797156000_Sig-42_Log-Tra_No-7_Finish_Client-KASSE1.log", message.ToByteArray()),
                ("TSE_cert.pem", Encoding.ASCII.GetBytes(Tse.Pem)),
                ("info.csv", Encoding.ASCII.GetBytes("description:,\"Test TSE\",manufacturer:,\"Maker\",version:,\"1.0.2\"")));

            TarContainerFileList files = TarContainerInterpreter.Interpret(tar);
            // Deleted straight after interpreting; every assertion below uses only the returned
            // file list.
            tar.Delete();

            var read = Assert.Single(files.GetLogMessages());
            Assert.Equal(42, read.ProtocolData.SignatureCounter);
            Assert.Equal(new DateTime(2026, 12, 13, 10, 0, 0), read.ProtocolData.LogTime);
            Assert.Equal(SignatureAlgorithm.ecdsa_plain_SHA256, read.ProtocolData.SignatureAlgorithm);
            Assert.True(read.IsFinishTransaction());
            Assert.Equal("KASSE1", read.GetTransactionData().ClientID);
            Assert.Equal(7, read.GetTransactionData().TransactionID);
            // With a single log message, the highest transaction ID is that message's 7.
            Assert.Equal(7, files.GetMaxTransactionID());
            // Exactly one certificate comes from the PEM entry, and Verify is checked against it
            // below.
            var cert = Assert.Single(files.GetCertificates());
            Assert.Equal("Maker", files.GetInfoFile().Manufacturer);
            // Verifies because Sign hashed the same content that was written into the tar.
            Assert.True(read.Verify(cert));
        }

        [Fact]
        public void Verify_FailsForChangedDataAnotherKeyOrNoSignature()
        {
            var message = FinishTransaction(5);
            Tse.Sign(message);
            // The cast picks the constructor that parses raw bytes, so the checks run on a freshly
            // parsed message and not on the signed object.
            var read = new LogMessage((System.Collections.Generic.IReadOnlyCollection<byte>)message.ToByteArray());
            Assert.True(read.Verify(Tse.Certificate));

            // A new TestTse has its own random key, so its certificate must not verify.
            Assert.False(read.Verify(new TestTse().Certificate));
            // Changing the counter from 5 to 6 alters the signed content, so verification must
            // fail.
            read.ProtocolData.SignatureCounter = 6;
            Assert.False(read.Verify(Tse.Certificate));
            // The counter is put back first, so the next failure comes from the missing signature
            // alone.
            read.ProtocolData.SignatureCounter = 5;
            read.Signature = null;
            Assert.False(read.Verify(Tse.Certificate));
            // A null certificate gives false rather than an exception.
            Assert.False(read.Verify(null));
        }

        [Fact]
        public void VerificationText_GivesTheReceiptsLogMessage_WhichVerifies()
        {
            // The fields in order are version, client, process type with its version, process data
            // with amounts and payment, transaction 7, counter 42, start and log times, algorithm,
            // time format, signature and the base64 public key; only the signature field varies.
            string Text(string pSignature) => "V2;KASSE1;Kassenbeleg-V1;Beleg^0.00_0.00_0.00_0.00_0.00^12.50:Bar;7;42;" +
                "2026-12-13T09:59:50.000Z;2026-12-13T10:00:00.000Z;ecdsa-plain-SHA256;unixTime;" + pSignature + ";" +
                Convert.ToBase64String(Tse.PublicKey);
            // Converted once with an empty signature field to get the message content that is
            // signed.
            var signature = Tse.Sign(VerificationTextConverter.Convert(Text("")));

            // Converted again with the real base64 signature; the content matches the first
            // conversion, so this message must verify.
            LogMessage message = VerificationTextConverter.Convert(Text(Convert.ToBase64String(signature)));

            Assert.Equal(42, message.ProtocolData.SignatureCounter);
            Assert.Equal(new DateTime(2026, 12, 13, 10, 0, 0), message.ProtocolData.LogTime);
            // The serial number is derived from the public key as its SHA-256 digest, just as
            // FinishTransaction builds it.
            Assert.Equal(SHA256.Create().ComputeHash(Tse.PublicKey), message.ProtocolData.SerialNumber.ToArray());
            var transaction = message.GetTransactionData();
            Assert.Equal("KASSE1", transaction.ClientID);
            Assert.Equal(7, transaction.TransactionID);
            // The process-data part 12.50:Bar becomes a single payment of 12.50.
            Assert.Equal(12.50m, ((InvoiceProcessData)transaction.ProcessData).PaymentAmounts.Single().Amount);
            Assert.True(message.Verify(Tse.Certificate));
        }

        [Fact]
        public void SignatureCounterFilter_KeepsOnlyFilesInsideItsRange()
        {
            // Both bounds are inclusive: counters 10 and 20 are kept, 9 and 21 are filtered out.
            var filter = new SignatureCounterFilter { Start = 10, End = 20 };
            // Only the header name is set, so the filter decides on the Sig- part of the entry
            // name without any content.
            TarContainerFile Entry(long pCounter) => new TarContainerFile
            {
                Header = new TarHeader { Name = "Unixt_1797156000_Sig-" + pCounter + "_Log-Tra_No-7_Finish_Client-KASSE1.log" }
            };

            Assert.False(filter.IsFilteredOut(Entry(10)));
            Assert.False(filter.IsFilteredOut(Entry(20)));
            Assert.True(filter.IsFilteredOut(Entry(9)));
            Assert.True(filter.IsFilteredOut(Entry(21)));
        }

        [Fact]
        public void LogMessageFile_GivesEachRecordWhole_WhateverItsLength()
        {
            // Three records that differ only in their signature counter.
            var messages = new[] { FinishTransaction(42), FinishTransaction(43), FinishTransaction(44) };
            foreach (var message in messages)
            {
                Tse.Sign(message);
            }
            var file = new FileInfo(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".log"));
            // The records are joined with no separator, so the reader has to find each record's
            // end from its own encoded length.
            File.WriteAllBytes(file.FullName, messages.SelectMany(pMessage => pMessage.ToByteArray()).ToArray());

            var read = new LogMessages.LogMessages(file);
            // The file is deleted right after construction, and the assertions still find all
            // three records.
            file.Delete();

            Assert.Equal(new long[] { 42, 43, 44 }, read.Select(pMessage => pMessage.ProtocolData.SignatureCounter));
            // The last record, counter 44, still verifies, so its bytes were not cut or shifted by
            // the two records before it.
            Assert.True(read[2].Verify(Tse.Certificate));
        }
    }
}
