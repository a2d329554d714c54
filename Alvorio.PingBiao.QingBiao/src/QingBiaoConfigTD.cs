using System;
using System.Xml;
using System.Resources;
using System.Reflection;
using System.Collections.Generic;

namespace Alvorio.PingBiao.QingBiao
{
    /// <summary>
    /// Answers every switch and query setting from one XML document, built from resources the first
    /// time any value is read. Each boolean property passes its element name to GetCommonValue and
    /// compares the result with "1". Each ...Config(ConfigIndex) method passes the same element
    /// name plus an index. The two fixed-path CheckMethod values go through GetNodeValue instead.
    /// Results stay in hashvalue until Init runs again.
    /// </summary>
    public class QingBiaoConfigTD : IQingBiaoCfg
    {
        /// <summary>
        /// When true, GetCommonValue rewrites query fragments read through an index into the Access
        /// SQL forms "&lt;&gt;" and instr(xh,'.'). Flag lookups without an index are not changed.
        /// </summary>
        private bool IsAccess;
        /// <summary>
        /// Stays null until Init runs. GetCommonValue and GetNodeValue check for null here to
        /// decide whether to call Init, so the XML is loaded lazily on the first read.
        /// </summary>
        private XmlDocument xmlDoc;
        /// <summary>
        /// Lookup cache keyed by the lookup name joined directly to its index or attribute name,
        /// for example "QtxmZLJEError" plus "2" gives "QtxmZLJEError2". It is null before the first
        /// load, and Init always replaces it with an empty dictionary.
        /// </summary>
        private Dictionary<string, string> hashvalue;
        /// <summary>
        /// Region suffix that Init appends to "QingBiaoConfigTD_" to pick a region-specific XML
        /// resource before falling back to the shared one.
        /// </summary>
        private string DQInfo="";
        /// <summary>
        /// DLL路径
        /// </summary>
        protected string sDllPath = string.Empty;

        /// <summary>
        /// 构造函数
        /// </summary>
        public QingBiaoConfigTD(bool IsAccess, string DQInfo)
        {
            // Only stores the settings. No file or resource is touched until the first property
            // read or an explicit Init call, so path or resource problems surface there and not
            // here.
            this.IsAccess = IsAccess;
            this.DQInfo = DQInfo;
        }

        /// <summary>
        /// 指定配置DLL路径的构造函数
        /// </summary>
        public QingBiaoConfigTD(string dllPath, bool IsAccess, string DQInfo)
            : this(IsAccess, DQInfo)
        {
            // Init uses this path only outside a web request, and only when QDPDFWriterDlg.dll is
            // not found in the directory of this assembly.
            sDllPath = dllPath;
        }

        #region 清单
        /// <summary>
        /// 是否启用清单内容必填
        /// </summary>
        public bool QingDanValidCheck
        {
            get
            {
                // Every flag in this class follows the same rule from GetCommonValue. It is false
                // only when the element exists and has an IsDo attribute whose value is not "1".
                // For example, <QingDanValidCheck IsDo="0"/> gives false, while a missing element,
                // or an element without IsDo, gives true.
                return GetCommonValue("QingDanValidCheck") == "1";
            }
        }

        /// <summary>
        /// 是否启用报价文件确认
        /// </summary>
        public bool QueQingDan
        {
            get
            {
                return GetCommonValue("QueQingDan") == "1";
            }
        }

        /// <summary>
        /// 是否支持清单多选
        /// </summary>
        public bool DuoQingDan
        {
            get
            {
                return GetCommonValue("DuoQingDan") == "1";
            }
        }

        /// <summary>
        /// 清单MC必填
        /// </summary>
        public bool QingDanMcError
        {
            get
            {
                return GetCommonValue("QingDanMcError") == "1";
            }
        }

        /// <summary>
        /// 清单工程量计算式必填
        /// </summary>
        public bool QingDanXMTZError
        {
            get
            {
                return GetCommonValue("QingDanXMTZError") == "1";
            }
        }

        /// <summary>
        /// 清单计量单位必填
        /// </summary>
        public bool QingDanDwError
        {
            get
            {
                return GetCommonValue("QingDanDwError") == "1";
            }
        }

