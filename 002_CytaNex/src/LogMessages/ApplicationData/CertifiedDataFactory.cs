/*
 * Builds a certified-data object from a parsed TLV item list. Create walks the items in order. Tag
 * 128 gives the operation name as ASCII, which fixes the operation type and, for transaction
 * types, creates a CertifiedDataTransaction that later tags fill in. For the other operation
 * types, tag 129 holds a nested TLV blob that the matching Parse helper decodes, and Create
 * returns at once. The operation type is state carried between items, so tag 128 must come before
 * the tags it governs, and a transaction needs tag 130 before 131 and ends at tag 133 or 134.
 */
using System;
using System.Collections.Generic;
using BerTlv;
using CytaNex.Helper.ByteList;
using CytaNex.LogMessages.ApplicationData.General;
using CytaNex.LogMessages.ApplicationData.Transaction;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Helper;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.MiscData;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.OrderReceipt;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.General;
using CytaNex.LogMessages.General;
using CytaNex.LogMessages.Helper;

namespace CytaNex.LogMessages.ApplicationData
{
    public static class CertifiedDataFactory
    {
        public static ACertifiedData Create(List<Tlv> pData)
        {
            // operationType and res carry over from item to item. Until tag 128 is seen they stay
            // Unknown and null, so every other tag falls through without effect.
            OperationType operationType = OperationType.Unknown;
            ACertifiedData            res = null;
            // Keeps the tag 130 bytes until tag 131 supplies the type needed to read them. If 131
            // comes with no earlier 130, null is passed on and the process data stays null.
            ByteList processData = null;

            if (pData != null)
            {
                foreach (Tlv item in pData)
                {
                    if (item != null)
                    {
                        ByteList content = new ByteList(item.Value);
                        if (item.Tag.Equals(128))
                        {
                            ByteList asAscii = new ByteList(item.Value);
                            // The whole value is read as ASCII and mapped by substring. A name
                            // that matches no keyword and is not an exact enum member makes the
                            // rethrown parse exception escape Create.
                            operationType = OperationTypeString2Enum(asAscii.GetRangeAsAscii(0, item.Length));

                            // Only transaction types get an object here. Other types get theirs
                            // from tag 129.
                            if (IsAnyTransactionOperationType(operationType))
                            {
                                res = new CertifiedDataTransaction
                                {
                                    OperationType = operationType,
                                };
                            }
                        }
                        else if (item.Tag.Equals(129))
                        {
                            // Each non-transaction branch below parses the nested TLV in this
                            // item, sets the operation type on the result, and returns
                            // immediately, so any later items are ignored. For transactions this
                            // tag is the client ID.
                            if (operationType == OperationType.AuthenticateUser)
                            {
                                res = ParseAsAuthenticateUser(content);
                                res.OperationType = operationType;
                                return res;
                            }
                            else if (operationType == OperationType.Initialize)
                            {
                                res = ParseInitialize(content);
                                res.OperationType = operationType;
                                return res;
                            }
                            else if (operationType == OperationType.UpdateTime)
                            {
                                res = ParseUpdateTime(content);
                                res.OperationType = operationType;
                                return res;
                            }
                            else if (operationType == OperationType.LogOut)
                            {
                                res = ParseAsLogoutData(content);
                                res.OperationType = operationType;
                                return res;
                            }
                            else if (operationType == OperationType.UnBlockUser)
                            {
                                res = ParseUnblockUser(content);
                                res.OperationType = operationType;
                                return res;
                            }
                            else if (operationType == OperationType.DisableSecureElement)
                            {
                                res = ParseDisableSecureElement(content);
                                res.OperationType = operationType;
                                return res;
                            }
                            else if (IsAnyTransactionOperationType(operationType))
                            {
                                (res as CertifiedDataTransaction).ClientID = content.ReadAsString(0, item.Length);
                            }
                        }
                        else if (item.Tag.Equals(130))
                        {
                            if (operationType == OperationType.AuthenticateUser)
                            {
                                throw new NotImplementedException();
                            }
                            else if (IsAnyTransactionOperationType(operationType))
                            {
                                // The bytes are only stored here and are interpreted when tag 131
                                // arrives.
                                processData = content;
                            }
                        }
                        else if (item.Tag.Equals(131))
                        {
                            if (IsAnyTransactionOperationType(operationType))
                            {
                                CertifiedDataTransaction tmp = (res as CertifiedDataTransaction);
                                // The type string is split into kind and version before it is used
                                // to convert the stored bytes.
                                tmp.ProcessDataType = String2ProcessDataType(content.ReadAsString(0, item.Length));
                                // Any failure during conversion leaves ProcessData null. The
                                // parsed type is still kept and the scan goes on.
                                try
                                {
                                    tmp.ProcessData = InterpreteProcessData(processData, tmp.ProcessDataType);
                                }
                                catch (Exception)
                                {
                                    
                                }
                            }
                        }
                        else if (item.Tag.Equals(132))
                        {
                            if (IsAnyTransactionOperationType(operationType))
                            {
                                throw new NotImplementedException();
                            }
                        }
                        else if (item.Tag.Equals(133))
                        {
                            if (IsAnyTransactionOperationType(operationType))
                            {
                                (res as CertifiedDataTransaction).TransactionID = content.GetRangeAsInt(0, item.Length);
                                // Tag 133 sets the transaction ID from the whole value as an
                                // integer and ends the scan with the transaction.
                                return res as CertifiedDataTransaction;
                            }
                        }
                        else if (item.Tag.Equals(134))
                        {
                            if (IsAnyTransactionOperationType(operationType))
                            {
                                // Tag 134 also ends the scan, but without reading a transaction
                                // ID, so TransactionID keeps its default of 0.
                                return res as CertifiedDataTransaction;
                            }
                        }
                        
                    }
                }
            }
            // Reached when the list is null or runs out before a returning tag. A transaction
            // started by tag 128 but never closed by 133 or 134 is not returned.
            return null; 
        }

