/*
 * Reads bid-cleaning rule settings from an XML document and exposes them as on/off flags, query
 * texts and two check-method values. Every public getter goes through GetCommonValue or
 * GetNodeValue, which look up a string cache first and call Init on first use to load the XML and
 * create that cache. Init takes the XML from a resource in a separate DLL, preferring a variant
 * chosen by DQInfo, and otherwise uses a default embedded in this assembly. Flags come from an
 * element's IsDo attribute and query texts from its Query attributes. When IsAccess is set, query
 * texts have SQL Server syntax rewritten for Access.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;
using System.Web;
using System.Resources;
using System.Reflection;
using Alvorio.PingBiao.QingBiao.Properties;

namespace Alvorio.PingBiao.QingBiao
{
    /// <summary>
    /// 清标配置
    /// </summary>
    public class QingBiaoConfigDL : IQingBiaoCfg
    {
        /// <summary>
        /// Fixed at construction. When true, GetCommonValue rewrites Query attribute text into
        /// Access syntax before caching it.
        /// </summary>
        private bool IsAccess;
        /// <summary>
        /// Suffix used by Init to pick a variant resource named "QingBiaoConfigDL_" + DQInfo before
        /// it falls back to the generic one.
        /// </summary>
        private string DQInfo = "";
        /// <summary>
        /// Without a DLL path, Init looks for the resource DLL only in the web bin folder or beside
        /// this assembly.
        /// </summary>
        public QingBiaoConfigDL(bool IsAccess, string DQInfo)
        {
            this.IsAccess = IsAccess;
            this.DQInfo = DQInfo;
        }
        /// <summary>
        /// Fallback location of the resource DLL, used only outside a web request when the DLL is
        /// not beside this assembly. It stays empty with the two-argument constructor.
        /// </summary>
        protected string sDllPath = string.Empty;
        /// <summary>
        /// Chains to the two-argument constructor so that IsAccess and DQInfo are set the same way,
        /// then records the fallback path.
        /// </summary>
        public QingBiaoConfigDL(string dllPath, bool IsAccess, string DQInfo)
            : this(IsAccess, DQInfo)
        {
            this.sDllPath = dllPath;
        }
        /// <summary>
        /// 清单(工程量清单)-校验规则开关
        /// </summary>
        public bool QingDanValidCheck
        {
            get
            {
                // Uses the first element named QingDanValidCheck at any depth. The result is true
                // unless that element has an IsDo attribute whose value is not "1", so a missing
                // element or attribute counts as enabled.
                return this.GetCommonValue("QingDanValidCheck") == "1";
            }
        }

        /// <summary>
        /// 清单-规则-缺项
        /// </summary>
        public bool QueQingDan
        {
            get
            {
                // Each rule flag is read on its own. This class does not combine it with the
                // section's ValidCheck switch; callers decide how they relate.
                return this.GetCommonValue("QueQingDan") == "1";
            }
        }

        /// <summary>
        /// 清单-规则-多项
        /// </summary>
        public bool DuoQingDan
        {
            get
            {
                return this.GetCommonValue("DuoQingDan") == "1";
            }
        }

        /// <summary>
        /// 清单-规则-名称不一致
        /// </summary>
        public bool QingDanMcError
        {
            get
            {
                return this.GetCommonValue("QingDanMcError") == "1";
            }
        }

        /// <summary>
        /// 清单-规则-项目特征
        /// </summary>
        public bool QingDanXMTZError
        {
            get
            {
                return this.GetCommonValue("QingDanXMTZError") == "1";
            }
        }

        /// <summary>
        /// 清单-规则-单位
        /// </summary>
        public bool QingDanDwError
        {
            get
            {
                return this.GetCommonValue("QingDanDwError") == "1";
            }
        }

        /// <summary>
        /// 清单-规则-数量
        /// </summary>
        public bool QingDanSlError
        {
            get
            {
                return this.GetCommonValue("QingDanSlError") == "1";
            }
        }

        /// <summary>
        /// 清单-规则-错分
        /// </summary>
        public bool QingDanCFError
        {
            get
            {
                return this.GetCommonValue("QingDanCFError") == "1";
            }
        }

        /// <summary>
        /// 清单-规则-分部分项工程子目
        /// </summary>
        public bool CheckDanWeiGC_ParentNo
        {
            // The underscore in the element name is legal in XPath, so the descendant lookup works
            // as it does for the other flags.
            get { return this.GetCommonValue("CheckDanWeiGC_ParentNo") == "1"; }
        }

        /// <summary>
        /// 清单-规则-单项工程汇总
        /// </summary>
        public bool CheckDanXiangGC
        {
            get
            {
                return this.GetCommonValue("CheckDanXiangGC") == "1";
            }
        }

        /// <summary>
        /// 清单-规则-单位工程
        /// </summary>
        public bool CheckDanWeiGC
        {
            get
            {
                // The first call fills the cache and the second is answered from it. Called with
                // no index, GetCommonValue yields "1" or "0", so this flag follows the same IsDo
                // rule as the others.
                if (this.GetCommonValue("CheckDanWeiGC") == "")
                {
                    return true;
                }
                return this.GetCommonValue("CheckDanWeiGC") == "1";
            }
        }
        /// <summary>
        /// 清单-规则-限制输入字母前缀
        /// </summary>
        public bool QingDanBJYZ
        {
            get
            {
                return this.GetCommonValue("QingDanBJYZ") == "1";
            }
        }
        #region 清单补充
        /// <summary>
        /// 清单补充-校验规则开关
        /// </summary>
        public bool QingDanBTValidCheck
        {
            get
            {
                // The supplementary-list rules use their own element names with a BT suffix, so
                // they can be switched apart from the main list rules of the same kind.
                return this.GetCommonValue("QingDanBTValidCheck") == "1";
            }
        }

        /// <summary>
        /// 清单补充-规则-缺项
        /// </summary>
        public bool QueQingDanBT
        {
            get
            {
                return this.GetCommonValue("QueQingDanBT") == "1";
            }
        }

        /// <summary>
        /// 清单补充-规则-多项
        /// </summary>
        public bool DuoQingDanBT
        {
            get
            {
                return this.GetCommonValue("DuoQingDanBT") == "1";
            }
        }

        /// <summary>
        /// 清单补充-规则-名称不一致
        /// </summary>
        public bool QingDanBTMcError
        {
            get
            {
                return this.GetCommonValue("QingDanBTMcError") == "1";
            }
        }

        /// <summary>
        /// 清单补充-规则-单位
        /// </summary>
        public bool QingDanBTDwError
        {
            get
            {
                return this.GetCommonValue("QingDanBTDwError") == "1";
            }
        }

        /// <summary>
        /// 清单补充-规则-数量
        /// </summary>
        public bool QingDanBTSlError
        {
            get
            {
                return this.GetCommonValue("QingDanBTSlError") == "1";
            }
        }

        /// <summary>
        /// 清单补充-规则-错分
        /// </summary>
        public bool QingDanBTCFError
        {
            get
            {
                return this.GetCommonValue("QingDanBTCFError") == "1";
            }
        }
        #endregion

        #region 策划项目1
        /// <summary>
        /// 策划项目(策划项目1)-校验规则开关
        /// </summary>
        public bool Csxm1ValidCheck
        {
            get
            {
                // Csxm1 and Csxm2 read different elements, so the two groups switch independently
                // even where their rules share a meaning.
                return this.GetCommonValue("Csxm1ValidCheck") == "1";
            }
        }

        /// <summary>
        /// 策划项目-规则-缺项
        /// </summary>
        public bool QueCsxm1
        {
            get
            {
                return this.GetCommonValue("QueCsxm1") == "1";
            }
        }

        /// <summary>
        /// 策划项目-规则-名称错误
        /// </summary>
        public bool Csxm1MCError
        {
            get
            {
                return this.GetCommonValue("Csxm1MCError") == "1";
            }
        }

        /// <summary>
        /// 策划项目-规则-错分
        /// </summary>
        public bool Csxm1CFError
        {
            get
            {
                return this.GetCommonValue("Csxm1CFError") == "1";
            }
        }
        #endregion

        #region 策划项目2
        /// <summary>
        /// 策划项目(策划项目2)-校验规则开关
        /// </summary>
        public bool Csxm2ValidCheck
        {
            get
            {
                return this.GetCommonValue("Csxm2ValidCheck") == "1";
            }
        }

        /// <summary>
        /// 策划项目-规则-缺项
        /// </summary>
        public bool QueCsxm2
        {
            get
            {
                return this.GetCommonValue("QueCsxm2") == "1";
            }
        }
        /// <summary>
        /// 策划项目-规则-名称不一致
        /// </summary>
        public bool Csxm2MCError
        {
            get
            {
                return this.GetCommonValue("Csxm2MCError") == "1";
            }
        }
        /// <summary>
        /// 策划项目-规则-错分
        /// </summary>
        public bool Csxm2CFError
        {
            get
            {
                return this.GetCommonValue("Csxm2CFError") == "1";
            }
        }
        #endregion

        #region 暂列资金
        /// <summary>
        /// 暂列资金-校验规则开关
        /// </summary>
        public bool ZljeValidCheck
        {
            // Like every switch here, a config without a ZljeValidCheck element leaves this flag
            // true.
            get
            {
                return this.GetCommonValue("ZljeValidCheck") == "1";
            }
        }

        /// <summary>
        /// 暂列资金-规则-缺项
        /// </summary>
        public bool ZljeQXError
        {
            get
            {
                return this.GetCommonValue("ZljeQXError") == "1";
            }
        }
        /// <summary>
        /// 暂列资金-规则名称不一致
        /// </summary>
        public bool ZljeMcError
        {
            get
            {
                return this.GetCommonValue("ZljeMcError") == "1";
            }
        }
        /// <summary>
        /// 暂列资金-规则-多项
        /// </summary>
        public bool ZljeDXError
        {
            get
            {
                return this.GetCommonValue("ZljeDXError") == "1";
            }
        }

        /// <summary>
        /// 暂列资金-规则-单位
        /// </summary>
        public bool ZljeDWError
        {
            get
            {
                return this.GetCommonValue("ZljeDWError") == "1";
            }
        }

        /// <summary>
        /// 暂列资金-规则-金额
        /// </summary>
        public bool ZljeJEError
        {
            get
            {
                return this.GetCommonValue("ZljeJEError") == "1";
            }
        }

        /// <summary>
        /// 暂列资金-规则-错分
        /// </summary>
        public bool ZljeCFError
        {
            get
            {
                return this.GetCommonValue("ZljeCFError") == "1";
            }
        }
        #endregion

        #region 主材
        /// <summary>
        /// 主材-校验规则开关
        /// </summary>
        public bool ZgclValidCheck
        {
            get
            {
                // Element names are matched case-sensitively by XPath, so ZgclValidCheck must
                // appear in the XML with exactly this spelling.
                return this.GetCommonValue("ZgclValidCheck") == "1";
            }
        }
        /// <summary>
        /// 主材-规则-缺项
        /// </summary>
        public bool ZgclQueXiang
        {
            get
            {
                return this.GetCommonValue("ZgclQueXiang") == "1";
            }
        }
        /// <summary>
        /// 主材-规则-多项
        /// </summary>
        public bool ZgclDuoXiang
        {
            get
            {
                return this.GetCommonValue("ZgclDuoXiang") == "1";
            }
        }
        /// <summary>
        /// 主材-规则-名称不一致
        /// </summary>
        public bool ZgclMcError
        {
            get
            {
                return this.GetCommonValue("ZgclMcError") == "1";
            }
        }
        /// <summary>
        /// 主材-规则-规格型号不一致
        /// </summary>
        public bool ZgclGEXHError
        {
            get
            {
                return this.GetCommonValue("ZgclGEXHError") == "1";
            }
        }
        /// <summary>
        /// 主材-规则-单位
        /// </summary>
        public bool ZgclDWError
        {
            get
            {
                return this.GetCommonValue("ZgclDWError") == "1";
            }
        }
        /// <summary>
        /// 主材-规则-单价
        /// </summary>
        public bool ZgclDJError
        {
            get
            {
                return this.GetCommonValue("ZgclDJError") == "1";
            }
        }

        /// <summary>
        /// 主材-规则-错分
        /// </summary>
        public bool ZgclCFError
        {
            get
            {
                return this.GetCommonValue("ZgclCFError") == "1";
            }
        }
        #endregion

        #region 专业工程暂估价
        /// <summary>
        /// 专业工程暂估价-校验规则开关
        /// </summary>
        public bool ZygczgjValidCheck
        {
            get
            {
                return this.GetCommonValue("ZygczgjValidCheck") == "1";
            }
        }
        /// <summary>
        /// 专业工程暂估价-规则-缺项
        /// </summary>
        public bool ZygczgjQueXiang
        {
            get
            {
                return this.GetCommonValue("ZygczgjQueXiang") == "1";
            }
        }
        /// <summary>
        /// 专业工程暂估价-规则-多项
        /// </summary>
        public bool ZygczgjDuoXiang
        {
            get
            {
                return this.GetCommonValue("ZygczgjDuoXiang") == "1";
            }
        }
        /// <summary>
        /// 专业工程暂估价-规则-名称错误
        /// </summary>
        public bool ZygczgjMCError
        {
            get
            {
                return this.GetCommonValue("ZygczgjMCError") == "1";
            }
        }
        /// <summary>
        /// 专业工程暂估价-规则-专业工程内容与要求错误
        /// </summary>
        public bool ZygczgjGCMRError
        {
            get
            {
                return this.GetCommonValue("ZygczgjGCMRError") == "1";
            }
        }
        /// <summary>
        /// 专业工程暂估价-规则-金额
        /// </summary>
        public bool ZygczgjJEError
        {
            get
            {
                return this.GetCommonValue("ZygczgjJEError") == "1";
            }
        }
        /// <summary>
        /// 专业工程暂估价-规则-错分
        /// </summary>
        public bool ZygczgjCFError
        {
            get
            {
                return this.GetCommonValue("ZygczgjCFError") == "1";
            }
        }
        #endregion

        #region 计日工
        /// <summary>
        /// 计日工-校验规则开关
        /// </summary>
        public bool JrgValidCheck
        {
            get
            {
                // The flag depends only on IsDo, so an element that carries only Query attributes
                // reads as enabled.
                return this.GetCommonValue("JrgValidCheck") == "1";
            }
        }
        /// <summary>
        /// 计日工-规则-缺项
        /// </summary>
        public bool JrgQueXiang
        {
            get
            {
                return this.GetCommonValue("JrgQueXiang") == "1";
            }
        }
        /// <summary>
        /// 计日工-规则-多项
        /// </summary>
        public bool JrgDuoXiang
        {
            get
            {
                return this.GetCommonValue("JrgDuoXiang") == "1";
            }
        }
        /// <summary>
        /// 计日工-规则-名称错误
        /// </summary>
        public bool JrgMcError
        {
            get
            {
                return this.GetCommonValue("JrgMcError") == "1";
            }
        }
        /// <summary>
        /// 计日工-规则-数量
        /// </summary>
        public bool JrgSLError
        {
            get
            {
                return this.GetCommonValue("JrgSLError") == "1";
            }
        }
        /// <summary>
        /// 计日工-规则-错分
        /// </summary>
        public bool JrgCFError
        {
            get
            {
                return this.GetCommonValue("JrgCFError") == "1";
            }
        }
        #endregion

        #region 甲供材料
        /// <summary>
        /// 甲供材料-校验规则开关
        /// </summary>
        public bool JgclValidCheck
        {
            get
            {
                return this.GetCommonValue("JgclValidCheck") == "1";
            }
        }
        /// <summary>
        /// 甲供材料-规则-缺项
        /// </summary>
        public bool JgclQueXiang
        {
            get
            {
                return this.GetCommonValue("JgclQueXiang") == "1";
            }
        }
        /// <summary>
        /// 甲供材料-规则-多项
        /// </summary>
        public bool JgclDuoXiang
        {
            get
            {
                return this.GetCommonValue("JgclDuoXiang") == "1";
            }
        }
        /// <summary>
        /// 甲供材料-规则-名称错误
        /// </summary>
        public bool JgclMcError
        {
            get
            {
                return this.GetCommonValue("JgclMcError") == "1";
            }
        }
        /// <summary>
        /// 甲供材料-规则-规格型号错误
        /// </summary>
        public bool JgclGGXHError
        {
            get
            {
                return this.GetCommonValue("JgclGGXHError") == "1";
            }
        }
        /// <summary>
        /// 甲供材料-规则-单位
        /// </summary>
        public bool JgclDWError
        {
            get
            {
                return this.GetCommonValue("JgclDWError") == "1";
            }
        }
        /// <summary>
        /// 甲供材料-规则-单价
        /// </summary>
        public bool JgclDJError
        {
            get
            {
                return this.GetCommonValue("JgclDJError") == "1";
            }
        }
        /// <summary>
        /// 甲供材料-规则-错分
        /// </summary>
        public bool JgclCFError
        {
            get
            {
                return this.GetCommonValue("JgclCFError") == "1";
            }
        }

        #endregion

        #region 其他项目
        /// <summary>
        /// 其他项目-校验规则开关
        /// </summary>
        public bool QtxmValidCheck
        {
            get
            {
                // The QtxmZLJEError and QtxmZYGCZGJError elements below serve two lookups: IsDo
                // gives the flag and Query attributes give the texts returned by the Config
                // methods.
                return this.GetCommonValue("QtxmValidCheck") == "1";
            }
        }
        /// <summary>
        /// 其他项目-规则-预留暂列金额错误
        /// </summary>
        public bool QtxmZLJEError
        {
            get
            {
                return this.GetCommonValue("QtxmZLJEError") == "1";
            }
        }
        /// <summary>
        /// 其他项目-规则-预留专业工程暂估价错误
        /// </summary>
        public bool QtxmZYGCZGJError
        {
            get
            {
                return this.GetCommonValue("QtxmZYGCZGJError") == "1";
            }
        }
        /// <summary>
        /// Returns the QtxmZLJEError element's Query{ConfigIndex} attribute, so "2" reads Query2.
        /// The result is empty when the element or attribute is missing, and it is rewritten for
        /// Access when IsAccess is set.
        /// </summary>
        public string QtxmZLJEErrorConfig(string ConfigIndex)
        {
            return this.GetCommonValue("QtxmZLJEError", ConfigIndex);
        }
        public string QtxmZYGCZGJErrorConfig(string ConfigIndex)
        {
            return this.GetCommonValue("QtxmZYGCZGJError", ConfigIndex);
        }
        #endregion

        #region 取费
        /// <summary>
        /// 取费校验
        /// </summary>
        public bool QuFeiCheck
        {
            get
            {
                // There is a single fee-check switch with no companion rule flags or query texts
                // in this class.
                return this.GetCommonValue("QuFeiCheck") == "1";
            }
        }

        #endregion

        #region 施工图预算
        /// <summary>
        /// 施工图预算-校验规则开关
        /// </summary>
        public bool JscwValidCheck
        {
            get
            {
                // Turns the calculation-check section on. The check method and tolerance for this
                // section come from MathCheckMothed and MathCheckData.
                return this.GetCommonValue("JscwValidCheck") == "1";
            }
        }
        /// <summary>
        /// 施工图预算-规则-清单项目合计金额不一致错误
        /// </summary>
        public bool JscwXMQDHJError
        {
            get
            {
                return this.GetCommonValue("JscwXMQDHJError") == "1";
            }
        }
        /// <summary>
        /// 施工图预算-规则-策划项目清单及计价合计不一致错误
        /// </summary>
        public bool JscwCSXMQDJJHJError
        {
            get
            {
                return this.GetCommonValue("JscwCSXMQDJJHJError") == "1";
            }
        }
        /// <summary>
        /// 施工图预算-规则-其他项目合计不一致错误
        /// </summary>
        public bool JscwQTXMHJError
        {
            get
            {
                return this.GetCommonValue("JscwQTXMHJError") == "1";
            }
        }
        /// <summary>
        /// 施工图预算-规则-计日工人工不合错误
        /// </summary>
        public bool JscwJRGRGError
        {
            get
            {
                return this.GetCommonValue("JscwJRGRGError") == "1";
            }
        }
        /// <summary>
        /// 施工图预算-规则-计日工材料不合错误
        /// </summary>
        public bool JscwJRGCLError
        {
            get
            {
                return this.GetCommonValue("JscwJRGCLError") == "1";
            }
        }
        /// <summary>
        /// 施工图预算-规则-计日工机械不合错误
        /// </summary>
        public bool JscwJRGJXError
        {
            get
            {
                return this.GetCommonValue("JscwJRGJXError") == "1";
            }
        }
        /// <summary>
        /// 施工图预算-规则-计日工项目费用总价错误
        /// </summary>
        public bool JscwJRGXMFYZJError
        {
            get
            {
                return this.GetCommonValue("JscwJRGXMFYZJError") == "1";
            }
        }
        /// <summary>
        /// 施工图预算-甲供材料、策划项目1-清单不合价计合计不合价错误
        /// </summary>
        public bool JscwZCBFUFXMQDJJBError
        {
            get
            {
                return this.GetCommonValue("JscwZCBFUFXMQDJJBError") == "1";
            }
        }
        /// <summary>
        /// 施工图预算-分部分项工程清单及计价小计不合错误
        /// </summary>
        public bool JscwQdzgjError
        {
            get
            {
                return this.GetCommonValue("JscwQdzgjError") == "1";
            }
        }
        /// <summary>
        /// 施工图预算-甲供材料、策划项目1-总价金额不合错误
        /// </summary>
        public bool JscwCszgjError
        {
            get
            {
                return this.GetCommonValue("JscwCszgjError") == "1";
            }
        }
        /// <summary>
        /// Passing "" explicitly matches the default argument and takes the IsDo branch of
        /// GetCommonValue.
        /// </summary>
        public bool JscwDwgczj
        {
            get
            {
                return this.GetCommonValue("JscwDwgczj", "") == "1";
            }
        }
        /// <summary>
        /// Reads the same JscwDwgczj element as the flag above. The two results are cached under
        /// different keys: "JscwDwgczj" for the flag and, for example, "JscwDwgczj1" for index "1".
        /// </summary>
        public string JscwDwgczjConfig(string ConfigIndex)
        {
            return this.GetCommonValue("JscwDwgczj", ConfigIndex);
        }
        public bool JscwQDZJ
        {
            get
            {
                return this.GetCommonValue("JscwQDZJ", "") == "1";
            }
        }
        public bool JscwCSXM1JE
        {
            get
            {
                return this.GetCommonValue("JscwCSXM1JE", "") == "1";
            }
        }
        /// <summary>
        /// With index "3", this returns Query3 of the first JscwCSXM1JE element, or an empty string
        /// when it is absent.
        /// </summary>
        public string JscwCSXM1JEConfig(string ConfigIndex)
        {
            return this.GetCommonValue("JscwCSXM1JE", ConfigIndex);
        }
        public bool JscwCSXM2HJ
        {
            // The short properties here follow the same IsDo rule. Each one has its own cache
            // entry keyed by the element name alone.
            get { return this.GetCommonValue("JscwCSXM2HJ", "") == "1"; }
        }
        public bool JscwJRGXMHJ
        {
            get { return this.GetCommonValue("JscwJRGXMHJ", "") == "1"; }
        }
        public bool JscwZGJCLHJ
        {
            get { return this.GetCommonValue("JscwZGJCLHJ", "") == "1"; }
        }
        public bool JscwJGCLHJ
        {
            get { return this.GetCommonValue("JscwJGCLHJ", "") == "1"; }
        }
        public bool JscwQDZHDJ
        {
            get { return this.GetCommonValue("JscwQDZHDJ", "") == "1"; }
        }
        public bool JscwCSXMZHDJ
        {
            get { return this.GetCommonValue("JscwCSXMZHDJ", "") == "1"; }
        }
        public bool JscwGCZZJ
        {
            get { return this.GetCommonValue("JscwGCZZJ", "") == "1"; }
        }
        /// <summary>
        /// Query text for the JscwGCZZJ element. An empty ConfigIndex would return the IsDo flag
        /// instead of query text.
        /// </summary>
        public string JscwGCZZJConfig(string ConfigIndex)
        {
            return this.GetCommonValue("JscwGCZZJ", ConfigIndex);
        }
        /// <summary>
        /// This method and those after it pair with the Jscw…Error flags above and read Query
        /// attributes from the same elements.
        /// </summary>
        public string JscwXMQDHJErrorConfig(string ConfigIndex)
        {
            return this.GetCommonValue("JscwXMQDHJError", ConfigIndex);
        }
        public string JscwCSXMQDJJHJErrorConfig(string ConfigIndex)
        {
            return this.GetCommonValue("JscwCSXMQDJJHJError", ConfigIndex);
        }
        public string JscwQTXMHJErrorConfig(string ConfigIndex)
        {
            return this.GetCommonValue("JscwQTXMHJError", ConfigIndex);
        }
        public string JscwJRGRGErrorConfig(string ConfigIndex)
        {
            return this.GetCommonValue("JscwJRGRGError", ConfigIndex);
        }
        public string JscwJRGCLErrorConfig(string ConfigIndex)
        {
            return this.GetCommonValue("JscwJRGCLError", ConfigIndex);
        }
        public string JscwJRGJXErrorConfig(string ConfigIndex)
        {
            return this.GetCommonValue("JscwJRGJXError", ConfigIndex);
        }
        public string JscwJRGXMFYZJErrorConfig(string ConfigIndex)
        {
            return this.GetCommonValue("JscwJRGXMFYZJError", ConfigIndex);
        }
        public string JscwZCBFUFXMQDJJBErrorConfig(string ConfigIndex)
        {
            return this.GetCommonValue("JscwZCBFUFXMQDJJBError", ConfigIndex);
        }
        #endregion

        /// <summary>
        /// 校验类型
        /// </summary>
        public string MathCheckMothed
        {
            get
            {
                // Uses an absolute path instead of a descendant search, so the attribute must sit
                // on QingBiaoConfig/JscwValidCheck/CheckMethod. A missing element yields an empty
                // string.
                return this.GetNodeValue("/QingBiaoConfig/JscwValidCheck/CheckMethod", "MathCheckMothed");
            }
        }
        /// <summary>
        /// 校验数据
        /// </summary>
        public decimal MathCheckData
        {
            get
            {
                // The cached string is parsed with the current culture on every read. An empty
                // value, such as from a missing element, or non-numeric text makes decimal.Parse
                // throw FormatException.
                return decimal.Parse(this.GetNodeValue("/QingBiaoConfig/JscwValidCheck/CheckMethod", "MathCheckData"));
            }
        }
        /// <summary>
        /// 包含条件语句的节点（根据渠道只取一个或多个Query，IsDo=0 不启用）
        /// </summary>
        private XmlDocument xmlDoc;
        /// <summary>
        /// Cache of every resolved string, shared by GetCommonValue and GetNodeValue. It is created
        /// by Init, so it is null until the first load.
        /// </summary>
        private Dictionary<string, string> hashvalue;
        /// <summary>
        /// 获取普通配置值
        /// </summary>
        public string GetCommonValue(string key, string ConfigIndex = "")
        {
            // The cache key is the element name joined with the index, for example "JscwGCZZJ" +
            // "2" gives "JscwGCZZJ2". Before the first Init the dictionary is null and the lookup
            // falls through.
            if (hashvalue != null && hashvalue.ContainsKey(key + ConfigIndex))
            {
                return hashvalue[key + ConfigIndex];
            }
            // Loads the XML on first use. Init also creates the cache, which the Add at the end of
            // this method needs.
            if (xmlDoc == null)
            {
                Init();
            }
            string sValue = "";
            XmlNode node;
            // The descendant axis returns the first element with this name, in document order and
            // at any depth below the root. The key must therefore be a valid XML name.
            node = xmlDoc.DocumentElement.SelectSingleNode(@"descendant::" + key);
            // An empty index means a flag lookup. Otherwise the caller wants the text of a Query
            // attribute.
            if (string.IsNullOrEmpty(ConfigIndex))
            {
                // For example, <QueQingDan IsDo="0"/> gives "0". Values IsDo="1", no IsDo
                // attribute, or no element at all give "1".
                if (node != null && node.Attributes["IsDo"] != null && node.Attributes["IsDo"].Value != "1")
                {
                    sValue = "0";
                }
                else
                {
                    sValue = "1";
                }
            }
            else
            {
                // Index "1" reads attribute Query1. An empty attribute value is treated the same
                // as a missing one and gives "".
                if (node != null && node.Attributes["Query" + ConfigIndex] != null && node.Attributes["Query" + ConfigIndex].Value != "")
                {
                    sValue = node.Attributes["Query" + ConfigIndex].Value;
                }
                else
                {
                    sValue = "";
                }
                // The rewrite only matches the exact text: "!=" becomes "<>", and
                // charindex('.',xh) becomes instr(xh,'.') with its arguments in Access order. Any
                // other SQL Server syntax passes through unchanged.
                if (IsAccess)
                {
                    sValue = sValue.Replace("!=", "<>");
                    sValue = sValue.Replace("charindex('.',xh)", "instr(xh,'.')");
                }
            }
            // The cached value is the final, rewritten one. Later reads therefore skip both the
            // XPath lookup and the rewrite.
            hashvalue.Add(key + ConfigIndex, sValue);
            return sValue;
        }

        /// <summary>
        /// 获取根节点属性
        /// </summary>
        public string GetNodeValue(string key, string AttribName)
        {
            // Shares the dictionary with GetCommonValue and keys it by path plus attribute name,
            // for example "/QingBiaoConfig/JscwValidCheck/CheckMethod" + "MathCheckData".
            if (hashvalue != null && hashvalue.ContainsKey(key + AttribName))
            {
                return hashvalue[key + AttribName];
            }
            if (xmlDoc == null)
            {
                Init();
            }
            string sValue = "";
            XmlNode node;
            // Because the path starts with "/", it is evaluated from the document root even though
            // it is called on DocumentElement.
            node = xmlDoc.DocumentElement.SelectSingleNode(key);
            if (node != null)
            {
                // When the node is found, the attribute must exist on it, because the indexer's
                // result is dereferenced directly.
                sValue = node.Attributes[AttribName].Value;
            }
            // A missing node is also cached, as an empty string, so it is not searched for again.
            hashvalue.Add(key + AttribName, sValue);
            return sValue;
        }
        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            // Replaces both the document and the cache. Calling Init again discards every cached
            // value and reloads the configuration.
            xmlDoc = new XmlDocument();
            string ConfigStr = "";
            hashvalue = new Dictionary<string, string>();
            string DllFullName = "";
            // Inside an ASP.NET request, the DLL is expected in the site's bin folder. This branch
            // has no fallback to sDllPath.
            if (HttpContext.Current != null)
            {
                DllFullName = HttpContext.Current.Server.MapPath("~/bin") + "/QDPDFWriterDlg.dll";
            }
            else
            {
                // Outside a web request, the DLL is looked for in the directory that holds this
                // class's assembly file.
                string location = this.GetType().Assembly.Location;
                location = System.IO.Path.GetDirectoryName(location);
                DllFullName= location+"\\QDPDFWriterDlg.dll";
                // Falls back to the path given to the constructor. When that is empty, File.Exists
                // returns false and the DLL is skipped.
                if (!File.Exists(DllFullName))
                {
                    DllFullName = sDllPath;
                }
            }
            if (File.Exists(DllFullName))
            {
                // Loads the DLL by its full path so that its embedded resources can be read.
                Assembly assembly = Assembly.LoadFile(DllFullName);//运行时加载dll
                // Reads resources with the base name QDPDFWriterDlg.Properties.Resources from the
                // loaded assembly, not from this one.
                ResourceManager resourceManager1 = new ResourceManager("QDPDFWriterDlg.Properties.Resources", assembly); //获取资源
                // Tries the variant first, so DQInfo "AB" looks up "QingBiaoConfigDL_AB". An empty
                // DQInfo looks up "QingBiaoConfigDL_".
                ConfigStr = resourceManager1.GetString("QingBiaoConfigDL_" + DQInfo);//获取配置文件内容
                // A null or empty variant falls back to the generic resource in the same DLL.
                if (string.IsNullOrEmpty(ConfigStr))
                {
                    ConfigStr = resourceManager1.GetString("QingBiaoConfigDL");//获取配置文件内容
                }
            }
            // The default embedded in this assembly is used when the DLL is absent or neither
            // resource name gives any text.
            if (string.IsNullOrEmpty(ConfigStr))
            {
                ConfigStr = Properties.Resources.QingBiaoConfig;//不存在资源时用默认配置
            }
            // Parses the chosen text into xmlDoc. Malformed XML makes LoadXml throw XmlException.
            xmlDoc.LoadXml(ConfigStr);//加载资源文件
        }


    }
}
