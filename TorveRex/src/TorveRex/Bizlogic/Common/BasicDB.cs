using System;
using System.Configuration;
using System.Data;

namespace TorveRex.Bizlogic.Common
{
    /// <summary>
    /// 程序的基本设置（程序配置 appSettings）
    /// </summary>
    public class BasicDB
    {
        private static BasicDB m_Instance = null;

        public static BasicDB Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = new BasicDB();
                }
                return BasicDB.m_Instance;
            }
        }

        private static string GetSetting(string key)
        {
            return ConfigurationManager.AppSettings[key] ?? "";
        }

        /// <summary>
        /// 投标使用的 CA 类型：1 LNCA，2 CFCA，3 JSCA
        /// </summary>
        public int Bid_CAType
        {
            get
            {
                int caType;
                int.TryParse(GetSetting("Bid_CAType"), out caType);
                return caType;
            }
        }

        /// <summary>
        /// 文件服务地址
        /// </summary>
        public string WebServiceIP
        {
            get { return GetSetting("WebServiceIP"); }
        }

        /// <summary>
        /// 会员系统地址
        /// </summary>
        public string HuiYuanIP
        {
            get { return GetSetting("HuiYuanIP"); }
        }

        /// <summary>
        /// 资料查看地址
        /// </summary>
        public string ShowZhiLiaoIP
        {
            get { return GetSetting("ShowZhiLiaoIP"); }
        }

        /// <summary>
        /// 当前使用的模板列表（配置 FBList，逗号分隔）
        /// </summary>
        public DataView OpenFBList()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("FBCode");
            foreach (string code in GetSetting("FBList").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                dt.Rows.Add(code);
            }
            return dt.DefaultView;
        }
    }
}
