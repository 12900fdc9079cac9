using System;
using System.Data;
using Main.Setting;

namespace Main.Communication
{
    /// <summary>Finds a connecting register in TB_ECR by its MAC address and keeps the ids of the last match.</summary>
    class ServerM
    {
        public static int StoreId;
        public static int RegId;

        public static bool SearchRegister(string _macAddr)
        {
            foreach (DataRow dr in SetRegisterM.SelectTable().Rows)
            {
                if (dr["MACADDR"].ToString() == _macAddr && _macAddr != "")
                {
                    StoreId = Convert.ToInt32(dr["STORE_ID"]);
                    RegId = Convert.ToInt32(dr["ID"]);
                    return true;
                }
            }
            return false;
        }
    }
}
