using System;
using System.Collections.Generic;
using System.Data;
using Common;
using Main.Setting;

namespace Main.MainForm
{
    /// <summary>One register of a store as kept in TB_ECR, with its store's name from TB_STORE.</summary>
    public class EcrInfo
    {
        public int StoreId;
        public int RegId;
        public string StoreDesc = "";
        public string RegDesc = "";
        public string Model = "";
        public string Keyboard = "";
        public string Printer = "";
        public string Version = "";
        public string CheckSum = "";
        public string CommType = "ETHERNET";
        public string CommPort = "";
        public string BaudRate = "";
        public string MacAddr = "";
        public string ProtoVer = "";
        public string SerialPortCount = "";

        private static SQLiteDatabase db = SQLiteDatabase.getObject();

        private static EcrInfo FromRow(DataRow dr)
        {
            EcrInfo info = new EcrInfo();
            info.StoreId = Convert.ToInt32(dr["STORE_ID"]);
            info.RegId = Convert.ToInt32(dr["ID"]);
            info.StoreDesc = GetStoreDesc(info.StoreId);
            info.RegDesc = dr["DESC"].ToString();
            info.Model = dr["MODEL"].ToString();
            info.Keyboard = dr["KEYBOARD"].ToString();
            info.Printer = dr["PRINTER"].ToString();
            info.Version = dr["VERSION"].ToString();
            info.CheckSum = dr["CHECKSUM"].ToString();
            info.CommType = dr["COMM_TYPE"].ToString();
            info.CommPort = dr["COMM_PORT"].ToString();
            info.BaudRate = dr["BAUDRATE"].ToString();
            info.MacAddr = dr["MACADDR"].ToString();
            info.ProtoVer = dr["PROTOCOL_VER"].ToString();
            info.SerialPortCount = dr["SERIAL_PORT_COUNT"].ToString();
            return info;
        }

        public static string GetStoreDesc(int _storeId)
        {
            foreach (DataRow dr in GetAllStore().Rows)
            {
                if (Convert.ToInt32(dr["ID"]) == _storeId)
                    return dr["DESC"].ToString();
            }
            return "";
        }

        /// <summary>The stores in id order (ID, DESC).</summary>
        public static DataTable GetAllStore()
        {
            return db.GetDataTable("SELECT ID, DESC FROM TB_STORE ORDER BY ID");
        }

        public static int[] GetAllStoreId()
        {
            List<int> ids = new List<int>();
            foreach (DataRow dr in GetAllStore().Rows) ids.Add(Convert.ToInt32(dr["ID"]));
            return ids.ToArray();
        }

        /// <summary>The register ids of a store in the order the registers are listed.</summary>
        public static int[] GetAllRegId(int _storeId)
        {
            List<int> ids = new List<int>();
            foreach (DataRow dr in SetRegisterM.SelectTable(_storeId).Rows) ids.Add(Convert.ToInt32(dr["ID"]));
            return ids.ToArray();
        }

        /// <summary>The register, or null when the store has no such register.</summary>
        public static EcrInfo GetAllEcrInfo(int _storeId, int _regId)
        {
            DataTable dt = SetRegisterM.SelectTable(_storeId, _regId);
            return dt.Rows.Count == 0 ? null : FromRow(dt.Rows[0]);
        }

        /// <summary>The register with this MAC address, or an empty record when none has it.</summary>
        public static EcrInfo GetAllEcrInfo(string _macAddr)
        {
            foreach (DataRow dr in SetRegisterM.SelectTable().Rows)
            {
                if (dr["MACADDR"].ToString() == _macAddr)
                    return FromRow(dr);
            }
            return new EcrInfo();
        }

        public static EcrInfo GetRegInfo(int _storeId, int _regId)
        {
            return GetAllEcrInfo(_storeId, _regId);
        }

        /// <summary>The id of the store's register with this name, or 0.</summary>
        public static int GetRegIdwithDesc(int _storeId, string _desc)
        {
            foreach (DataRow dr in SetRegisterM.SelectTable(_storeId).Rows)
            {
                if (dr["DESC"].ToString() == _desc)
                    return Convert.ToInt32(dr["ID"]);
            }
            return 0;
        }

        /// <summary>True while a register with this MAC address is connected over Ethernet.</summary>
        public static bool CheckConnectedEthernetEcr(string _macAddr)
        {
            return AcceptServer.getObject().GetEcrInfoWithMAC(_macAddr) != null;
        }
    }
}
