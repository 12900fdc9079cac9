using System;
using System.IO;
using Common_Journal.General.Enumerals;
using DALNETEC_DataAccessLayer;
using Helper_Versioning.DataTypes;
using MiriRex.DTO.Cashregister;
using MiriRex.DTO.Cashregister.KeyboardType;

namespace DALNETEC.Tests
{
    /// <summary>Registers of the catalogue and register folders as the drivers read them.</summary>
    internal static class Registers
    {
        public static CashRegister Ecr220(string pSerial)
        {
            var model = DaoFactory.Instance.ManufacturerDao.GetModel(ECRModel.ECR220, new SoftwareVersionNumber(30, 27, 0));
            model.Serial = pSerial;
            model.KeyboardType = new KeyboardMetadata { KeyboardKeyType = KeyboardKeyType.Flat };
            return new CashRegister { CashregisterModel = model };
        }

        /// <summary>
        /// The seven files of an ECR220 at their sizes; programming password 12345 and Z password 1234
        /// in S_MODE, the first tax rate 19000 in PRG_MODE.
        /// </summary>
        public static string Ecr220Folder(string pDir)
        {
            Directory.CreateDirectory(pDir);
            var sizes = new[] { ("CLERK.ECR", 4), ("PLU.ECR", 2), ("PRG_MODE.ECR", 1683), ("S_MODE.ECR", 6828), ("DEPT.ECR", 182), ("GRP_HEAD.ECR", 13823), ("GRP_FOOT.ECR", 6911) };
            foreach (var (name, size) in sizes) File.WriteAllBytes(Path.Combine(pDir, name), new byte[size]);
            byte[] smode = File.ReadAllBytes(Path.Combine(pDir, "S_MODE.ECR"));
            smode[16] = 0x39; smode[17] = 0x30;
            smode[18] = 0xD2; smode[19] = 0x04;
            File.WriteAllBytes(Path.Combine(pDir, "S_MODE.ECR"), smode);
            byte[] prg = File.ReadAllBytes(Path.Combine(pDir, "PRG_MODE.ECR"));
            prg[0] = 0x4A; prg[1] = 0x38;
            File.WriteAllBytes(Path.Combine(pDir, "PRG_MODE.ECR"), prg);
            return pDir;
        }

        public static string NewFolder(string pName)
        {
            return Directory.CreateDirectory(Path.Combine(TestEnvironment.Root, pName + Guid.NewGuid().ToString("N").Substring(0, 6))).FullName;
        }
    }
}
