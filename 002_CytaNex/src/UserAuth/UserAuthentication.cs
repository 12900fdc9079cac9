/*
 * Checks user PINs against a shared TSEUserList, counts failed attempts, blocks a user after
 * MaxRetryCount failures and unblocks with a PUK. Login, Logout and Unblock change the Status, Pin
 * and RetryCount of the users in that list. MaxRetryCount and PUK are set only by the
 * three-argument constructor, and the other constructors leave them at 0 and null.
 */
using CytaNex.Commands.BaseCommands.LoginLogOut.Authenticate;
using CytaNex.Commands.BaseCommands.LoginLogOut.UnblockUser;

namespace CytaNex.UserAuth
{
    public class UserAuthentication
    {
        public TSEUserList UserList
        {
            get;
            set;
        }

        public int MaxRetryCount
        {
            get;
            set;
        }

        public string PUK { get; set; }

        public UserAuthentication()
        {

        }

        public UserAuthentication(TSEUserList pUserList, string pPUK, int pRetryCount)
        {
            UserList = pUserList;
            MaxRetryCount = pRetryCount;
            PUK = pPUK;
        }

        public UserAuthentication(TSEUserList pUserList)
        {
            this.UserList = pUserList;
        }

        /// <summary>
        /// Cases are checked in this order: unknown ID, already blocked, wrong PIN, then success.
        /// With MaxRetryCount 3, the first two wrong PINs give Failed with 2 and then 1 retries
        /// left. The third sets RetryCount to 3, blocks the user and returns PinIsBlocked with 0
        /// left. A correct PIN resets RetryCount to 0.
        /// </summary>
        public AuthenticateUserResult Login(string pUserID, string pPin)
        {
            var result = new AuthenticateUserResult();


            var user = this.UserList.GetUserByID(pUserID);

            if (user == null)
            {
                result.AuthResult = AuthenticationResultEnum.UnknownUserID;
            }
            else if (user.Status == UserStatus.Blocked)
            {
                result.AuthResult = AuthenticationResultEnum.PinIsBlocked;
            }
            else if (user.Pin != pPin)
            {
                user.RetryCount += 1;
                result.AuthResult = AuthenticationResultEnum.Failed;
                if (user.RetryCount >= this.MaxRetryCount)
                {
                    user.Status = UserStatus.Blocked;
                    result.AuthResult = AuthenticationResultEnum.PinIsBlocked;
                }

            }
            else
            {
                user.RetryCount = 0;
                result.AuthResult = AuthenticationResultEnum.Ok;
                user.Status = UserStatus.LoggedIn;
            }

            // RemainingRetries is left unset for an unknown user ID.
            if (user != null)
            {
                result.RemainingRetries = this.MaxRetryCount - user.RetryCount;
            }

            return result;
        }


        public void Logout(string pUserID)
        {
            TSEUser user = GetUserByID(pUserID);
            if (user != null && user.Status != UserStatus.Blocked)
            {
                // Resets LoggedIn to Normal; a Blocked user stays Blocked until unblocked with the PUK.
                user.Status = UserStatus.Normal;
            }
        }

        /// <summary>
        /// Unlike Login and Unblock, which call UserList.GetUserByID directly, this lookup returns
        /// null when UserList is null.
        /// </summary>
        private TSEUser GetUserByID(string pUserID)
        {
            if (UserList != null)
            {
                foreach (var u in this.UserList)
                {
                    if (u.UserID == pUserID)
                        return u;
                }
            }
            return null;
        }

        /// <summary>
        /// The PUK is checked before the user is looked up, so a wrong PUK returns Failed even for
        /// an unknown ID. Any user, whether blocked or not, gets the new PIN, status Normal and a
        /// retry count of 0.
        /// </summary>
        public UnblockUserResult Unblock(string pUserID, string pNewPin, string pPuk)
        {
            var unblockResult = new UnblockUserResult();
            if (this.PUK != pPuk)
            {
                unblockResult.UnblockResultEnum = UnblockResultEnum.Failed;
                return unblockResult;
            }


            var user = this.UserList.GetUserByID(pUserID);

            if (user == null)
            {
                unblockResult.UnblockResultEnum = UnblockResultEnum.UnknownUserID;
            }
            else
            {
                user.Pin = pNewPin;
                user.Status = UserStatus.Normal;
                user.RetryCount = 0;
                unblockResult.UnblockResultEnum = UnblockResultEnum.Ok;
            }

            return unblockResult;
        }



        /// <summary>
        /// Login does not change other users' status, so several users can be LoggedIn at once, and
        /// only the first is returned.
        /// </summary>
        public TSEUser GetLoggedInUser()
        {
            foreach (var u in this.UserList)
            {
                if (u.Status == UserStatus.LoggedIn)
                    return u;
            }
            return null;
        }

    }
}