        /// <summary>
        /// 清单项目特征必填
        /// </summary>
        public bool QingDanSlError
        {
            get
            {
                return GetCommonValue("QingDanSlError") == "1";
            }
        }

        /// <summary>
        /// 清单参照必填
        /// </summary>
        public bool QingDanCFError
        {
            get
            {
                return GetCommonValue("QingDanCFError") == "1";
            }
        }

        /// <summary>
        /// 检查单项是否属于单位工程
        /// </summary>
        public bool CheckDanWeiGC_ParentNo
        {
            get
            {
                return GetCommonValue("CheckDanWeiGC_ParentNo") == "1";
            }
        }

        /// <summary>
        /// 检查单项是否属于单项工程
        /// </summary>
        public bool CheckDanXiangGC
        {
            get
            {
                return GetCommonValue("CheckDanXiangGC") == "1";
            }
        }

        /// <summary>
        /// 检查单位工程是否属于单项工程
        /// </summary>
        public bool CheckDanWeiGC
        {
            get
            {
                //未配置时默认true
                if (GetCommonValue("CheckDanWeiGC") == "")
                {
                    return true;
                }
                // A second call here reads the value cached by the first call. A missing element
                // or missing IsDo attribute therefore still yields true.
                return GetCommonValue("CheckDanWeiGC") == "1";
            }
        }
        #endregion

        #region 清单补充
        /// <summary>
        /// 是否启用清单补充内容必填
        /// </summary>
        public bool QingDanBTValidCheck
        {
            get
            {
                // The supplement group reads its own element names. A setting for the base list,
                // such as QingDanMcError, has no effect on QingDanBTMcError.
                return GetCommonValue("QingDanBTValidCheck") == "1";
            }
        }

        /// <summary>
        /// 是否启用清单补充确认
        /// </summary>
        public bool QueQingDanBT
        {
            get
            {
                return GetCommonValue("QueQingDanBT") == "1";
            }
        }

        /// <summary>
        /// 是否支持清单补充多选
        /// </summary>
        public bool DuoQingDanBT
        {
            get
            {
                return GetCommonValue("DuoQingDanBT") == "1";
            }
        }

        /// <summary>
        /// 清单补充MC必填
        /// </summary>
        public bool QingDanBTMcError
        {
            get
            {
                return GetCommonValue("QingDanBTMcError") == "1";
            }
        }

        /// <summary>
        /// 清单补充计量单位必填
        /// </summary>
        public bool QingDanBTDwError
        {
            get
            {
                return GetCommonValue("QingDanBTDwError") == "1";
            }
        }

        /// <summary>
        /// 清单补充项目特征必填
        /// </summary>
        public bool QingDanBTSlError
        {
            get
            {
                return GetCommonValue("QingDanBTSlError") == "1";
            }
        }

        /// <summary>
        /// 清单补充参照必填
        /// </summary>
        public bool QingDanBTCFError
        {
            get
            {
                return GetCommonValue("QingDanBTCFError") == "1";
            }
        }
        #endregion

        #region 措施项目1
        /// <summary>
        /// 是否启用措施项目1内容必填
        /// </summary>
        public bool Csxm1ValidCheck
        {
            get
            {
                // Each ValidCheck flag is read independently of the detail flags in its region.
                // Nothing in this class combines them, so callers decide whether a disabled
                // ValidCheck suppresses the detail checks.
                return GetCommonValue("Csxm1ValidCheck") == "1";
            }
        }

        /// <summary>
        /// 是否启用措施项目1确认
        /// </summary>
        public bool QueCsxm1
        {
            get
            {
                return GetCommonValue("QueCsxm1") == "1";
            }
        }

        /// <summary>
        /// 措施项目1 MC必填
        /// </summary>
        public bool Csxm1MCError
        {
            get
            {
                return GetCommonValue("Csxm1MCError") == "1";
            }
        }

        /// <summary>
        /// 措施项目1 参照必填
        /// </summary>
        public bool Csxm1CFError
        {
            get
            {
                return GetCommonValue("Csxm1CFError") == "1";
            }
        }
        #endregion

        #region 措施项目2
        /// <summary>
        /// 是否启用措施项目2内容必填
        /// </summary>
        public bool Csxm2ValidCheck
        {
            get
            {
                return GetCommonValue("Csxm2ValidCheck") == "1";
            }
        }

