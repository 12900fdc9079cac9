// Stand-in for the TSE device: its signing key, certificate and signed log messages, exported
// as a tar (log messages, certificate, info.csv).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using ICSharpCode.SharpZipLib.Tar;
using Org.BouncyCastle.Asn1.Sec;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Digests;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Crypto.Signers;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Utilities;
using Org.BouncyCastle.X509;

namespace TSEDrive
{
    /// <summary>
    /// Log messages are DER as in the BSI TSE export: version, certified data type, certified
    /// data (tags 0x80-0x85), serial, signature algorithm (ecdsa-plain-SHA256), signature
    /// counter, log time (unix), signature. The signature (r||s over P-256) covers the encoded
    /// elements from version to log time.
    /// </summary>
    public class LogStore
    {
        private static readonly byte[] OidTransactionLog = { 0x04, 0x00, 0x7F, 0x00, 0x07, 0x03, 0x07, 0x01, 0x01 };
        private static readonly byte[] OidEcdsaPlainSha256 = { 0x04, 0x00, 0x7F, 0x00, 0x07, 0x01, 0x01, 0x04, 0x01, 0x03 };

        private readonly ECPrivateKeyParameters mPrivateKey;
        private readonly byte[] mCertificate;
        private readonly List<KeyValuePair<string, byte[]>> mFiles = new List<KeyValuePair<string, byte[]>>();

        public byte[] PublicKey { get; }
        public byte[] Serial { get; }
        public long CertificateExpiry { get; }
        public long SignatureCounter { get; private set; }

        public class Entry
        {
            public long LogTime, SignatureCounter;
            public byte[] Signature;
        }

        public LogStore()
        {
            // Each new LogStore makes a fresh P-256 key pair, so its serial and certificate differ
            // from one instance to the next, unlike a real TSE, which keeps its key on the device.
            var generator = new ECKeyPairGenerator();
            generator.Init(new ECKeyGenerationParameters(SecObjectIdentifiers.SecP256r1, new SecureRandom()));
            var keys = generator.GenerateKeyPair();
            mPrivateKey = (ECPrivateKeyParameters)keys.Private;
            PublicKey = ((ECPublicKeyParameters)keys.Public).Q.GetEncoded(false);
            Serial = Sha256(PublicKey);
            var expiry = DateTime.UtcNow.Date.AddYears(5);
            CertificateExpiry = new DateTimeOffset(expiry).ToUnixTimeSeconds();
            // The certificate is self-signed with the TSE's own key, unlike a real TSE, whose
            // certificate is issued by a certification authority.
            var certificate = new X509V3CertificateGenerator();
            var name = new X509Name("CN=" + BitConverter.ToString(Serial).Replace("-", "") + ",O=TSE drive stand-in");
            certificate.SetSerialNumber(BigInteger.One);
            certificate.SetIssuerDN(name);
            certificate.SetSubjectDN(name);
            certificate.SetNotBefore(DateTime.UtcNow.Date.AddDays(-1));
            certificate.SetNotAfter(expiry);
            certificate.SetPublicKey(keys.Public);
            mCertificate = certificate.Generate(new Asn1SignatureFactory("SHA256WITHECDSA", mPrivateKey)).GetEncoded();
        }

