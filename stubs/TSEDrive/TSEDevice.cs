// Stand-in for the TSE device: the state and command handling behind TSE_COMM.DAT.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using BribeLix.Helper;
using CytaNex.Helper.ByteList;

namespace TSEDrive
{
    /// <summary>
    /// Commands arrive as one sector: write index (4), code, sub code, data length (2), data.
    /// Answers are one sector: write index, 0xFF (completed), payload length (2), payload ending
    /// with the status word. Integers are big-endian. Users: 1 admin, 2 time admin.
    /// </summary>
    public class TSEDevice
    {
        public const int SectorSize = 512;
        private const int MaxClients = 10, MaxOpenTransactions = 60, ExportChunk = 400;

        private readonly string mStoragePath;
        private readonly Dictionary<int, string> mPins = new Dictionary<int, string>();
        private readonly Dictionary<int, int> mRetries = new Dictionary<int, int>(); // 0 PUK, 1 admin, 2 time admin
        private readonly HashSet<int> mLoggedIn = new HashSet<int>();
        private readonly bool[] mChanged = new bool[3]; // PUK, admin PIN, time admin PIN
        private readonly List<string> mClients = new List<string>();
        private readonly Dictionary<long, string> mOpen = new Dictionary<long, string>();
        private string mPuk;
        private int mState; // 0 new, 1 initialized, 2 decommissioned
        private bool mInterfaceActive, mSelfTestPassed, mExportAllowed;
        private long mTimeSet = -1;
        private readonly Stopwatch mSinceTimeSet = new Stopwatch();
        private long mTransactionCounter;
        private object[] mPending; // type, client, number, process length, process type
        private byte[] mExport;
        private int mExportPos;

        public LogStore Store { get; }
        public byte[] Serial => Store.Serial;

        public TSEDevice(string pStoragePath)
        {
            mStoragePath = pStoragePath;
            Store = new LogStore();
            FactoryReset();
        }

        /// <summary>
        /// Back to a new device with the initial credentials; key, serial and log stay.
        /// </summary>
        private void FactoryReset()
        {
            var initial = InitialPINCalculationHelper.CalculateInitialSecurityValues(new ByteList(Serial));
            mPuk = initial.InitialPUK;
            mPins[1] = initial.InitialAdminPIN;
            mPins[2] = initial.InitialTimeAdminPIN;
            for (var i = 0; i < 3; i++) { mRetries[i] = 3; mChanged[i] = false; }
            mState = 0;
            mInterfaceActive = mSelfTestPassed = mExportAllowed = false;
            mClients.Clear(); mOpen.Clear(); mLoggedIn.Clear();
        }

        private long Now => mTimeSet < 0 ? DateTimeOffset.UtcNow.ToUnixTimeSeconds() : mTimeSet + (long)mSinceTimeSet.Elapsed.TotalSeconds;

        public byte[] Execute(byte[] pCommand)
        {
            var code = pCommand[4];
            var sub = pCommand[5];
            var data = new Reader(pCommand, 8, (pCommand[6] << 8) | pCommand[7]);
            var payload = new List<byte>();
            int status;
            try
            {
                status = Handle(code, sub, data, payload);
            }
            catch (ArgumentException)
            {
                payload.Clear();
                status = 0x1005; // wrong command length
            }
            payload.Add((byte)(status >> 8));
            payload.Add((byte)status);
            var response = new byte[SectorSize];
            Array.Copy(pCommand, response, 4);
            response[4] = 0xFF;
            response[5] = (byte)(payload.Count >> 8);
            response[6] = (byte)payload.Count;
            payload.CopyTo(response, 7);
            return response;
        }

