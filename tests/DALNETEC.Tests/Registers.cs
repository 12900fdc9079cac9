/*
 * Gives the DALNETEC tests an ECR220 register taken from the model catalogue at firmware 30.27.0,
 * with a chosen serial and a flat keyboard. It also makes fresh folders under the shared test
 * root.
 */
using System;
using System.IO;
using Common_Journal.General.Enumerals;
using DALNETEC_DataAccessLayer;
using Helper_Versioning.DataTypes;
using MiriRex.DTO.Cashregister;
using MiriRex.DTO.Cashregister.KeyboardType;

namespace DALNETEC.Tests
{
    /// <summary>Registers of the catalogue and folders of a test run.</summary>
    internal static class Registers
    {
        public static CashRegister Ecr220(string pSerial)
        {
            var model = DaoFactory.Instance.ManufacturerDao.GetModel(ECRModel.ECR220, new SoftwareVersionNumber(30, 27, 0));
            model.Serial = pSerial;
            model.KeyboardType = new KeyboardMetadata { KeyboardKeyType = KeyboardKeyType.Flat };
            return new CashRegister { CashregisterModel = model };
        }

        public static string NewFolder(string pName)
        {
            // Six hex digits of a GUID keep repeated names apart, so "run" becomes something like
            // runa1b2c3. Using Root first also sets the working folder.
            return Directory.CreateDirectory(Path.Combine(TestEnvironment.Root, pName + Guid.NewGuid().ToString("N").Substring(0, 6))).FullName;
        }
    }
}
