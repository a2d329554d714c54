/*
 * Declares a database entity class derived from QingBiaoBase, with an empty constructor and a
 * virtual Reset whose body is empty.
 */
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace Alvorio.PingBiao.QingBiao.CynoVio
{
    /// <summary>
    /// 数据库实体 
    /// </summary>
    public class DB_PingBiao_Eval_ExternCheck : QingBiaoBase
    {

        public DB_PingBiao_Eval_ExternCheck()
        {
        }

        /// <summary>
        /// 清理初始化
        /// </summary>
        public virtual void Reset()
        {

        }
    }
}
