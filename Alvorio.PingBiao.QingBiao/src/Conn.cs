/*
 * Resolves a connection string from the current web session, falling back to the given name, and
 * extracts the database name from a configured connection string.
 */
using System.Web;
using System.Text.RegularExpressions;
using System.Configuration;

namespace Alvorio.PingBiao.QingBiao
{
    internal class Conn
    {

        /// <summary>
        /// 连接字符串
        /// </summary>
        /// <param name="ConnectionStringName"></param>
        /// <returns></returns>
        public static string GetConnectionString(string ConnectionStringName)
        {
            string ConnectionString = "";
            // Needs an active HTTP request with session state. With no session entry, the name
            // itself is returned as the connection string.
            if (HttpContext.Current.Session[ConnectionStringName] != null)
            {
                ConnectionString = HttpContext.Current.Session[ConnectionStringName].ToString();
            }
            else
            {
                ConnectionString = ConnectionStringName;
            }
            return ConnectionString;
        }

        /// <summary>
        /// 获取数据库名称
        /// </summary>
        public static string BaseDBName
        {
            get
            {
                string DBName = "";
                string strConn = ConfigurationManager.ConnectionStrings["AlvorioMis_ConnectionString"].ConnectionString;
                // The value must be followed by a semicolon, so "Server=x;Database=Bid;" gives
                // "Bid". With no match, the group is empty and an empty string is returned.
                Regex reg = new Regex(@"Database=(?<name>[^;]*);", RegexOptions.Singleline | RegexOptions.Multiline | RegexOptions.IgnoreCase);
                Match match = reg.Match(strConn);
                if (match.Groups.Count > 0)
                {
                    DBName = match.Groups["name"].Value;
                }
                return DBName;
            }
        }
    }
}
