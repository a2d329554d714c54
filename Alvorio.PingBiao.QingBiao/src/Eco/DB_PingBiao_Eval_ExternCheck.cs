/*
 * Declares an empty `Reset` hook on a `QingBiaoBase` subclass; calling `Reset` has no effect.
 */
using System.Data.Common;

namespace Alvorio.PingBiao.QingBiao.Eco
{
    public class DB_PingBiao_Eval_ExternCheck :QingBiaoBase
    {
        #region 归档_编码兼容通用接口
        #region 归档重置
        public virtual void Reset()
        {
        }
        #endregion
        #endregion
    }
}
