/*
 * Gives the system operations' data classes their TLV handling. Each ReadTag is called once per
 * tag and sets the property that tag maps to. Where a ToTLV is shown, it writes the same tags that
 * ReadTag reads back.
 */
using System;
using CytaNex.Helper;
using CytaNex.Helper.ByteList;
using CytaNex.LogMessages.TLV.Rich;

namespace CytaNex.LogMessages.ApplicationData.System
{
    // The TLV reading (and where missing, writing) of the system operations' data: same tags as
    // CertifiedDataFactory reads (0x81, 0x82, 0x83).

    public partial class AuthenticateUserData
    {
        protected override void ReadTag(int pTag, ByteList pContent, int pLength)
        {
            // Tags other than 0x81–0x83 are ignored. The role is read as an integer over the whole
            // content length and cast to the enum as it stands.
            if (pTag == 0x81) UserID = pContent.ReadAsString(0);
            else if (pTag == 0x82) Role = (CytaNex.LogMessages.General.UserRole)pContent.GetRangeAsInt(0, pLength);
            else if (pTag == 0x83) AuthenticationResult = pContent.GetAsBoolean();
        }
    }

    public partial class InititializeData
    {
        protected override void ReadTag(int pTag, ByteList pContent, int pLength)
        {
            // The tag number is not checked: every tag's text is appended. Several tags therefore
            // join into one description, and a second read adds to the text already there.
            Description += pContent.ReadAsString(0);
        }
    }

    public partial class UpdateTimeData
    {
        protected override void ReadTag(int pTag, ByteList pContent, int pLength)
        {
            // Both tags hold a Unix timestamp read as an integer over the content length. The
            // value is computed before the tag is checked, so an unknown tag is read and then
            // dropped.
            ulong lUnixTime = (ulong)pContent.GetRangeAsInt(0, pLength);
            if (pTag == 0x81) TimeBeforeUpdate = ConvertHelper.UnixTimestampToDateTime(lUnixTime);
            else if (pTag == 0x82) TimeAfterUpdate = ConvertHelper.UnixTimestampToDateTime(lUnixTime);
        }
    }

    public partial class LogoutData
    {
        public override TlvDataList ToTLV()
        {
            // The enum goes in as a long so that the entry holds an integer, which ReadTag casts
            // back to LogoutCause.
            return new TlvDataList { { 0x81, "userID", UserID }, { 0x82, "logoutCause", (long)LogoutCause } };
        }

        protected override void ReadTag(int pTag, ByteList pContent, int pLength)
        {
            if (pTag == 0x81) UserID = pContent.ReadAsString(0);
            else if (pTag == 0x82) LogoutCause = (LogoutCause)pContent.GetRangeAsInt(0, pLength);
        }
    }

    public partial class UnblockUserData
    {
        public override TlvDataList ToTLV()
        {
            return new TlvDataList { { 0x81, "userID", UserID }, { 0x82, "unblockResult", (long)UnblockResultEnum } };
        }

        protected override void ReadTag(int pTag, ByteList pContent, int pLength)
        {
            if (pTag == 0x81) UserID = pContent.ReadAsString(0);
            else if (pTag == 0x82) UnblockResultEnum = (CytaNex.Commands.BaseCommands.LoginLogOut.UnblockUser.UnblockResultEnum)pContent.GetRangeAsInt(0, pLength);
        }
    }

    public partial class DisableSecureElementData
    {
        public override TlvDataList ToTLV()
        {
            // The date is stored as a Unix timestamp, and ReadTag turns it back into a DateTime
            // with GetRangeAsDateTime.
            return new TlvDataList { { 0x81, "dateOfDeactivation", (long)ConvertHelper.DateTimeToUnixTimestamp(DateOfDeactivation) } };
        }

        protected override void ReadTag(int pTag, ByteList pContent, int pLength)
        {
            if (pTag == 0x81) DateOfDeactivation = pContent.GetRangeAsDateTime(0, pLength);
        }
    }
}