        /// <summary>
        /// Decodes the nested TLV and reads only tag 129, as the deactivation date. All other tags
        /// are ignored, and null input gives an object with default values.
        /// </summary>
        private static ACertifiedData ParseDisableSecureElement(ByteList pData)
        {
            System.DisableSecureElementData res = new System.DisableSecureElementData();

            if (pData == null)
            {
                return res;
            }

            ICollection<Tlv> tlvList = Tlv.ParseTlv(pData.ToArray());

            if (tlvList != null)
            {
                foreach (Tlv element in tlvList)
                {
                    ByteList content = new ByteList(element.Value);

                    if (element.Tag == 129)
                    {
                        // A value that cannot be read as a date leaves DateOfDeactivation at its
                        // default and continues with the next item.
                        try
                        {
                            res.DateOfDeactivation = content.GetRangeAsDateTime(0, element.Length);
                        }
                        catch (Exception e)
                        {
                            
                        }
                    }
                }
            }
            
            return res;
        }

        /// <summary>
        /// Tag 129 gives the user ID as a string. Tag 130 gives an integer result code, mapped onto
        /// UnblockResultEnum. Null input gives an empty object.
        /// </summary>
        private static ACertifiedData ParseUnblockUser(ByteList pData)
        {
            System.UnblockUserData unblockUserData = new System.UnblockUserData();

            if (pData == null)
            {
                return unblockUserData;
            }

            ICollection<Tlv> tlvList = Tlv.ParseTlv(pData.ToArray());

            if (tlvList != null)
            {
                foreach (Tlv element in tlvList)
                {
                    ByteList content = new ByteList(element.Value);

                    if (element.Tag == 129)
                    {
                        unblockUserData.UserID = content.ReadAsString(0);
                    }
                    else if (element.Tag == 130)
                    {
                        Int32 resultAsInt = content.GetRangeAsInt(0, element.Length);
                        unblockUserData.UnblockResultEnum = UnblockResultInt2Enum(resultAsInt);
                    }
                }
            }
            
            return unblockUserData;
        }

        /// <summary>
        /// A plain enum cast with no range check, so a code with no named member is kept as its
        /// bare number.
        /// </summary>
        private static Commands.BaseCommands.LoginLogOut.UnblockUser.UnblockResultEnum UnblockResultInt2Enum(Int32 pUnblockResult)
        {
            return (Commands.BaseCommands.LoginLogOut.UnblockUser.UnblockResultEnum) pUnblockResult;
        }