        private int Handle(byte pCode, byte pSub, Reader pData, List<byte> pOut)
        {
            switch (pCode)
            {
                case 15:
                    FactoryReset();
                    return 0;
                case 32:
                {
                    var user = pData.Byte();
                    var pin = pData.Text(1);
                    if (!mChanged[0]) { return 0x1050; }
                    if (!mPins.ContainsKey(user)) { return 0x1007; }
                    return CheckSecret(user, mPins[user], pin, () => mLoggedIn.Add(user));
                }
                case 33:
                    mLoggedIn.Remove(pData.Byte());
                    return 0;
                case 34:
                {
                    var user = pData.Byte();
                    var puk = pData.Text(1);
                    var newPin = pData.Text(1);
                    if (!mPins.ContainsKey(user)) { return 0x1007; }
                    return CheckSecret(0, mPuk, puk, () => { mPins[user] = newPin; mRetries[user] = 3; });
                }
                case 35:
                {
                    var old = pData.Text(1);
                    var puk = pData.Text(1);
                    return CheckSecret(0, mPuk, old, () => { mPuk = puk; mChanged[0] = true; });
                }
                case 36:
                {
                    var user = pData.Byte();
                    var old = pData.Text(1);
                    var pin = pData.Text(1);
                    if (!mChanged[0]) { return 0x1050; }
                    if (!mPins.ContainsKey(user)) { return 0x1007; }
                    return CheckSecret(user, mPins[user], old, () => { mPins[user] = pin; mChanged[user] = true; });
                }
                case 64:
                    if (!mClients.Contains(pData.Text(1))) { return 0x1011; }
                    mSelfTestPassed = true;
                    return 0;
                case 65:
                {
                    var client = pData.Text(1);
                    var denied = AdminRequired();
                    if (denied != 0) { return denied; }
                    if (!mClients.Contains(client))
                    {
                        if (mClients.Count >= MaxClients) { return 0x1010; }
                        mClients.Add(client);
                    }
                    return 0;
                }
                case 66:
                {
                    var client = pData.Text(1);
                    var denied = AdminRequired();
                    if (denied != 0) { return denied; }
                    return mClients.Remove(client) ? 0 : 0x1011;
                }
                case 67:
                    pOut.Add((byte)mClients.Count);
                    foreach (var client in mClients)
                    {
                        var block = new byte[31];
                        Encoding.ASCII.GetBytes(client, 0, Math.Min(31, client.Length), block, 0);
                        pOut.AddRange(block);
                    }
                    return 0;
                case 68:
                case 96:
                case 97:
                case 98:
                case 113:
                {
                    var denied = AdminRequired();
                    if (denied != 0) { return denied; }
                    if (pCode == 96 || pCode == 97) { mInterfaceActive = pCode == 96; }
                    if (pCode == 98) { mExportAllowed = pSub == 1; }
                    if (pCode == 113) { mState = 2; }
                    return 0;
                }
                case 112:
                {
                    var denied = AdminRequired();
                    if (denied != 0) { return denied; }
                    if (mState == 1) { return 0x10FD; }
                    if (mState == 2) { return 0x10FE; }
                    if (!mSelfTestPassed) { return 0x1055; }
                    if (!mInterfaceActive) { return 0x1053; }
                    mState = 1;
                    return 0;
                }
                case 128:
                {
                    var time = pData.Long();
                    if (!mLoggedIn.Contains(1) && !mLoggedIn.Contains(2)) { return 0x100F; }
                    mTimeSet = time;
                    mSinceTimeSet.Restart();
                    return 0;
                }
                case 133:
                {
                    pData.Int();
                    var client = pData.Text(1);
                    var ids = mOpen.Where(o => client == "" || o.Value == client).Select(o => o.Key).ToList();
                    pOut.Add((byte)ids.Count);
                    foreach (var id in ids) { pOut.AddRange(BigEndian(id, 8)); }
                    return 0;
                }
                case 145:
                    return StartTransactionStep(pData);
                case 149:
                    return FinalizeTransaction(pOut);
                case 160:
                    if (mExport != null) { return 0x1016; }
                    mExport = Store.ToTar();
                    mExportPos = 0;
                    return 0;
                case 161:
                {
                    if (mExport == null || mExportPos >= mExport.Length)
                    {
                        mExport = null;
                        return 0x2000;
                    }
                    var count = Math.Min(ExportChunk, mExport.Length - mExportPos);
                    pOut.AddRange(BigEndian(count, 2));
                    pOut.AddRange(mExport.Skip(mExportPos).Take(count));
                    mExportPos += count;
                    return 0;
                }
                case 164:
                    mExport = null;
                    return 0;
                default:
                    return 0xF000;
            }
        }

        private int StartTransactionStep(Reader pData)
        {
            var type = pData.Byte();
            var client = pData.Text(1);
            var number = pData.Long();
            var processLength = pData.Long();
            var processType = pData.Text(8);
            mPending = null;
            if (mState == 0) { return 0x10FF; }
            if (mState == 2) { return 0x10FE; }
            if (mTimeSet < 0) { return 0x1002; }
            if (!mSelfTestPassed) { return 0x1055; }
            if (!mClients.Contains(client)) { return 0x1011; }
            if (type == 0)
            {
                if (mOpen.Count >= MaxOpenTransactions) { return 0x1009; }
                number = ++mTransactionCounter;
            }
            else if (!mOpen.ContainsKey(number))
            {
                return 0x1008;
            }
            mPending = new object[] { type, client, number, processLength, processType };
            return 0;
        }

        private int FinalizeTransaction(List<byte> pOut)
        {
            if (mPending == null) { return 0x100C; }
            var pending = mPending;
            mPending = null;
            var length = (int)(long)pending[3];
            var processData = new byte[length];
            if (length > 0)
            {
                // The host wrote the process data to the start of TSE_TAR.001 before this command.
                var stored = TSEDriveStandIn.ReadRaw(mStoragePath);
                if (stored == null || stored.Length < length) { return 0x1006; }
                Array.Copy(stored, processData, length);
            }
            var type = (byte)pending[0];
            var number = (long)pending[2];
            if (type == 0) { mOpen[number] = (string)pending[1]; }
            if (type == 2) { mOpen.Remove(number); }
            var operation = type == 0 ? "StartTransaction" : type == 1 ? "UpdateTransaction" : "FinishTransaction";
            var entry = Store.Add(operation, (string)pending[1], processData, (string)pending[4], number, Now);
            pOut.AddRange(BigEndian(number, 8));
            pOut.AddRange(Serial);
            pOut.AddRange(BigEndian(entry.LogTime, 8));
            pOut.AddRange(BigEndian(entry.SignatureCounter, 8));
            pOut.AddRange(BigEndian(entry.Signature.Length, 8));
            pOut.AddRange(entry.Signature);
            return 0;
        }