        /// <summary>
        /// Signs and stores one transaction log message with the next signature counter.
        /// </summary>
        public Entry Add(string pOperation, string pClientID, byte[] pProcessData, string pProcessType, long pTransactionNumber, long pLogTime)
        {
            var entry = new Entry { LogTime = pLogTime, SignatureCounter = ++SignatureCounter };
            var signed = Concat(
                Tlv(0x02, Integer(2)), Tlv(0x06, OidTransactionLog),
                Tlv(0x80, Ascii(pOperation)), Tlv(0x81, Ascii(pClientID)), Tlv(0x82, pProcessData),
                Tlv(0x83, Ascii(pProcessType)), Tlv(0x85, Integer(pTransactionNumber)),
                Tlv(0x04, Serial), Tlv(0x30, Tlv(0x06, OidEcdsaPlainSha256)),
                Tlv(0x02, Integer(entry.SignatureCounter)), Tlv(0x02, Integer(pLogTime)));
            var signer = new ECDsaSigner(new HMacDsaKCalculator(new Sha256Digest()));
            signer.Init(true, mPrivateKey);
            var rs = signer.GenerateSignature(Sha256(signed));
            entry.Signature = Concat(BigIntegers.AsUnsignedByteArray(32, rs[0]), BigIntegers.AsUnsignedByteArray(32, rs[1]));
            var body = Concat(signed, Tlv(0x04, entry.Signature));
            // The outer length always takes the long form, which the log readers expect.
            var header = Concat(new byte[] { 0x30 }, Length(body.Length, true));
            var kind = pOperation.Replace("Transaction", "");
            var fileName = $"Unixt_{pLogTime}_Sig-{entry.SignatureCounter}_Log-Tra_No-{pTransactionNumber}_{kind}_Client-{pClientID.Replace('_', '-')}.log";
            mFiles.Add(new KeyValuePair<string, byte[]>(fileName, Concat(header, body)));
            return entry;
        }

        /// <summary>
        /// The export: every log message, the certificate as PEM and info.csv.
        /// </summary>
        public byte[] ToTar()
        {
            var pem = "-----BEGIN CERTIFICATE-----\n" + Convert.ToBase64String(mCertificate, Base64FormattingOptions.InsertLineBreaks) + "\n-----END CERTIFICATE-----\n";
            var files = new List<KeyValuePair<string, byte[]>>(mFiles)
            {
                new KeyValuePair<string, byte[]>(BitConverter.ToString(Serial).Replace("-", "") + "_X509.pem", Encoding.ASCII.GetBytes(pem)),
                new KeyValuePair<string, byte[]>("info.csv", Encoding.ASCII.GetBytes("description:,\"Stand-in TSE drive\",manufacturer:,\"TSE drive stand-in\",version:,\"1.0.2\""))
            };
            using (var memory = new MemoryStream())
            {
                using (var tar = new TarOutputStream(memory, Encoding.ASCII) { IsStreamOwner = false })
                {
                    foreach (var file in files)
                    {
                        var entry = TarEntry.CreateTarEntry(file.Key);
                        entry.Size = file.Value.Length;
                        entry.ModTime = DateTime.UtcNow;
                        tar.PutNextEntry(entry);
                        tar.Write(file.Value, 0, file.Value.Length);
                        tar.CloseEntry();
                    }
                }
                return memory.ToArray();
            }
        }

        private static byte[] Sha256(byte[] pData)
        {
            using (var sha = System.Security.Cryptography.SHA256.Create())
            {
                return sha.ComputeHash(pData);
            }
        }

        private static byte[] Ascii(string pText) => Encoding.ASCII.GetBytes(pText ?? "");

        private static byte[] Concat(params byte[][] pParts) => pParts.SelectMany(p => p).ToArray();

        private static byte[] Tlv(byte pTag, byte[] pValue)
        {
            return Concat(new[] { pTag }, Length(pValue.Length, false), pValue);
        }

        private static byte[] Length(int pLength, bool pLongForm)
        {
            if (pLength < 128 && !pLongForm) { return new[] { (byte)pLength }; }
            var bytes = TSEDevice.BigEndian(pLength, 4).SkipWhile((b, i) => i < 3 && b == 0).ToArray();
            return Concat(new[] { (byte)(0x80 | bytes.Length) }, bytes);
        }

        private static byte[] Tlv(byte pTag, params byte[][] pChildren) => Tlv(pTag, Concat(pChildren));

        /// <summary>
        /// DER INTEGER content: big-endian, shortest two's complement form.
        /// </summary>
        private static byte[] Integer(long pValue)
        {
            var bytes = TSEDevice.BigEndian(pValue, 8).SkipWhile((b, i) => i < 7 && b == 0).ToArray();
            return bytes[0] >= 0x80 ? Concat(new byte[] { 0 }, bytes) : bytes;
        }
    }
}