        /// <summary>
        /// Uses the same layout as the unblock data: tag 129 is the user ID and tag 130 is an
        /// integer cause code.
        /// </summary>
        private static ACertifiedData ParseAsLogoutData(ByteList pData)
        {
            System.LogoutData logout = new System.LogoutData();

            if (pData == null)
            {
                return logout;
            }

            ICollection<Tlv> tlvList = Tlv.ParseTlv(pData.ToArray());

            if (tlvList != null)
            {
                foreach (Tlv element in tlvList)
                {
                    ByteList content = new ByteList(element.Value);

                    if (element.Tag.Equals(129))
                    {
                        logout.UserID = content.ReadAsString(0);
                    }
                    else if (element.Tag.Equals(130))
                    {
                        Int32 causeAsInt = content.GetRangeAsInt(0, element.Length);
                        logout.LogoutCause = LogoutCauseInt2Enum(causeAsInt);
                    }
                }
            }

            return logout;
        }

        /// <summary>
        /// Plain cast, so unknown cause codes pass through as numbers.
        /// </summary>
        private static System.LogoutCause LogoutCauseInt2Enum(Int32 pCauseAsInt)
        {
            return (System.LogoutCause)pCauseAsInt;
        }

        /// <summary>
        /// Splits the text at '-'. The first part is parsed as an AoProcessDataType name; the
        /// second, with every 'V' removed, is parsed as the version. Example: "Kassenbeleg-V1"
        /// gives AsEnum Kassenbeleg and Version 1. AsString always keeps the full input.
        /// </summary>
        private static ProcessDataDataType String2ProcessDataType(String pAsString)
        {
            ProcessDataDataType res = new ProcessDataDataType();
            res.AsString = pAsString;

            // Null or empty input sets only AsString. AsEnum and Version keep their defaults.
            if (String.IsNullOrEmpty(pAsString))
            {
                return res;
            }

            String[] tmp = pAsString.Split('-');
            
            if (tmp.Length > 0)
            {
                String typeAsString = tmp[0];

                try
                {
                    // Enum.Parse is case-sensitive and also accepts numeric text. Anything else,
                    // including the empty first part of "-V1", becomes Unknown.
                    res.AsEnum = (AoProcessDataType)Enum.Parse(typeof(AoProcessDataType), typeAsString);
                }
                catch (Exception e)
                {
                    res.AsEnum = AoProcessDataType.Unknown;
                }
            }

            if (tmp.Length > 1)
            {
                String typeAsString = tmp[1];

                if (!String.IsNullOrEmpty(typeAsString))
                {
                    try
                    {
                        // A second part that is still not an integer once 'V' is removed leaves
                        // Version at its default.
                        res.Version = Int32.Parse(typeAsString.Replace("V", ""));
                    }
                    catch (Exception e)
                    {
                
                    }
                }
            }
            return res;
        }

        private static AProcessData InterpreteProcessData(ByteList pData,
                                                        ProcessDataDataType pType)
        {
            // Null bytes return null before a converter is created. Otherwise
            // ProcessProcessDataStringConverter interprets the bytes by the parsed type.
            if (pData == null) return null;
            ProcessProcessDataStringConverter converter = new ProcessProcessDataStringConverter();

            return converter.Convert(pData, pType);
        }

        private static AProcessData InterpreteProcessDataAsOrder(List<Tlv> toList)
        {
            return new ProcessDataOrderReceipt();
        }

        private static InvoiceProcessData InterpreteProcessDataAsInvoice(List<Tlv> asTlv)
        {
            InvoiceProcessData res = new InvoiceProcessData();
            throw new NotImplementedException();
        }

        /// <summary>
        /// Start, Update and Finish are the only operation types that take the transaction path
        /// through the tags.
        /// </summary>
        private static Boolean IsAnyTransactionOperationType(OperationType pType)
        {
            return pType.Equals(OperationType.FinishTransaction) ||
                   pType.Equals(OperationType.StartTransaction) ||
                   pType.Equals(OperationType.UpdateTransaction);
        }
        
