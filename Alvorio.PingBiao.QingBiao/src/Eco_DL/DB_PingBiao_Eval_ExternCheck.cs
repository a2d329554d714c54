/*
 * A QingBiaoBase subclass whose constructor and virtual Reset both do nothing.
 */
namespace Alvorio.PingBiao.QingBiao.Eco_DL
{
    using Alvorio.PingBiao.QingBiao;

    public class DB_PingBiao_Eval_ExternCheck : QingBiaoBase
    {
        public DB_PingBiao_Eval_ExternCheck()
        {
        }

        public virtual void Reset()
        {
        }
    }
}