        /// <summary>
        /// 是否启用措施项目2确认
        /// </summary>
        public bool QueCsxm2
        {
            get
            {
                return GetCommonValue("QueCsxm2") == "1";
            }
        }

        /// <summary>
        /// 措施项目2 MC必填
        /// </summary>
        public bool Csxm2MCError
        {
            get
            {
                return GetCommonValue("Csxm2MCError") == "1";
            }
        }

        /// <summary>
        /// 措施项目2 参照必填
        /// </summary>
        public bool Csxm2CFError
        {
            get
            {
                return GetCommonValue("Csxm2CFError") == "1";
            }
        }
        #endregion

        #region 其它项目
        /// <summary>
        /// 是否启用其它项目内容必填
        /// </summary>
        public bool QtxmValidCheck
        {
            get
            {
                return GetCommonValue("QtxmValidCheck") == "1";
            }
        }

        /// <summary>
        /// Returns the raw text of the "Query" + ConfigIndex attribute on the first QtxmZLJEError
        /// element, not a flag. For example, index "2" reads Query2. An absent or empty attribute
        /// gives "". Under IsAccess the text comes back already rewritten.
        /// </summary>
        public string QtxmZLJEErrorConfig(string ConfigIndex)
        {
            return GetCommonValue("QtxmZLJEError", ConfigIndex);
        }

        /// <summary>
        /// 其它项目 暂列金额必填
        /// </summary>
        public bool QtxmZLJEError
        {
            get
            {
                // Shares its element with QtxmZLJEErrorConfig but reads the IsDo attribute, so
                // enabling the check and supplying its query text are configured separately on the
                // same element.
                return GetCommonValue("QtxmZLJEError") == "1";
            }
        }

        public string QtxmZYGCZGJErrorConfig(string ConfigIndex)
        {
           // Same pattern as QtxmZLJEErrorConfig, reading the QueryN attribute of the
           // QtxmZYGCZGJError element. Each index is cached under its own key.
           return  GetCommonValue("QtxmZYGCZGJError", ConfigIndex);
        }

        /// <summary>
        /// 其它项目 暂估甲必填
        /// </summary>
        public bool QtxmZYGCZGJError
        {
            get
            {
                return GetCommonValue("QtxmZYGCZGJError") == "1";
            }
        }
        #endregion

        #region 总价金额
        /// <summary>
        /// 是否启用总价金额内容必填
        /// </summary>
        public bool ZljeValidCheck
        {
            get
            {
                // The remaining regions repeat the IsDo rule. Only the element name passed to
                // GetCommonValue differs, so a new flag needs a matching element name in the XML,
                // otherwise it reads as true.
                return GetCommonValue("ZljeValidCheck") == "1";
            }
        }

        /// <summary>
        /// 总价金额 确认项必填
        /// </summary>
        public bool ZljeQXError
        {
            get
            {
                return GetCommonValue("ZljeQXError") == "1";
            }
        }

        /// <summary>
        /// 总价金额 多项项必填
        /// </summary>
        public bool ZljeDXError
        {
            get
            {
                return GetCommonValue("ZljeDXError") == "1";
            }
        }

        /// <summary>
        /// 总价金额 MC必填
        /// </summary>
        public bool ZljeMcError
        {
            get
            {
                return GetCommonValue("ZljeMcError") == "1";
            }
        }

        /// <summary>
        /// 总价金额 单位必填
        /// </summary>
        public bool ZljeDWError
        {
            get
            {
                return GetCommonValue("ZljeDWError") == "1";
            }
        }

        /// <summary>
        /// 总价金额 工料价格 必填
        /// </summary>
        public bool ZljeJEError
        {
            get
            {
                return GetCommonValue("ZljeJEError") == "1";
            }
        }

        /// <summary>
        /// 总价金额 参照必填
        /// </summary>
        public bool ZljeCFError
        {
            get
            {
                return GetCommonValue("ZljeCFError") == "1";
            }
        }
        #endregion