        /// <summary>
        /// Tag 129 is the time before the update and tag 130 the time after. Each is an integer
        /// Unix timestamp converted to a DateTime.
        /// </summary>
        private static System.UpdateTimeData ParseUpdateTime(ByteList pData)
        {
            System.UpdateTimeData updateTime = new System.UpdateTimeData();
            if (pData == null)
            {
                return updateTime;
            }
            ICollection<Tlv> tlvList = Tlv.ParseTlv(pData.ToArray());
            foreach (Tlv element in tlvList)
            {
                ByteList content = new ByteList(element.Value);

                if (element.Tag.Equals(129))
                {
                    // The tag value is read as an Int32 and then cast to UInt64 for the conversion
                    // helper.
                    Int32 unixtime = content.GetRangeAsInt(0, element.Length);
                    updateTime.TimeBeforeUpdate = CytaNex.Helper.ConvertHelper.UnixTimestampToDateTime((UInt64)unixtime);
                }
                else if (element.Tag.Equals(130))
                {
                    Int32 unixtime = content.GetRangeAsInt(0, element.Length);
                    updateTime.TimeAfterUpdate = CytaNex.Helper.ConvertHelper.UnixTimestampToDateTime((UInt64)unixtime);
                }
            }
            return updateTime;
        }

        /// <summary>
        /// Every nested item's value, whatever its tag, is read as a string and appended to
        /// Description in order.
        /// </summary>
        private static System.InititializeData ParseInitialize(ByteList pData)
        {
            System.InititializeData initData = new System.InititializeData();
            if (pData == null)
            {
                return initData;
            }
            ICollection<Tlv> tlvList = Tlv.ParseTlv(pData.ToArray());
            if (tlvList != null)
            {
                foreach (Tlv element in tlvList)
                {
                    ByteList content = new ByteList(element.Value);
                    String description = content.ReadAsString(0);
                    initData.Description += description;
                }
            }

            return initData;
        }

        /// <summary>
        /// Tag 129 gives the user ID, tag 130 an integer role cast to UserRole, and tag 131 the
        /// authentication result read as a Boolean.
        /// </summary>
        private static System.AuthenticateUserData ParseAsAuthenticateUser(ByteList pData)
        {
            System.AuthenticateUserData res = new System.AuthenticateUserData();
            ICollection<Tlv> tlvList = Tlv.ParseTlv(pData.ToArray());
            foreach (Tlv element in tlvList)
            {
                ByteList content = new ByteList(element.Value);

                if (element.Tag.Equals(129))
                {
                    res.UserID = content.ReadAsString(0);
                }
                else if (element.Tag.Equals(130))
                {
                    Int32 roleAsInt = content.GetRangeAsInt(0, element.Length);
                    res.Role = RoleString2Enum(roleAsInt);
                }
                else if (element.Tag.Equals(131))
                {
                    res.AuthenticationResult = content.GetAsBoolean();
                }
            }
            return res;
        }

        /// <summary>
        /// Despite its name, this takes an integer and casts it directly, with no range check.
        /// </summary>
        private static CytaNex.LogMessages.General.UserRole RoleString2Enum(int pRoleAsInt)
        {
            return (CytaNex.LogMessages.General.UserRole) pRoleAsInt;
        }

        /// <summary>
        /// Substring tests run in order, so a name containing several keywords takes the first
        /// match.
        /// </summary>
        private static OperationType OperationTypeString2Enum(String pAsString)
        {
            if (pAsString.Contains("Authenticate"))
            {
                return OperationType.AuthenticateUser;
            }
            else if (pAsString.Contains("Initialize"))
            {
                return OperationType.Initialize;
            }
            else if (pAsString.Contains("UpdateTime"))
            {
                return OperationType.UpdateTime;
            }
            else if (pAsString.Contains("StartTransaction"))
            {
                return OperationType.StartTransaction;
            }
            else if (pAsString.Contains("UpdateTransaction"))
            {
                return OperationType.UpdateTransaction;
            }
            else if (pAsString.Contains("FinishTransaction"))
            {
                return OperationType.FinishTransaction;
            }
            else if (pAsString.Contains("UnblockUser"))
            {
                return OperationType.UnBlockUser;
            }
            else if (pAsString.Contains("DisableSecureElement"))
            {
                return OperationType.DisableSecureElement;
            }

            // Reached only when no keyword matched. For example, "LogOut" has no keyword above and
            // resolves only as an exact OperationType member name. Any non-member throws, and the
            // exception is rethrown to the caller.
            try
            {
                return (OperationType) Enum.Parse(typeof(OperationType), pAsString);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
