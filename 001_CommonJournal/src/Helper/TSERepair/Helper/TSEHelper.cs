/*
 * Works with a TSE mounted as a drive. It reads the TSE's info file through BribeLix and sends
 * self-test, authentication and unblock commands through BribelixTSE with CytaNex parameter types.
 * PINs and the PUK come from ConnectionStandardParameter.StandardParameterManagementSoftware, and
 * user IDs "1" and "2" select the admin PIN and the time-admin PIN.
 */
using System;
using CytaNex.Commands.AdditionalCommands.SelfTest;
using CytaNex.Commands.BaseCommands.LoginLogOut;
using CytaNex.Commands.BaseCommands.LoginLogOut.Authenticate;
using CytaNex.Commands.BaseCommands.LoginLogOut.UnblockUser;
using CytaNex.Commands.ComposedCommands.Connect;
using BribeLix;
using BribeLix.FileInterpreter.WormInfo;
using BribeLix.FileInterpreter.WormInfo.Data;
using SwissbitTSE = BribeLix.BribelixTSE;

namespace Common_Journal.Helper.TSERepair.Helper
{
    public static class TSEHelper
    {
        public static TSEInfoContent GetTSEInfoFromDrive(string pDriveLetter)
        {
            if (string.IsNullOrEmpty(pDriveLetter))
            {
                throw new ArgumentNullException();
            }

            // The file name is appended directly, so pDriveLetter must end with a path separator:
            // E:\ gives E:\TSE_INFO.DAT.
            return TSEInfoFileInterpreter.Interprete(new System.IO.FileInfo(pDriveLetter + "TSE_INFO.DAT"));
            
        }

        public static string GetSerialTSE(string pDriveLetter)
        {
            TSEInfoContent tContent = GetTSEInfoFromDrive(pDriveLetter);
            // Throws rather than returning null when the info file or its serial is missing.
            if (tContent == null || tContent.TSESerial == null)
            {
                throw new Exception("could not get serial from TSE on drive: " + pDriveLetter);
            }
            return tContent.TSESerial.ToHexadecimalString();
        }

        /// <summary>
        /// If the info file already reports a passed self test, a result with Passed set and the
        /// info file's serial is returned without contacting the TSE. Otherwise the self test runs
        /// on the device with pClientID, or with the standard client ID when pClientID is empty.
        /// </summary>
        public static RunSelfTestResult RunSelfTest(string pDriveLetter, string pClientID = "")
        {
            TSEInfoContent tInfoContent = GetTSEInfoFromDrive(pDriveLetter);
            if (tInfoContent != null && tInfoContent.TSESecurity != null)
            {
                if (tInfoContent.TSESecurity.SelfTestPassed)
                {
                    RunSelfTestResult tSafeTestResult = new RunSelfTestResult() { Passed = true };
                    tSafeTestResult.SerialTSE = tInfoContent.TSESerial;
                    return tSafeTestResult;
                }
               
                
            }

            SwissbitTSE tTSE = new SwissbitTSE(pDriveLetter);
            string tClientID = ConnectionStandardParameter.StandardParameterManagementSoftware.ClientID;
            if (!string.IsNullOrEmpty(pClientID))
            {
                tClientID = pClientID;
            }
            return tTSE.RunSelfTest(new RunSelfTestCommandParameter{ClientID = tClientID});
        }

        /// <summary>
        /// Logs in user 1 with the admin PIN or user 2 with the time-admin PIN. Any other ID, a
        /// missing standard parameter set or an empty PIN throws. A null or non-Ok reply is
        /// reported as Failed, so only Ok and Failed are returned.
        /// </summary>
        public static AuthenticationResultEnum CheckUserAccount(string pUserID, RepairParameter pPara)
        {
            if (pPara == null)
            {
                throw new ArgumentNullException();
            }

            SwissbitTSE tTSE = new SwissbitTSE(pPara.DriveLetter);
            ConnectCommandParameter u = ConnectionStandardParameter.StandardParameterManagementSoftware;
            if (u == null)
            {
                throw new Exception("No standard parameter found");
            }
            string tPUK = "";
            if (pUserID == "1")
            {
                tPUK = u.AdminPin;
            } else if (pUserID == "2")
            {
                tPUK = u.TimeAdminPin;
            }
            else
            {
                throw new Exception("Unknown user: "  + pUserID);
            }

            if (string.IsNullOrEmpty(tPUK))
            {
                throw new Exception("Pin is not set");
            }

            AuthenticateUserResult tResult =  tTSE.AuthenticateUser(new AuthenticateUserParameter{UserID = pUserID, Pin = tPUK});
            if (tResult == null || tResult.AuthResult != AuthenticationResultEnum.Ok)
            {
                return AuthenticationResultEnum.Failed;        
            }
            return tResult.AuthResult;
        }

        /// <summary>
        /// Unblocks in two steps with the PUK. The first step sets a fixed literal PIN. Only if it
        /// returns EXECUTION_OK and Ok does the second step set the PIN back to the configured
        /// admin or time-admin PIN. A failed first step returns its own result without running the
        /// second, and the configured PIN must be non-empty even though only the second step uses
        /// it.
        /// </summary>
        public static UnblockUserResult UnblockUser(string pUserID, RepairParameter pPara)
        {
            SwissbitTSE tTSE = new SwissbitTSE(pPara.DriveLetter);
            ConnectCommandParameter u = ConnectionStandardParameter.StandardParameterManagementSoftware;
            if (u == null)
            {
                throw new Exception("No standard parameter found");
            }
            string tPUK = "";
            if (pUserID == "1")
            {
                tPUK = u.AdminPin;
            }
            else if (pUserID == "2")
            {
                tPUK = u.TimeAdminPin;
            }
            else
            {
                throw new Exception("Unknown user: " + pUserID);
            }

            if (string.IsNullOrEmpty(tPUK))
            {
                throw new Exception("Pin is not set");
            }

            UnblockUserParameter tPara = new UnblockUserParameter{NewPin = "11111", PUK = u.PUK, UserID = pUserID};
            UnblockUserResult tUnblockResult = tTSE.UnblockUser(tPara);
            if (tUnblockResult == null || tUnblockResult.ReturnValue != CytaNex.Commands.General.Result.ReturnValues.EXECUTION_OK || tUnblockResult.UnblockResultEnum != UnblockResultEnum.Ok)
            {
                return tUnblockResult;
            }
            tPara = new UnblockUserParameter { NewPin = tPUK, PUK = u.PUK, UserID = pUserID };
            tUnblockResult = tTSE.UnblockUser(tPara);
            return tUnblockResult;

        }

      

        
    }
}