        #region 暂估材料
        /// <summary>
        /// 是否启用暂估材料内容必填
        /// </summary>
        public bool ZgclValidCheck
        {
            get
            {
                return GetCommonValue("ZgclValidCheck") == "1";
            }
        }
        /// <summary>
        /// 暂估材料 确认项必填
        /// </summary>
        public bool ZgclQueXiang
        {
            get
            {
                return GetCommonValue("ZgclQueXiang") == "1";
            }
        }
        /// <summary>
        /// 暂估材料 多项项必填
        /// </summary>
        public bool ZgclDuoXiang
        {
            get
            {
                return GetCommonValue("ZgclDuoXiang") == "1";
            }
        }
        /// <summary>
        /// 暂估材料 MC必填
        /// </summary>
        public bool ZgclMcError
        {
            get
            {
                return GetCommonValue("ZgclMcError") == "1";
            }
        }
        /// <summary>
        /// 暂估材料 GEXH必填
        /// </summary>
        public bool ZgclGEXHError
        {
            get
            {
                return GetCommonValue("ZgclGEXHError") == "1";
            }
        }
        /// <summary>
        /// 暂估材料 单位必填
        /// </summary>
        public bool ZgclDWError
        {
            get
            {
                return GetCommonValue("ZgclDWError") == "1";
            }
        }
        /// <summary>
        /// 暂估材料 单价必填
        /// </summary>
        public bool ZgclDJError
        {
            get
            {
                return GetCommonValue("ZgclDJError") == "1";
            }
        }
        /// <summary>
        /// 暂估材料 参考价必填
        /// </summary>
        public bool ZgclCFError
        {
            get
            {
                return GetCommonValue("ZgclCFError") == "1";
            }
        }
        #endregion

        #region 暂估专业工程
        /// <summary>
        /// 是否启用暂估专业工程内容必填
        /// </summary>
        public bool ZygczgjValidCheck
        {
            get
            {
                return GetCommonValue("ZygczgjValidCheck") == "1";
            }
        }

        /// <summary>
        /// 暂估专业工程材料 确认项必填
        /// </summary>
        public bool ZygczgjQueXiang
        {
            get
            {
                return GetCommonValue("ZygczgjQueXiang") == "1";
            }
        }

        /// <summary>
        /// 暂估专业工程材料 多项项必填
        /// </summary>
        public bool ZygczgjDuoXiang
        {
            get
            {
                return GetCommonValue("ZygczgjDuoXiang") == "1";
            }
        }

        /// <summary>
        /// 暂估专业工程材料 MC必填
        /// </summary>
        public bool ZygczgjMCError
        {
            get
            {
                return GetCommonValue("ZygczgjMCError") == "1";
            }
        }

        /// <summary>
        /// 暂估专业工程材料 导入材料 必填
        /// </summary>
        public bool ZygczgjGCMRError
        {
            get
            {
                return GetCommonValue("ZygczgjGCMRError") == "1";
            }
        }

        /// <summary>
        /// 暂估专业工程材料 金额合计 必填
        /// </summary>
        public bool ZygczgjJEError
        {
            get
            {
                return GetCommonValue("ZygczgjJEError") == "1";
            }
        }

        /// <summary>
        /// 暂估专业工程材料 参照必填
        /// </summary>
        public bool ZygczgjCFError
        {
            get
            {
                return GetCommonValue("ZygczgjCFError") == "1";
            }
        }
        #endregion

        #region 甲供材料
        /// <summary>
        /// 是否启用甲供材料内容必填
        /// </summary>
        public bool JrgValidCheck
        {
            get
            {
                return GetCommonValue("JrgValidCheck") == "1";
            }
        }
        /// <summary>
        /// 甲供材料 确认项必填
        /// </summary>
        public bool JrgQueXiang
        {
            get
            {
                return GetCommonValue("JrgQueXiang") == "1";
            }
        }
        /// <summary>
        /// 甲供材料 多项项必填
        /// </summary>
        public bool JrgDuoXiang
        {
            get
            {
                return GetCommonValue("JrgDuoXiang") == "1";
            }
        }
        /// <summary>
        /// 甲供材料 MC必填
        /// </summary>
        public bool JrgMcError
        {
            get
            {
                return GetCommonValue("JrgMcError") == "1";
            }
        }
        /// <summary>
        /// 甲供材料 SL必填
        /// </summary>
        public bool JrgSLError
        {
            get
            {
                return GetCommonValue("JrgSLError") == "1";
            }
        }
        /// <summary>
        /// 甲供材料 参考金额 必填
        /// </summary>
        public bool JrgCFError
        {
            get
            {
                return GetCommonValue("JrgCFError") == "1";
            }
        }
        #endregion

