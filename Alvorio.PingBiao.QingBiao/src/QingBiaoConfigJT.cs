/*
 * Exposes on/off check switches and query-text settings read from an XML configuration document.
 * Nothing is loaded until the first lookup. Init then takes the XML from a resource in an external
 * assembly (if one is found) or from this assembly's own resource. GetCommonValue and GetNodeValue
 * look values up in that document and store every answer in a shared dictionary, so each key reads
 * the XML only once per loaded document. Every bool property is a GetCommonValue call compared
 * with "1". The string ...Config methods return per-index query text, which is converted to Access
 * SQL syntax when IsAccess is set.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
namespace Alvorio.PingBiao.QingBiao
{
    /// <summary>
    /// One instance owns one loaded document and one cache. A value that has been read is served
    /// from the cache until Init runs again, so a resource that changes later is not seen by an
    /// existing instance.
    /// </summary>
    public class QingBiaoConfigJT
    {
        /// <summary>
        /// When true, each query text returned for a non-empty ConfigIndex is rewritten into Access
        /// SQL syntax before it is cached. The value is fixed for the life of the instance.
        /// </summary>
        private bool IsAccess;
        /// <summary>
        /// Appended to the resource name in Init to choose a variant configuration. The unsuffixed
        /// name is the fallback.
        /// </summary>
        private string DQInfo = "";
        /// <summary>
        /// Stays null until the first lookup. Its null state is what causes GetCommonValue and
        /// GetNodeValue to call Init.
        /// </summary>
        System.Xml.XmlDocument xmlDoc;
        /// <summary>
        /// Cache shared by GetCommonValue and GetNodeValue, keyed by the concatenated lookup
        /// strings. Only Init creates it, replacing any earlier dictionary.
        /// </summary>
        Dictionary<string, string> hashvalue;

        /// <summary>
        /// Fallback path of the resource assembly. It is used only outside a web request, and only
        /// when the assembly is not found beside this one. The two-argument constructor leaves it
        /// empty; File.Exists("") is false, so the built-in configuration is used.
        /// </summary>
        protected string sDllPath = string.Empty;

        /// <summary>
        /// Only stores the settings. No file or resource is touched until the first property or
        /// method call.
        /// </summary>
        public QingBiaoConfigJT(bool IsAccess, string DQInfo)
        {
            this.IsAccess = IsAccess;
            this.DQInfo = DQInfo;
        }
        
        /// <summary>
        /// Chains to the two-argument constructor so IsAccess and DQInfo are stored before the
        /// fallback path is set.
        /// </summary>
        public QingBiaoConfigJT(string dllPath, bool IsAccess, string DQInfo)
            : this(IsAccess, DQInfo)
        {
            this.sDllPath = dllPath;
        }

        /// <summary>
        /// 清单开关
        /// </summary>
        public bool QingDanValidCheck
        {
            // Every bool switch follows this pattern. GetCommonValue with an empty ConfigIndex
            // returns "1" unless the element exists and its IsDo attribute is present and not "1".
            // A switch absent from the XML therefore reads as on.
            get { return GetCommonValue("QingDanValidCheck", "") == "1"; }
        }
        //缺清单开关
        public bool QueQingDan
        {
            get { return GetCommonValue("QueQingDan", "") == "1"; }
        }
        //多清单开关
        public bool DuoQingDan
        {
            get { return GetCommonValue("DuoQingDan", "") == "1"; }
        }
        //清单名称错误开关
        public bool QingDanMcError
        {
            get { return GetCommonValue("QingDanMcError", "") == "1"; }
        }
        //清单项目特征错误开关
        public bool QingDanXMTZError
        {
            get { return GetCommonValue("QingDanXMTZError", "") == "1"; }
        }
        //清单单位错误开关
        public bool QingDanDwError
        {
            get { return GetCommonValue("QingDanDwError", "") == "1"; }
        }
        //清单数量错误开关
        public bool QingDanSlError
        {
            get { return GetCommonValue("QingDanSlError", "") == "1"; }
        }
        //清单组价内容错误开关
        public bool QingDanCFError
        {
            get { return GetCommonValue("QingDanCFError", "") == "1"; }
        }
        /// <summary>
        /// 措施项目1开关
        /// </summary>
        public bool Csxm1ValidCheck
        {
            get { return GetCommonValue("Csxm1ValidCheck", "") == "1"; }
        }
        //缺措施项目1开关
        public bool QueCsxm1
        {
            get { return GetCommonValue("QueCsxm1", "") == "1"; }
        }
        //措施项目1名称错误开关
        public bool Csxm1MCError
        {
            get { return GetCommonValue("Csxm1MCError", "") == "1"; }
        }
        //措施项目1组价内容错误开关
        public bool Csxm1CFError
        {
            get { return GetCommonValue("Csxm1CFError", "") == "1"; }
        }

        /// <summary>
        /// 措施项目2开关
        /// </summary>
        public bool Csxm2ValidCheck
        {
            get { return GetCommonValue("Csxm2ValidCheck", "") == "1"; }
        }
        //缺措施项目2开关
        public bool QueCsxm2
        {
            get { return GetCommonValue("QueCsxm2", "") == "1"; }
        }
        //措施项目2名称错误开关
        public bool Csxm2MCError
        {
            get { return GetCommonValue("Csxm2MCError", "") == "1"; }
        }
        //措施项目2组价内容错误开关
        public bool Csxm2CFError
        {
            get { return GetCommonValue("Csxm2CFError", "") == "1"; }
        }

        /// <summary>
        /// 其他项目开关
        /// </summary>
        public bool QtxmValidCheck
        {
            get { return GetCommonValue("QtxmValidCheck", "") == "1"; }
        }
        //暂列金额错误开关
        public bool QtxmZLJEError
        {
            get { return GetCommonValue("QtxmZLJEError", "") == "1"; }
        }
        //暂估材料总价错误开关
        public bool QtxmZYGCZGJError
        {
            get { return GetCommonValue("QtxmZYGCZGJError", "") == "1"; }
        }


        /// <summary>
        /// 暂列金额开关
        /// </summary>
        public bool ZljeValidCheck
        {
            get { return GetCommonValue("ZljeValidCheck", "") == "1"; }
        }
        //缺暂列金额开关
        public bool ZljeQXError
        {
            get { return GetCommonValue("ZljeQXError", "") == "1"; }
        }
        //多暂列金额开关
        public bool ZljeDXError
        {
            get { return GetCommonValue("ZljeDXError", "") == "1"; }
        }
        //暂列金额名称错误开关
        public bool ZljeMcError
        {
            get { return GetCommonValue("ZljeMcError", "") == "1"; }
        }
        //暂列金额单位错误开关
        public bool ZljeDWError
        {
            get { return GetCommonValue("ZljeDWError", "") == "1"; }
        }
        //暂列金额金额错误开关
        public bool ZljeJEError
        {
            get { return GetCommonValue("ZljeJEError", "") == "1"; }
        }
        //暂列金额组价内容错误开关
        public bool ZljeCFError
        {
            get { return GetCommonValue("ZljeCFError", "") == "1"; }
        }
        /// <summary>
        /// 暂估材料开关
        /// </summary>
        public bool ZgclValidCheck
        {
            get { return GetCommonValue("ZgclValidCheck", "") == "1"; }
        }
        //缺暂估材料开关
        public bool ZgclQueXiang
        {
            get { return GetCommonValue("ZgclQueXiang", "") == "1"; }
        }
        //多暂估材料开关
        public bool ZgclDuoXiang
        {
            get { return GetCommonValue("ZgclDuoXiang", "") == "1"; }
        }
        //暂估材料名称错误开关
        public bool ZgclMcError
        {
            get { return GetCommonValue("ZgclMcError", "") == "1"; }
        }
        //暂估材料规格型号错误开关
        public bool ZgclGEXHError
        {
            get { return GetCommonValue("ZgclGEXHError", "") == "1"; }
        }
        //暂估材料单位错误开关
        public bool ZgclDWError
        {
            get { return GetCommonValue("ZgclDWError", "") == "1"; }
        }
        //暂估材料单价错误开关
        public bool ZgclDJError
        {
            get { return GetCommonValue("ZgclDJError", "") == "1"; }
        }
        //暂估材料组价内容错误开关
        public bool ZgclCFError
        {
            get { return GetCommonValue("ZgclCFError", "") == "1"; }
        }

        /// <summary>
        /// 暂估材料总价开关
        /// </summary>
        public bool ZygczgjValidCheck
        {
            get { return GetCommonValue("ZygczgjValidCheck", "") == "1"; }
        }
        //缺暂估材料总价开关
        public bool ZygczgjQueXiang
        {
            get { return GetCommonValue("ZygczgjQueXiang", "") == "1"; }
        }
        //多暂估材料总价开关
        public bool ZygczgjDuoXiang
        {
            get { return GetCommonValue("ZygczgjDuoXiang", "") == "1"; }
        }
        //暂估材料总价名称错误开关
        public bool ZygczgjMCError
        {
            get { return GetCommonValue("ZygczgjMCError", "") == "1"; }
        }
        //暂估材料总价工程量错误开关
        public bool ZygczgjGCMRError
        {
            get { return GetCommonValue("ZygczgjGCMRError", "") == "1"; }
        }
        //暂估材料总价金额错误开关
        public bool ZygczgjJEError
        {
            get { return GetCommonValue("ZygczgjJEError", "") == "1"; }
        }
        //暂估材料总价组价内容错误开关
        public bool ZygczgjCFError
        {
            get { return GetCommonValue("ZygczgjCFError", "") == "1"; }
        }

        /// <summary>
        /// 计日工开关
        /// </summary>
        public bool JrgValidCheck
        {
            get { return GetCommonValue("JrgValidCheck", "") == "1"; }
        }
        //缺计日工开关
        public bool JrgQueXiang
        {
            get { return GetCommonValue("JrgQueXiang", "") == "1"; }
        }
        //多计日工开关
        public bool JrgDuoXiang
        {
            get { return GetCommonValue("JrgDuoXiang", "") == "1"; }
        }
        //计日工名称错误开关
        public bool JrgMcError
        {
            get { return GetCommonValue("JrgMcError", "") == "1"; }
        }
        //计日工数量错误开关
        public bool JrgSLError
        {
            get { return GetCommonValue("JrgSLError", "") == "1"; }
        }
        //计日工组价内容错误开关
        public bool JrgCFError
        {
            get { return GetCommonValue("JrgCFError", "") == "1"; }
        }

        /// <summary>
        /// 甲供材料开关
        /// </summary>
        public bool JgclValidCheck
        {
            get { return GetCommonValue("JgclValidCheck", "") == "1"; }
        }
        //缺甲供材料开关
        public bool JgclQueXiang
        {
            get { return GetCommonValue("JgclQueXiang", "") == "1"; }
        }
        //多甲供材料开关
        public bool JgclDuoXiang
        {
            get { return GetCommonValue("JgclDuoXiang", "") == "1"; }
        }
        //甲供材料名称错误开关
        public bool JgclMcError
        {
            get { return GetCommonValue("JgclMcError", "") == "1"; }
        }
        //甲供材料规格型号错误开关
        public bool JgclGGXHError
        {
            get { return GetCommonValue("JgclGGXHError", "") == "1"; }
        }
        //甲供材料单位错误开关
        public bool JgclDWError
        {
            get { return GetCommonValue("JgclDWError", "") == "1"; }
        }
        //甲供材料单价错误开关
        public bool JgclDJError
        {
            get { return GetCommonValue("JgclDJError", "") == "1"; }
        }
        //甲供材料组价内容错误开关
        public bool JgclCFError
        {
            get { return GetCommonValue("JgclCFError", "") == "1"; }
        }
        /// <summary>
        /// 取费开关
        /// </summary>
        public bool QuFeiCheck { get { return GetCommonValue("QuFeiCheck", "") == "1"; } }
        /// <summary>
        /// 金额开关
        /// </summary>
        public bool JscwValidCheck
        {
            // Same IsDo rule as the other switches. The Jscw... properties that follow are
            // independent lookups: none of them checks this switch first.
            get { return GetCommonValue("JscwValidCheck", "") == "1"; }
        }
        //项目清单合计错误开关
        public bool JscwXMQDHJError
        {
            get { return GetCommonValue("JscwXMQDHJError", "") == "1"; }
        }
        //措施项目清单计价合计错误开关
        public bool JscwCSXMQDJJHJError
        {
            get { return GetCommonValue("JscwCSXMQDJJHJError", "") == "1"; }
        }
        //其他项目合计错误开关
        public bool JscwQTXMHJError
        {
            get { return GetCommonValue("JscwQTXMHJError", "") == "1"; }
        }
        //人工费合计错误开关
        public bool JscwJRGRGError
        {
            get { return GetCommonValue("JscwJRGRGError", "") == "1"; }
        }
        //材料费合计错误开关
        public bool JscwJRGCLError
        {
            get { return GetCommonValue("JscwJRGCLError", "") == "1"; }
        }
        //机械费合计错误开关
        public bool JscwJRGJXError
        {
            get { return GetCommonValue("JscwJRGJXError", "") == "1"; }
        }
        //管理费合计错误开关
        public bool JscwJRGXMFYZJError
        {
            get { return GetCommonValue("JscwJRGXMFYZJError", "") == "1"; }
        }
        //暂不计入工程量计算的综合单价合计错误开关
        public bool JscwZCBFUFXMQDJJBError
        {
            get { return GetCommonValue("JscwZCBFUFXMQDJJBError", "") == "1"; }
        }
        //其中暂估价合计错误开关
        public bool JscwQdzgjError
        {
            get { return GetCommonValue("JscwQdzgjError", "") == "1"; }
        }
        //其中暂估价合计错误开关
        public bool JscwCszgjError
        {
            get { return GetCommonValue("JscwCszgjError", "") == "1"; }
        }

        /// <summary>
        /// Read with the same IsDo rule. Its value comes from the first XML element named
        /// JscwDwgczj.
        /// </summary>
        public bool JscwDwgczj
        {
            get { return GetCommonValue("JscwDwgczj", "") == "1"; }
        }
        //清单暂估价合计错误开关
        public bool JscwQDZJ
        {
            get { return GetCommonValue("JscwQDZJ", "") == "1"; }
        }
        /// <summary>
        /// Same IsDo lookup, keyed by the element name JscwCSXM1JE.
        /// </summary>
        public bool JscwCSXM1JE
        {
            get { return GetCommonValue("JscwCSXM1JE", "") == "1"; }
        }
        //措施项目2合计错误开关
        public bool JscwCSXM2HJ
        {
            get { return GetCommonValue("JscwCSXM2HJ", "") == "1"; }
        }
        //计日工合计错误开关
        public bool JscwJRGXMHJ
        {
            get { return GetCommonValue("JscwJRGXMHJ", "") == "1"; }
        }
        //暂估材料合计错误开关
        public bool JscwZGJCLHJ
        {
            get { return GetCommonValue("JscwZGJCLHJ", "") == "1"; }
        }
        //甲供材料合计错误开关
        public bool JscwJGCLHJ
        {
            get { return GetCommonValue("JscwJGCLHJ", "") == "1"; }
        }
        //清单暂估合计按标准来
        public bool JscwQDZHDJ
        {
            get { return GetCommonValue("JscwQDZHDJ", "") == "1"; }
        }
        /// <summary>
        /// Same IsDo lookup, keyed by the element name JscwCSXMZHDJ.
        /// </summary>
        public bool JscwCSXMZHDJ
        {
            get { return GetCommonValue("JscwCSXMZHDJ", "") == "1"; }
        }
        //工程总造价标准的模式
        public bool JscwGCZZJ
        {
            get { return GetCommonValue("JscwGCZZJ", "") == "1"; }
        }

        /// <summary>
        /// 清单编辑验证开关
        /// </summary>
        public bool QingDanBJYZ
        {
            get { return GetCommonValue("QingDanBJYZ", "") == "1"; }
        }

        /// <summary>
        /// The ...Config methods read a Query attribute of the named element instead of IsDo.
        /// ConfigIndex "2" selects attribute Query2. A missing or empty attribute yields "" (never
        /// null). With an empty ConfigIndex the call returns the IsDo flag instead.
        /// </summary>
        public string QtxmZLJEErrorConfig(string ConfigIndex)
        {
            return GetCommonValue("QtxmZLJEError", ConfigIndex);

        }
        public string QtxmZYGCZGJErrorConfig(string ConfigIndex)
        {
            return GetCommonValue("QtxmZYGCZGJError", ConfigIndex);
        }
        /// <summary>
        /// Same Query-attribute lookup for JscwXMQDHJError, cached as "JscwXMQDHJError" +
        /// ConfigIndex.
        /// </summary>
        public string JscwXMQDHJErrorConfig(string ConfigIndex)
        {
            return GetCommonValue("JscwXMQDHJError", ConfigIndex);

        }
        public string JscwCSXMQDJJHJErrorConfig(string ConfigIndex)
        {
            return GetCommonValue("JscwCSXMQDJJHJError", ConfigIndex);
        }
        public string JscwQTXMHJErrorConfig(string ConfigIndex)
        {
            return GetCommonValue("JscwQTXMHJError", ConfigIndex);

        }
        public string JscwJRGRGErrorConfig(string ConfigIndex)
        {
            return GetCommonValue("JscwJRGRGError", ConfigIndex);
        }

        public string JscwJRGCLErrorConfig(string ConfigIndex)
        {
            return GetCommonValue("JscwJRGCLError", ConfigIndex);

        }
        public string JscwJRGJXErrorConfig(string ConfigIndex)
        {
            return GetCommonValue("JscwJRGJXError", ConfigIndex);
        }

        public string JscwJRGXMFYZJErrorConfig(string ConfigIndex)
        {
            return GetCommonValue("JscwJRGXMFYZJError", ConfigIndex);

        }
        public string JscwZCBFUFXMQDJJBErrorConfig(string ConfigIndex)
        {
            return GetCommonValue("JscwZCBFUFXMQDJJBError", ConfigIndex);
        }
        public string JscwDwgczjConfig(string ConfigIndex)
        {
            return GetCommonValue("JscwDwgczj", ConfigIndex);
        }

        //工程总造价标准的模式
        public string JscwGCZZJConfig(string ConfigIndex)
        {
            return GetCommonValue("JscwGCZZJ", ConfigIndex);
        }
        //措施项目1金额开关
        public string JscwCSXM1JEConfig(string ConfigIndex)
        {
            return GetCommonValue("JscwCSXM1JE", ConfigIndex);
        }
        /// <summary>
        /// Uses an absolute XPath, so only a CheckMethod element directly under JscwValidCheck
        /// under the root QingBiaoConfig is read. The raw attribute text is cached under the path
        /// plus the attribute name.
        /// </summary>
        public string MathCheckMothed
        {
            get { return GetNodeValue("/QingBiaoConfig/JscwValidCheck/CheckMethod", "MathCheckMothed"); }
        }
        /// <summary>
        /// decimal.Parse uses the current culture. It throws FormatException on an empty string,
        /// which GetNodeValue returns when the CheckMethod element is absent. "0.01" gives 0.01m
        /// where the decimal separator is a dot.
        /// </summary>
        public decimal MathCheckData
        {
            get { return decimal.Parse(GetNodeValue("/QingBiaoConfig/JscwValidCheck/CheckMethod", "MathCheckData")); }
        }
        /// <summary>
        /// Returns the cached string if present. Otherwise it loads the document if needed, finds
        /// the first element named key anywhere below the root, derives either a "1"/"0" flag or
        /// query text, and caches the result under key + ConfigIndex (for example "JscwXMQDHJError"
        /// + "3" gives "JscwXMQDHJError3").
        /// </summary>
        public string GetCommonValue(string key, string ConfigIndex = "")
        {
            // hashvalue is null before the first Init, so the null test must come before
            // ContainsKey.
            if (hashvalue != null && hashvalue.ContainsKey(key + ConfigIndex))
            {
                return hashvalue[key + ConfigIndex];
            }
            // Init also creates hashvalue, so the Add at the end always has a dictionary to write
            // to.
            if (xmlDoc == null)
            {
                Init();
            }

            string value = "";
            // The descendant axis matches at any depth, and SelectSingleNode returns the first
            // match in document order. If two sections hold an element with the same name, the
            // earlier one decides.
            XmlNode xmlnode = xmlDoc.DocumentElement.SelectSingleNode("descendant::" + key);
            // An empty ConfigIndex means the caller wants the IsDo flag.
            if (string.IsNullOrEmpty(ConfigIndex))//取IsDo
            {
                // Only an explicit IsDo other than "1" turns a switch off. IsDo="0" gives "0", and
                // so does IsDo="true", because the comparison is exact. A missing element or a
                // missing IsDo attribute gives "1".
                if (xmlnode != null && xmlnode.Attributes["IsDo"] != null && xmlnode.Attributes["IsDo"].Value != "1")
                {
                    value = "0";
                }
                else
                {
                    value = "1";
                }
            }
            else//取Query
            {
                // The attribute name is built from the index, so ConfigIndex "1" reads Query1. An
                // attribute that is present but empty is treated like a missing one.
                if (xmlnode != null && xmlnode.Attributes["Query" + ConfigIndex] != null && xmlnode.Attributes["Query" + ConfigIndex].Value != "")
                {
                    value = xmlnode.Attributes["Query" + ConfigIndex].Value;
                }
                else
                {
                    value = "";
                }
                // Converts two SQL Server forms for Access: "xh != 0" becomes "xh <> 0", and
                // charindex('.',xh) becomes instr(xh,'.') with the arguments swapped. Only these
                // exact substrings change, so charindex('.', xh) written with a space stays as it
                // is.
                if (IsAccess)
                {
                    value = value.Replace("!=", "<>");
                    value = value.Replace("charindex('.',xh)", "instr(xh,'.')");
                }
            }
            // Add does not throw here because the ContainsKey test above found no entry for this
            // key. The value stored is the already rewritten text.
            hashvalue.Add(key + ConfigIndex, value);
            return value;
        }
        /// <summary>
        /// Takes an XPath and an attribute name and returns the raw attribute text. There is no
        /// IsDo default and no Access rewrite. A missing element yields "".
        /// </summary>
        public string GetNodeValue(string key, string AttribName)
        {
            if (hashvalue != null && hashvalue.ContainsKey(key + AttribName))
            {
                return hashvalue[key + AttribName];
            }
            if (xmlDoc == null)
            {
                Init();
            }

            string value = "";
            // An XPath starting with "/" is evaluated from the document root, even though the call
            // is made on DocumentElement.
            XmlNode xmlnode = xmlDoc.DocumentElement.SelectSingleNode(key);
            if (xmlnode != null)
            {
                // When the element exists, the attribute must exist too: Attributes[AttribName] is
                // null for a missing attribute, and reading Value on it throws
                // NullReferenceException.
                value = xmlnode.Attributes[AttribName].Value;
            }
            hashvalue.Add(key + AttribName, value);
            return value;
        }
        /// <summary>
        /// Replaces the document and empties the cache. It then takes the XML text from the first
        /// source that gives a non-empty string: the DQInfo-specific resource in the external
        /// assembly, that assembly's unsuffixed resource, then this assembly's QingBiaoConfig
        /// resource. Calling it again discards all cached answers.
        /// </summary>
        public void Init()
        {
            xmlDoc = new System.Xml.XmlDocument();
            string content = "";
            hashvalue = new Dictionary<string, string>();
            string dllPath = "";
            // In a web request the assembly is looked for only in the site's bin folder; sDllPath
            // is not consulted on this branch.
            if (System.Web.HttpContext.Current != null)//web模式
            {
                dllPath = System.Web.HttpContext.Current.Server.MapPath("~/bin") + "/QDPDFWriterDlg.dll";
            }
            else//wcf
            {
                // Outside a web request, the directory of this assembly is tried first, and
                // sDllPath is used only if no file exists there.
                string fileurl = GetType().Assembly.Location;
                fileurl = System.IO.Path.GetDirectoryName(fileurl);
                dllPath = fileurl + "\\QDPDFWriterDlg.dll";
                if (!System.IO.File.Exists(dllPath))
                {
                    dllPath = sDllPath;
                }
            }
            // If no candidate file exists, both external resource lookups are skipped.
            if (System.IO.File.Exists(dllPath))
            {
                // The ResourceManager reads the Properties.Resources table of the loaded assembly
                // by its base name.
                System.Reflection.Assembly ass = System.Reflection.Assembly.LoadFile(dllPath);
                System.Resources.ResourceManager rm = new System.Resources.ResourceManager("QDPDFWriterDlg.Properties.Resources", ass);
                // With DQInfo "A" the name tried is "QingBiaoConfigJT_A"; with an empty DQInfo it
                // is "QingBiaoConfigJT_". GetString returns null for an unknown name, and
                // IsNullOrEmpty treats that like an empty string.
                content = rm.GetString("QingBiaoConfigJT_" + DQInfo);
                if (string.IsNullOrEmpty(content))
                    content = rm.GetString("QingBiaoConfigJT");
            }
            // This last fallback gives the instance a configuration even when no external assembly
            // is present.
            if (string.IsNullOrEmpty(content))
                content = Properties.Resources.QingBiaoConfig;

            // LoadXml throws XmlException if the chosen text is not well-formed XML.
            xmlDoc.LoadXml(content);
        }
    }
}
