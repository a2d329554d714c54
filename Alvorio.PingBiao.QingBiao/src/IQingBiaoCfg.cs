/*
 * Declares the switches a bid-cleaning configuration exposes. Each one is a read-only flag saying
 * whether one check item is run, grouped under a single control region.
 */
using Alvorio.PingBiao.QingBiao.Eco_DL;


namespace Alvorio.PingBiao.QingBiao
{
    /// <summary>
    /// Implementers only supply the flag values; the interface holds no state and declares no
    /// setters, so callers can read but never change them through it.
    /// </summary>
    public interface IQingBiaoCfg
    {

        #region 清标条目控制序列

        //清单表项是否检测
        bool QingDanValidCheck { get; }

        //是否检测业务费项
        bool Csxm1ValidCheck { get; }
        //是否检测措施费项
        bool Csxm2ValidCheck { get; }

        //是否检测其它项
        bool QtxmValidCheck { get; }

        //是否检测总量清单
        bool ZljeValidCheck { get; }

        //是否检测暂估材料
        bool ZgclValidCheck { get; }

        //是否检测暂估材料管理费
        bool ZygczgjValidCheck { get; }

        //是否检测甲供
        bool JrgValidCheck { get; }

        //是否检测甲供材料
        bool JgclValidCheck { get; }


        /// <summary>
        /// 是否检查规费取费比例
        /// </summary>
        bool QuFeiCheck { get; }

        /// <summary>
        /// 首次承包价检测
        /// </summary>
        bool JscwValidCheck { get; }


        #endregion

    }
}
