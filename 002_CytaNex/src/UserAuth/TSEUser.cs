/*
 * Models a TSE user with a type, an ID, a PIN, a status and a retry counter, plus a list that
 * holds users with unique, non-empty IDs. The list's lookups by ID or by type return the first
 * match or null. UserAuthentication reads and changes the status, PIN and retry count of the users
 * held here.
 */
using System;
using System.Collections.Generic;

namespace CytaNex.UserAuth
{
    public class TSEUser
    {
        public TSEUser(TSEUserType pType, string pUserID, string pPin)
        {
            TSEUserType = pType;
            UserID = pUserID;
            Pin = pPin;
        }

        public TSEUser()
        {
        }


        public string UserID { get; set; }

        public TSEUserType TSEUserType { get; set; }

        public UserStatus Status { get; set; }

        public string Pin { get; set; }

        public bool PINValid { get; set; }

        public int RetryCount { get; set; }

        /// <summary>
        /// Gives the type name followed by " P: " and the PIN, without the UserID or the status.
        /// </summary>
        public override string ToString()
        {
            return $"" +
                TSEUserType.ToString() +
                $" P: " + Pin;
        }
    }
}

namespace CytaNex.UserAuth
{
    public class TSEUserList : List<TSEUser>
    {

        public TSEUser GetUserByID(string pUserID)
        {
            foreach (var u in this)
            {
                if (u.UserID == pUserID)
                    return u;
            }
            return null;
        }


        /// <summary>
        /// Hides List.Add with new instead of overriding it, so these checks run only when called
        /// through a TSEUserList reference. Adding through a List&lt;TSEUser&gt; or IList reference
        /// skips them.
        /// </summary>
        public new void Add(TSEUser pUser)
        {
            if (pUser == null)
                throw new ArgumentException("User cannot be null");

            if (String.IsNullOrEmpty(pUser.UserID))
                throw new ArgumentException("UserID cannot be null or empty");

            if (GetUserByID(pUser.UserID) != null)
                throw new ArgumentException("User with same ID already exist: " + pUser.UserID);

            base.Add(pUser);
        }


        public void AddUser(string pUserID, TSEUserType pType)
        {
            // Users added this way start with an empty PIN.
            var user = new TSEUser(pType, pUserID, "");
            Add(user);
        }

        public void SetPassword(string paraTimeAdminPIN, TSEUserType pUserType)
        {
            // Changes only the first user of that type found by GetUserByType.
            GetUserByType(pUserType).Pin = paraTimeAdminPIN;
        }

        public TSEUser GetUserByType(TSEUserType pUserType)
        {
            foreach (var u in this)
            {
                if (u.TSEUserType == pUserType)
                    return u;
            }
            return null;
        }

        public override string ToString()
        {
            string s = "";

            foreach (var u in this)
            {
                s += u?.ToString() + "\n";
            }

            return s;

        }
    }
}