        #region 甲供设备
        /// <summary>
        /// 是否启用甲供设备内容必填
        /// </summary>
        public bool JgclValidCheck
        {
            get
            {
                return GetCommonValue("JgclValidCheck") == "1";
            }
        }
        /// <summary>
        /// 甲供设备 确认项必填
        /// </summary>
        public bool JgclQueXiang
        {
            get
            {
                return GetCommonValue("JgclQueXiang") == "1";
            }
        }
        /// <summary>
        /// 甲供设备 多项项必填
        /// </summary>
        public bool JgclDuoXiang
        {
            get
            {
                return GetCommonValue("JgclDuoXiang") == "1";
            }
        }
        /// <summary>
        /// 甲供设备 MC必填
        /// </summary>
        public bool JgclMcError
        {
            get
            {
                return GetCommonValue("JgclMcError") == "1";
            }
        }
        /// <summary>
        /// 甲供设备 GGXH必填
        /// </summary>
        public bool JgclGGXHError
        {
            get
            {
                return GetCommonValue("JgclGGXHError") == "1";
            }
        }
        /// <summary>
        /// 甲供设备 单位必填
        /// </summary>
        public bool JgclDWError
        {
            get
            {
                return GetCommonValue("JgclDWError") == "1";
            }
        }
        /// <summary>
        /// 甲供设备 单价必填
        /// </summary>
        public bool JgclDJError
        {
            get
            {
                return GetCommonValue("JgclDJError") == "1";
            }
        }
        /// <summary>
        /// 甲供设备 参考价必填
        /// </summary>
        public bool JgclCFError
        {
            get
            {
                return GetCommonValue("JgclCFError") == "1";
            }
        }
        #endregion

        #region 去费比
        /// <summary>
        /// 是否启用去费比公式计算
        /// </summary>
        public bool QuFeiCheck
        {
            get
            {
                // Like every flag here, this is true when the configuration has no QuFeiCheck
                // element at all.
                return GetCommonValue("QuFeiCheck") == "1";
            }
        }
        #endregion

        #region 计算书
        /// <summary>
        /// 是否启用计算书内容必填
        /// </summary>
        public bool JscwValidCheck
        {
            get
            {
                return GetCommonValue("JscwValidCheck") == "1";
            }
        }

        public string JscwXMQDHJErrorConfig(string ConfigIndex)
        {
            // The Jscw...Config methods below all return QueryN attribute text for the element
            // that matches their flag. Passing an empty ConfigIndex instead takes the flag branch
            // and yields "0" or "1" rather than query text.
            return GetCommonValue("JscwXMQDHJError", ConfigIndex);
        }

        /// <summary>
        /// 计算书 项目清单合价
        /// </summary>
        public bool JscwXMQDHJError
        {
            get
            {
                return GetCommonValue("JscwXMQDHJError") == "1";
            }
        }

        public string JscwCSXMQDJJHJErrorConfig(string ConfigIndex)
        {
            // Cached under "JscwCSXMQDJJHJError" + ConfigIndex. That key differs from the plain
            // flag's key "JscwCSXMQDJJHJError", so the query text and the flag never overwrite
            // each other.
            return GetCommonValue("JscwCSXMQDJJHJError", ConfigIndex);
        }

        /// <summary>
        /// 计算书 判断措施项目清单号是否为措施项目2
        /// </summary>
        public bool JscwCSXMQDJJHJError
        {
            get
            {
                return GetCommonValue("JscwCSXMQDJJHJError") == "1";
            }
        }

        public string JscwQTXMHJErrorConfig(string ConfigIndex)
        {
            return GetCommonValue("JscwQTXMHJError", ConfigIndex);
        }

        /// <summary>
        /// 计算书 判断其它项目清单编号是否正确
        /// </summary>
        public bool JscwQTXMHJError
        {
            get
            {
                return GetCommonValue("JscwQTXMHJError") == "1";
            }
        }

        public string JscwJRGRGErrorConfig(string ConfigIndex)
        {
            return GetCommonValue("JscwJRGRGError", ConfigIndex);
        }

