// 替身：代替企业库 Configuration 命名空间的 DatabaseSettings（配置节 dataConfiguration），
// 另含本程序调用的 CmdSwitch：按默认数据库的 providerName 选择 SQL Server 或 Oracle 的语句。
using System.Configuration;

namespace Microsoft.Practices.EnterpriseLibrary.Data.Configuration
{
    public class DatabaseSettings : ConfigurationSection
    {
        public const string SectionName = "dataConfiguration";

        [ConfigurationProperty("defaultDatabase", IsRequired = false)]
        public string DefaultDatabase
        {
            get { return (string)this["defaultDatabase"]; }
            set { this["defaultDatabase"] = value; }
        }

        public static string CmdSwitch(string sqlServerSql, string oracleSql)
        {
            DatabaseSettings settings = ConfigurationManager.GetSection(SectionName) as DatabaseSettings;
            ConnectionStringSettings connection = settings == null ? null : ConfigurationManager.ConnectionStrings[settings.DefaultDatabase];
            if (connection != null && connection.ProviderName == "System.Data.OracleClient")
            {
                return oracleSql;
            }
            return sqlServerSql;
        }
    }
}