        /// <summary>
        /// A start and a finish log message of a new transaction, as a client writes them.
        /// </summary>
        public void RecordTransaction(string pClientID, string pProcessType, byte[] pProcessData)
        {
            if (!mClients.Contains(pClientID) && mClients.Count < MaxClients) { mClients.Add(pClientID); }
            var number = ++mTransactionCounter;
            Store.Add("StartTransaction", pClientID, new byte[0], pProcessType, number, Now);
            Store.Add("FinishTransaction", pClientID, pProcessData, pProcessType, number, Now);
        }

        /// <summary>
        /// A wrong secret costs one retry and answers 0x11 with the retries left; none left
        /// answers 0x1201 (blocked).
        /// </summary>
        private int CheckSecret(int pKey, string pExpected, string pGiven, Action pOnSuccess)
        {
            if (mRetries[pKey] == 0) { return 0x1201; }
            if (pGiven != pExpected)
            {
                mRetries[pKey]--;
                return 0x1100 | mRetries[pKey];
            }
            mRetries[pKey] = 3;
            pOnSuccess();
            return 0;
        }

        private int AdminRequired()
        {
            if (!mLoggedIn.Contains(1)) { return 0x100F; }
            return mChanged[1] ? 0 : 0x1051;
        }

        /// <summary>
        /// TSE_INFO.DAT: 512 bytes in the layout TSEInfoFileInterpreter reads.
        /// </summary>
        public byte[] InfoFile()
        {
            var info = new byte[SectorSize];
            void Put(int pOffset, byte[] pBytes) => Array.Copy(pBytes, 0, info, pOffset, pBytes.Length);
            var tarSize = Store.ToTar().Length;
            Put(0, Encoding.ASCII.GetBytes("SBST"));
            Put(4, Encoding.ASCII.GetBytes("rls"));
            Put(8, Encoding.ASCII.GetBytes(BitConverter.ToString(Serial, 0, 6).Replace("-", "")));
            Put(20, BigEndian(1 << 20, 4));
            Put(24, BigEndian(tarSize / 1024, 4));
            info[28] = (byte)((mInterfaceActive ? 1 : 0) | (mSelfTestPassed ? 2 : 0) | (mTimeSet >= 0 ? 4 : 0) | (mExportAllowed ? 8 : 0));
            info[29] = (byte)mState;
            info[32] = (byte)((mChanged[0] ? 1 : 0) | (mChanged[1] ? 2 : 0) | (mChanged[2] ? 4 : 0));
            Put(36, Encoding.ASCII.GetBytes("WORM"));
            Put(40, BigEndian(mOpen.Count, 4));
            Put(44, BigEndian(MaxOpenTransactions, 4));
            Put(48, BigEndian(Store.SignatureCounter, 4));
            Put(52, BigEndian(20000000, 4));
            Put(56, BigEndian(mClients.Count, 4));
            Put(60, BigEndian(MaxClients, 4));
            Put(64, BigEndian(Store.CertificateExpiry, 8));
            Put(72, BigEndian(tarSize, 8));
            Put(80, new byte[] { 0, 1, 0, 2, 0, 1, 0, 2 }); // hardware and firmware 1.0.2
            Put(88, Encoding.ASCII.GetBytes("USB"));
            Put(94, BigEndian(1800, 4));
            Put(98, BigEndian(45, 4));
            info[106] = (byte)Store.PublicKey.Length;
            Put(107, Store.PublicKey);
            Put(256, Serial);
            Put(288, Encoding.ASCII.GetBytes("Stand-in TSE drive"));
            return info;
        }

        public static byte[] BigEndian(long pValue, int pBytes)
        {
            var result = new byte[pBytes];
            for (var i = pBytes - 1; i >= 0; i--, pValue >>= 8)
            {
                result[i] = (byte)pValue;
            }
            return result;
        }

        /// <summary>
        /// Reads the command data; reading past its end is a wrong command length.
        /// </summary>
        private class Reader
        {
            private readonly byte[] mBytes;
            private int mPos;
            private readonly int mEnd;

            public Reader(byte[] pBytes, int pStart, int pLength)
            {
                mBytes = pBytes;
                mPos = pStart;
                mEnd = Math.Min(pBytes.Length, pStart + pLength);
            }

            private long Number(int pBytes)
            {
                if (mPos + pBytes > mEnd) { throw new ArgumentException("command too short"); }
                long result = 0;
                for (var i = 0; i < pBytes; i++) { result = (result << 8) | mBytes[mPos++]; }
                return result;
            }

            public byte Byte() => (byte)Number(1);
            public int Int() => (int)Number(4);
            public long Long() => Number(8);

            public string Text(int pLengthBytes)
            {
                var length = (int)Number(pLengthBytes);
                if (mPos + length > mEnd) { throw new ArgumentException("command too short"); }
                var text = Encoding.ASCII.GetString(mBytes, mPos, length);
                mPos += length;
                return text;
            }
        }
    }
}