        /// <summary>
        /// 计算书 判断甲供人工清单编号是否正确
        /// </summary>
        public bool JscwJRGRGError
        {
            get
            {
                return GetCommonValue("JscwJRGRGError") == "1";
            }
        }

        public string JscwJRGCLErrorConfig(string ConfigIndex)
        {
            return GetCommonValue("JscwJRGCLError", ConfigIndex);
        }

        /// <summary>
        /// 计算书 判断甲供材料清单编号是否正确
        /// </summary>
        public bool JscwJRGCLError
        {
            get
            {
                return GetCommonValue("JscwJRGCLError") == "1";
            }
        }

        public string JscwJRGJXErrorConfig(string ConfigIndex)
        {
            return GetCommonValue("JscwJRGJXError", ConfigIndex);
        }

        /// <summary>
        /// 计算书 判断甲供机械清单编号是否正确
        /// </summary>
        public bool JscwJRGJXError
        {
            get
            {
                return GetCommonValue("JscwJRGJXError") == "1";
            }
        }

        public string JscwJRGXMFYZJErrorConfig(string ConfigIndex)
        {
            return GetCommonValue("JscwJRGXMFYZJError", ConfigIndex);
        }

        /// <summary>
        /// 计算书 判断甲供项目费用总价清单编号是否正确
        /// </summary>
        public bool JscwJRGXMFYZJError
        {
            get
            {
                return GetCommonValue("JscwJRGXMFYZJError") == "1";
            }
        }

        public string JscwZCBFUFXMQDJJBErrorConfig(string ConfigIndex)
        {
            // Reads QueryN of the JscwZCBFUFXMQDJJBError element. The XPath in GetCommonValue
            // takes the first element with that name anywhere in the document.
            return GetCommonValue("JscwZCBFUFXMQDJJBError", ConfigIndex);
        }

        /// <summary>
        /// 计算书 判断暂列/暂估/甲供/甲设清单编号是否正确
        /// </summary>
        public bool JscwZCBFUFXMQDJJBError
        {
            get
            {
                return GetCommonValue("JscwZCBFUFXMQDJJBError") == "1";
            }
        }

        /// <summary>
        /// 计算书 判断清单的暂估金额
        /// </summary>
        public bool JscwQdzgjError
        {
            get
            {
                return GetCommonValue("JscwQdzgjError") == "1";
            }
        }

        /// <summary>
        /// 计算书 判断措施项目的暂估金额
        /// </summary>
        public bool JscwCszgjError
        {
            get
            {
                return GetCommonValue("JscwCszgjError") == "1";
            }
        }

        public string JscwDwgczjConfig(string ConfigIndex)
        {
            // JscwDwgczj, JscwCSXM1JE and JscwGCZZJ have both a flag and a query form. JscwQDZJ
            // and the other totals below expose only the flag.
            return GetCommonValue("JscwDwgczj", ConfigIndex);
        }

        /// <summary>
        /// 计算书 单位工程总价 必填
        /// </summary>
        public bool JscwDwgczj
        {
            get
            {
                return GetCommonValue("JscwDwgczj") == "1";
            }
        }

        /// <summary>
        /// 计算书 清单金额 必填
        /// </summary>
        public bool JscwQDZJ
        {
            get
            {
                return GetCommonValue("JscwQDZJ") == "1";
            }
        }

        public string JscwCSXM1JEConfig(string ConfigIndex)
        {
            return GetCommonValue("JscwCSXM1JE", ConfigIndex);
        }

        /// <summary>
        /// 计算书 措施项目1金额 必填
        /// </summary>
        public bool JscwCSXM1JE
        {
            get
            {
                return GetCommonValue("JscwCSXM1JE") == "1";
            }
        }

        /// <summary>
        /// 计算书 措施项目2合价 必填
        /// </summary>
        public bool JscwCSXM2HJ
        {
            get
            {
                return GetCommonValue("JscwCSXM2HJ") == "1";
            }
        }

        /// <summary>
        /// 计算书 甲供项目合价 必填
        /// </summary>
        public bool JscwJRGXMHJ
        {
            get
            {
                return GetCommonValue("JscwJRGXMHJ") == "1";
            }
        }

        /// <summary>
        /// 计算书 暂估价材料合价 必填
        /// </summary>
        public bool JscwZGJCLHJ
        {
            get
            {
                return GetCommonValue("JscwZGJCLHJ") == "1";
            }
        }

        /// <summary>
        /// 计算书 甲供材料合价 必填
        /// </summary>
        public bool JscwJGCLHJ
        {
            get
            {
                return GetCommonValue("JscwJGCLHJ") == "1";
            }
        }

        /// <summary>
        /// 计算书 清单综合单价 必填
        /// </summary>
        public bool JscwQDZHDJ
        {
            get
            {
                return GetCommonValue("JscwQDZHDJ") == "1";
            }
        }

        /// <summary>
        /// 计算书 措施项目综合单价 必填
        /// </summary>
        public bool JscwCSXMZHDJ
        {
            get
            {
                return GetCommonValue("JscwCSXMZHDJ") == "1";
            }
        }

        public string JscwGCZZJConfig(string ConfigIndex)
        {
            // Returns the QueryN text of the JscwGCZZJ element, with Access rewriting applied when
            // IsAccess is set.
            return GetCommonValue("JscwGCZZJ", ConfigIndex);
        }

        /// <summary>
        /// 计算书 工程造价 必填
        /// </summary>
        public bool JscwGCZZJ
        {
            get
            {
                return GetCommonValue("JscwGCZZJ") == "1";
            }
        }

        public string MathCheckMothed
        {
            get
            {
                // Unlike the flags, this reads a named attribute from a fixed absolute path rather
                // than searching descendants, and it returns the text as stored, without Access
                // rewriting.
                return GetNodeValue("/QingBiaoConfig/JscwValidCheck/CheckMethod", "MathCheckMothed");
            }
        }

        public decimal MathCheckData
        {
            get
            {
                // The cached string is parsed on every read with decimal.Parse and the current
                // culture. If the CheckMethod element is missing, GetNodeValue returns "" and the
                // parse throws FormatException.
                return decimal.Parse(GetNodeValue("/QingBiaoConfig/JscwValidCheck/CheckMethod", "MathCheckData"));
            }
        }
        #endregion


        #region 补充
        /// <summary>
        /// 是否启用报价文件审核
        /// </summary>
        public bool QingDanBJYZ
        {
            get
            {
                // Defaults to true, like the other flags, when the configuration has no
                // QingDanBJYZ element.
                return GetCommonValue("QingDanBJYZ") == "1";
            }
        }
        #endregion

        #region 获取配置文件信息
        /// <summary>
        /// 获取配置文件信息
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public string GetCommonValue(string key, string ConfigIndex = "")
        {
            // The cache is checked before anything is loaded. On the very first call hashvalue is
            // null, so control falls through to Init, which creates the dictionary used by the Add
            // at the end.
            if (hashvalue != null && hashvalue.ContainsKey(key + ConfigIndex))
            {
                return hashvalue[key + ConfigIndex];
            }

            if (xmlDoc == null)
            {
                // Init must run before the Add below, because Init is what creates hashvalue.
                Init();
            }
            string value = "";
          
            // The descendant axis finds the first element with this name at any depth below the
            // root, in document order. If the name appears twice, only the first one is read.
            XmlNode xmlNode = xmlDoc.DocumentElement.SelectSingleNode("descendant::" + key);
            if (string.IsNullOrEmpty(ConfigIndex))
            {
                // Flag branch. The result is "0" only when the element exists, carries IsDo, and
                // IsDo differs from "1". IsDo="0" or IsDo="true" gives "0". No element or no IsDo
                // gives "1".
                if (xmlNode != null && xmlNode.Attributes["IsDo"] != null && xmlNode.Attributes["IsDo"].Value != "1")
                {
                    value = "0";
                }
                else
                {
                    value = "1";
                }
            }
            else
            {
                // Indexed branch. The attribute name is "Query" followed by the index, so index
                // "3" reads Query3. A missing element, missing attribute or empty value all give
                // "".
                if (xmlNode != null && xmlNode.Attributes["Query" + ConfigIndex] != null && xmlNode.Attributes["Query" + ConfigIndex].Value != "")
                {
                    value = xmlNode.Attributes["Query" + ConfigIndex].Value;
                }
                else
                {
                    value = "";
                }
                if (this.IsAccess)
                {
                    // Converts the fragment to Access SQL syntax. For example, "xh != ''" becomes
                    // "xh <> ''", and charindex('.',xh) becomes instr(xh,'.'). Only these exact
                    // substrings are replaced.
                    value = value.Replace("!=", "<>");
                    value = value.Replace("charindex('.',xh)", "instr(xh,'.')");
                }
            }

            // Empty results are cached too, so a missing element is not searched again. The
            // ContainsKey test at the top keeps Add from meeting a duplicate key within one call
            // sequence.
            hashvalue.Add(key + ConfigIndex, value);//缓存优化

            return value;
        }
        public string GetNodeValue(string key, string AttribName)
        {
            // Here the key is an XPath expression. The cache key joins the path and the attribute
            // name, for example "/QingBiaoConfig/JscwValidCheck/CheckMethod" + "MathCheckData".
            if (hashvalue != null && hashvalue.ContainsKey(key + AttribName))
            {
                return hashvalue[key + AttribName];
            }

            if (xmlDoc == null)
            {
                Init();
            }
            string value = "";

            // An absolute path is evaluated from the document root, whatever the context node. A
            // missing element leaves value as "".
            XmlNode xmlNode = xmlDoc.DocumentElement.SelectSingleNode(key);

            if (xmlNode != null)
            {
                // If the element exists, the attribute must exist as well. Attributes[name]
                // returns null for an absent attribute, and reading Value on it throws
                // NullReferenceException.
                value = xmlNode.Attributes[AttribName].Value;
            }

            // A missing element is cached as "", so later reads return "" without searching again.
            hashvalue.Add(key + AttribName, value);//缓存优化

            return value;
        }
        #endregion

        #region 载入配置文件
        public void Init()
        {
            // Both the document and the cache are rebuilt. Calling Init again re-reads the
            // resources and discards every cached value.
            xmlDoc = new XmlDocument();
            string xmlString = "";
            hashvalue = new Dictionary<string, string>();//缓存优化
            var filePath = "";
            // Inside an ASP.NET request, the DLL is looked up in the web application's bin folder
            // mapped from "~/bin". The sDllPath fallback is not used in that case.
            if (System.Web.HttpContext.Current != null)
            {
                filePath = System.Web.HttpContext.Current.Server.MapPath("~/bin") + "/QDPDFWriterDlg.dll";
            }
            else
            {
                // Outside a web request, the DLL is looked for next to the assembly that defines
                // this class.
                string location = this.GetType().Assembly.Location;
                location = System.IO.Path.GetDirectoryName(location);
                filePath = location + "\\QDPDFWriterDlg.dll";

                if (!System.IO.File.Exists(filePath))
                {
                    // Used only when the DLL is not found next to this assembly. An empty sDllPath
                    // makes the File.Exists check below fail, so control goes straight to the
                    // built-in resource.
                    filePath = sDllPath;
                }
            }
            // When no DLL file is found, the resource lookups are skipped and xmlString stays
            // empty for the final fallback.
            if (System.IO.File.Exists(filePath))
            {
                // LoadFile loads the assembly from this exact path, and the ResourceManager then
                // reads its Properties.Resources string table.
                Assembly myAssembly = Assembly.LoadFile(filePath);

                ResourceManager ResManager = new ResourceManager("QDPDFWriterDlg.Properties.Resources", myAssembly);

                // The region-specific resource is tried first. For example, DQInfo "A" gives the
                // name "QingBiaoConfigTD_A". GetString returns null when no resource has that
                // name.
                xmlString = ResManager.GetString("QingBiaoConfigTD_" + this.DQInfo);

                if (string.IsNullOrEmpty(xmlString))
                {
                    //如果地区配置为空，取DLL中统一的配置文件
                    xmlString = ResManager.GetString("QingBiaoConfigTD");
                }
            }

            // Resolution order is region resource in the DLL, then shared resource in the DLL,
            // then this assembly's own QingBiaoConfig resource.
            if (string.IsNullOrEmpty(xmlString))
            {
                //如果DLL中配置为空，取本程序集内置的配置文件
                xmlString = Alvorio.PingBiao.QingBiao.Properties.Resources.QingBiaoConfig;
            }
            // LoadXml parses the chosen text. Malformed XML throws XmlException out of Init and
            // out of whichever property read triggered it.
            xmlDoc.LoadXml(xmlString);
        }
        #endregion
    }
}
