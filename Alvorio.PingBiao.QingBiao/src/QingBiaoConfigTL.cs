/*
 * Reads on/off flags and text fragments from an XML configuration and caches every answer it
 * computes. The bool properties and the `...Config(ConfigIndex)` methods all go through
 * `GetCommonValue`, and the two `MathCheck...` properties go through `GetNodeValue`. Both read the
 * shared `xmlDoc` and memoise results in `hashvalue` under the key plus the index or attribute
 * name. The XML is loaded lazily by `Init` on the first cache miss, so callers need no setup step.
 * `Init` prefers a resource in an external `QDPDFWriterDlg.dll` (a region-specific entry, then a
 * generic one) and otherwise uses this assembly's embedded `QingBiaoConfig` resource.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Resources;
using System.Web;
using System.Xml;

namespace Alvorio.PingBiao.QingBiao
{
    public class QingBiaoConfigTL
    {
        /// <summary>
        /// Region suffix used by `Init` to pick the resource named `"QingBiaoConfigTL_" + DQInfo`
        /// before falling back to the unsuffixed one.
        /// </summary>
        private string DQInfo = "";
        /// <summary>
        /// When true, `GetCommonValue` rewrites query fragments into Access-style syntax before
        /// returning and caching them.
        /// </summary>
        private bool IsAccess;
        /// <summary>
        /// Fallback location of the resource dll, consulted only outside a web request and only
        /// when the dll is not beside this assembly; left empty by the two-argument constructor.
        /// </summary>
        protected string sDllPath = string.Empty;
        /// <summary>
        /// Stays null until `Init` runs, and that null is what triggers the lazy load in both
        /// lookup methods.
        /// </summary>
        private XmlDocument xmlDoc;
        /// <summary>
        /// Cache of computed values keyed by the lookup key concatenated with the index or
        /// attribute name; `Init` replaces it, so calling `Init` again drops all cached answers.
        /// </summary>
        private Dictionary<string, string> hashvalue;

        /// <summary>
        /// Leaves `sDllPath` empty, so outside a web request only the dll beside this assembly or
        /// the embedded resource can supply the XML.
        /// </summary>
        public QingBiaoConfigTL(bool IsAccess, string DQInfo)
        {
            this.IsAccess = IsAccess;
            this.DQInfo = DQInfo;
        }

        /// <summary>
        /// Same as the two-argument form, but also records a path to try when the dll is not found
        /// beside this assembly.
        /// </summary>
        public QingBiaoConfigTL(string dllPath, bool IsAccess, string DQInfo)
            : this(IsAccess, DQInfo)
        {
            sDllPath = dllPath;
        }

        /// <summary>
        /// Like every bool property in this class, this is true unless the first matching element
        /// carries an `IsDo` attribute whose value is not `"1"`. A missing element or a missing
        /// attribute therefore counts as enabled.
        /// </summary>
        public bool QingDanValidCheck
        {
            get { return GetCommonValue("QingDanValidCheck", "") == "1"; }
        }

        public bool QueQingDan
        {
            get { return GetCommonValue("QueQingDan", "") == "1"; }
        }

        public bool DuoQingDan
        {
            get { return GetCommonValue("DuoQingDan", "") == "1"; }
        }

        public bool QingDanMcError
        {
            get { return GetCommonValue("QingDanMcError", "") == "1"; }
        }

        public bool QingDanXMTZError
        {
            get { return GetCommonValue("QingDanXMTZError", "") == "1"; }
        }

        public bool QingDanDwError
        {
            get { return GetCommonValue("QingDanDwError", "") == "1"; }
        }

        public bool QingDanSlError
        {
            get { return GetCommonValue("QingDanSlError", "") == "1"; }
        }

        public bool QingDanCFError
        {
            get { return GetCommonValue("QingDanCFError", "") == "1"; }
        }

        public bool Csxm1ValidCheck
        {
            get { return GetCommonValue("Csxm1ValidCheck", "") == "1"; }
        }

        public bool QueCsxm1
        {
            get { return GetCommonValue("QueCsxm1", "") == "1"; }
        }

        public bool Csxm1MCError
        {
            get { return GetCommonValue("Csxm1MCError", "") == "1"; }
        }

        public bool Csxm1CFError
        {
            get { return GetCommonValue("Csxm1CFError", "") == "1"; }
        }

        public bool Csxm2ValidCheck
        {
            get { return GetCommonValue("Csxm2ValidCheck", "") == "1"; }
        }

        public bool QueCsxm2
        {
            get { return GetCommonValue("QueCsxm2", "") == "1"; }
        }

        public bool Csxm2MCError
        {
            get { return GetCommonValue("Csxm2MCError", "") == "1"; }
        }

        public bool Csxm2CFError
        {
            get { return GetCommonValue("Csxm2CFError", "") == "1"; }
        }

        public bool QtxmValidCheck
        {
            get { return GetCommonValue("QtxmValidCheck", "") == "1"; }
        }

        public bool QtxmZLJEError
        {
            get { return GetCommonValue("QtxmZLJEError", "") == "1"; }
        }

        public bool QtxmZYGCZGJError
        {
            get { return GetCommonValue("QtxmZYGCZGJError", "") == "1"; }
        }

        public bool ZljeValidCheck
        {
            get { return GetCommonValue("ZljeValidCheck", "") == "1"; }
        }

        public bool ZljeQXError
        {
            get { return GetCommonValue("ZljeQXError", "") == "1"; }
        }

        public bool ZljeDXError
        {
            get { return GetCommonValue("ZljeDXError", "") == "1"; }
        }

        public bool ZljeMcError
        {
            get { return GetCommonValue("ZljeMcError", "") == "1"; }
        }

        public bool ZljeDWError
        {
            get { return GetCommonValue("ZljeDWError", "") == "1"; }
        }

        public bool ZljeJEError
        {
            get { return GetCommonValue("ZljeJEError", "") == "1"; }
        }

        public bool ZljeCFError
        {
            get { return GetCommonValue("ZljeCFError", "") == "1"; }
        }

        public bool ZgclValidCheck
        {
            get { return GetCommonValue("ZgclValidCheck", "") == "1"; }
        }

        public bool ZgclQueXiang
        {
            get { return GetCommonValue("ZgclQueXiang", "") == "1"; }
        }

        public bool ZgclDuoXiang
        {
            get { return GetCommonValue("ZgclDuoXiang", "") == "1"; }
        }

        public bool ZgclMcError
        {
            get { return GetCommonValue("ZgclMcError", "") == "1"; }
        }

        public bool ZgclGEXHError
        {
            get { return GetCommonValue("ZgclGEXHError", "") == "1"; }
        }

        public bool ZgclDWError
        {
            get { return GetCommonValue("ZgclDWError", "") == "1"; }
        }

        public bool ZgclDJError
        {
            get { return GetCommonValue("ZgclDJError", "") == "1"; }
        }

        public bool ZgclCFError
        {
            get { return GetCommonValue("ZgclCFError", "") == "1"; }
        }

        public bool ZygczgjValidCheck
        {
            get { return GetCommonValue("ZygczgjValidCheck", "") == "1"; }
        }

        public bool ZygczgjQueXiang
        {
            get { return GetCommonValue("ZygczgjQueXiang", "") == "1"; }
        }

        public bool ZygczgjDuoXiang
        {
            get { return GetCommonValue("ZygczgjDuoXiang", "") == "1"; }
        }

        public bool ZygczgjMCError
        {
            get { return GetCommonValue("ZygczgjMCError", "") == "1"; }
        }

        public bool ZygczgjGCMRError
        {
            get { return GetCommonValue("ZygczgjGCMRError", "") == "1"; }
        }

        public bool ZygczgjJEError
        {
            get { return GetCommonValue("ZygczgjJEError", "") == "1"; }
        }

        public bool ZygczgjCFError
        {
            get { return GetCommonValue("ZygczgjCFError", "") == "1"; }
        }

        public bool JrgValidCheck
        {
            get { return GetCommonValue("JrgValidCheck", "") == "1"; }
        }

        public bool JrgQueXiang
        {
            get { return GetCommonValue("JrgQueXiang", "") == "1"; }
        }

        public bool JrgDuoXiang
        {
            get { return GetCommonValue("JrgDuoXiang", "") == "1"; }
        }

        public bool JrgMcError
        {
            get { return GetCommonValue("JrgMcError", "") == "1"; }
        }

        public bool JrgSLError
        {
            get { return GetCommonValue("JrgSLError", "") == "1"; }
        }

        public bool JrgCFError
        {
            get { return GetCommonValue("JrgCFError", "") == "1"; }
        }

        public bool JgclValidCheck
        {
            get { return GetCommonValue("JgclValidCheck", "") == "1"; }
        }

        public bool JgclQueXiang
        {
            get { return GetCommonValue("JgclQueXiang", "") == "1"; }
        }

        public bool JgclDuoXiang
        {
            get { return GetCommonValue("JgclDuoXiang", "") == "1"; }
        }

        public bool JgclMcError
        {
            get { return GetCommonValue("JgclMcError", "") == "1"; }
        }

        public bool JgclGGXHError
        {
            get { return GetCommonValue("JgclGGXHError", "") == "1"; }
        }

        public bool JgclDWError
        {
            get { return GetCommonValue("JgclDWError", "") == "1"; }
        }

        public bool JgclDJError
        {
            get { return GetCommonValue("JgclDJError", "") == "1"; }
        }

        public bool JgclCFError
        {
            get { return GetCommonValue("JgclCFError", "") == "1"; }
        }

        public bool QuFeiCheck
        {
            get { return GetCommonValue("QuFeiCheck", "") == "1"; }
        }

        public bool JscwValidCheck
        {
            get { return GetCommonValue("JscwValidCheck", "") == "1"; }
        }

        public bool JscwXMQDHJError
        {
            get { return GetCommonValue("JscwXMQDHJError", "") == "1"; }
        }

        public bool JscwCSXMQDJJHJError
        {
            get { return GetCommonValue("JscwCSXMQDJJHJError", "") == "1"; }
        }

        public bool JscwQTXMHJError
        {
            get { return GetCommonValue("JscwQTXMHJError", "") == "1"; }
        }

        public bool JscwJRGRGError
        {
            get { return GetCommonValue("JscwJRGRGError", "") == "1"; }
        }

        public bool JscwJRGCLError
        {
            get { return GetCommonValue("JscwJRGCLError", "") == "1"; }
        }

        public bool JscwJRGJXError
        {
            get { return GetCommonValue("JscwJRGJXError", "") == "1"; }
        }

        public bool JscwJRGXMFYZJError
        {
            get { return GetCommonValue("JscwJRGXMFYZJError", "") == "1"; }
        }

        public bool JscwZCBFUFXMQDJJBError
        {
            get { return GetCommonValue("JscwZCBFUFXMQDJJBError", "") == "1"; }
        }

        public bool JscwQdzgjError
        {
            get { return GetCommonValue("JscwQdzgjError", "") == "1"; }
        }

        public bool JscwCszgjError
        {
            get { return GetCommonValue("JscwCszgjError", "") == "1"; }
        }

        public bool JscwDwgczj
        {
            get { return GetCommonValue("JscwDwgczj", "") == "1"; }
        }

        public bool JscwQDZJ
        {
            get { return GetCommonValue("JscwQDZJ", "") == "1"; }
        }

        public bool JscwCSXM1JE
        {
            get { return GetCommonValue("JscwCSXM1JE", "") == "1"; }
        }

        public bool JscwCSXM2HJ
        {
            get { return GetCommonValue("JscwCSXM2HJ", "") == "1"; }
        }

        public bool JscwJRGXMHJ
        {
            get { return GetCommonValue("JscwJRGXMHJ", "") == "1"; }
        }

        public bool JscwZGJCLHJ
        {
            get { return GetCommonValue("JscwZGJCLHJ", "") == "1"; }
        }

        public bool JscwJGCLHJ
        {
            get { return GetCommonValue("JscwJGCLHJ", "") == "1"; }
        }

        public bool JscwQDZHDJ
        {
            get { return GetCommonValue("JscwQDZHDJ", "") == "1"; }
        }

        public bool JscwCSXMZHDJ
        {
            get { return GetCommonValue("JscwCSXMZHDJ", "") == "1"; }
        }

        public bool JscwGCZZJ
        {
            get { return GetCommonValue("JscwGCZZJ", "") == "1"; }
        }

        public bool QingDanBJYZ
        {
            get { return GetCommonValue("QingDanBJYZ", "") == "1"; }
        }

        /// <summary>
        /// Like the other `...Config` methods, this returns the text of the element's
        /// `Query{ConfigIndex}` attribute: index `"2"` reads `Query2`. It returns an empty string
        /// if the element or attribute is absent.
        /// </summary>
        public string QtxmZLJEErrorConfig(string ConfigIndex)
        {
            return GetCommonValue("QtxmZLJEError", ConfigIndex);
        }

        public string QtxmZYGCZGJErrorConfig(string ConfigIndex)
        {
            return GetCommonValue("QtxmZYGCZGJError", ConfigIndex);
        }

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

        public string JscwGCZZJConfig(string ConfigIndex)
        {
            return GetCommonValue("JscwGCZZJ", ConfigIndex);
        }

        public string JscwCSXM1JEConfig(string ConfigIndex)
        {
            return GetCommonValue("JscwCSXM1JE", ConfigIndex);
        }

        /// <summary>
        /// Reads the `MathCheckMothed` attribute of the element at a fixed absolute path; an empty
        /// string comes back if that element does not exist.
        /// </summary>
        public string MathCheckMothed
        {
            get {
                return GetNodeValue("/QingBiaoConfig/JscwValidCheck/CheckMethod", "MathCheckMothed");
            }
        }

        /// <summary>
        /// `decimal.Parse` uses the current culture. If the element is missing, the empty string it
        /// gets throws a `FormatException`, so the configuration must contain this element and
        /// attribute.
        /// </summary>
        public decimal MathCheckData
        {
            get {
                return decimal.Parse(GetNodeValue("/QingBiaoConfig/JscwValidCheck/CheckMethod", "MathCheckData"));
            }
        }

        /// <summary>
        /// With an empty `ConfigIndex` it yields `"1"` or `"0"` from `IsDo`; otherwise it yields
        /// the `Query` attribute text. Either result is cached, so the XML is consulted once per
        /// key/index pair.
        /// </summary>
        public string GetCommonValue(string key, string ConfigIndex = "")
        {
            // The `null` test covers the first call, before `Init` has created the dictionary.
            if (hashvalue != null && hashvalue.ContainsKey(key + ConfigIndex))
            {
                return hashvalue[key + ConfigIndex];
            }
            // The first miss loads the XML, which also creates `hashvalue`; that is why the `Add`
            // below cannot hit a null dictionary.
            if (xmlDoc == null)
            {
                Init();
            }
            string value = "";
            // `descendant::` searches the whole tree under the root and returns the first match in
            // document order, so if two elements share a name anywhere in the file, only the
            // earlier one is ever used.
            XmlNode xmlnode = xmlDoc.DocumentElement.SelectSingleNode("descendant::" + key);
            if (String.IsNullOrEmpty(ConfigIndex))
            {
                // Worked cases: `IsDo="0"` gives `"0"`, and `IsDo="1"`, no `IsDo`, or no element
                // at all gives `"1"`. Any value other than exactly `"1"`, such as `"true"`, also
                // disables the flag.
                if (xmlnode != null && xmlnode.Attributes["IsDo"] != null && xmlnode.Attributes["IsDo"].Value != "1")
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
                // An attribute that is present but empty is treated the same as an absent one,
                // giving `""`.
                if (xmlnode != null && xmlnode.Attributes["Query" + ConfigIndex] != null && xmlnode.Attributes["Query" + ConfigIndex].Value != "")
                {
                    value = xmlnode.Attributes["Query" + ConfigIndex].Value;
                }
                else
                {
                    value = "";
                }
                // The rewrite applies to whatever text was found, including `""`. For example, `xh
                // != '' and charindex('.',xh)>0` becomes `xh <> '' and instr(xh,'.')>0`. Only
                // these two exact substrings are changed.
                if (IsAccess)
                {
                    value = value.Replace("!=", "<>");
                    value = value.Replace("charindex('.',xh)", "instr(xh,'.')");
                }
            }
            // The cached value is the final one, already rewritten for Access, so later hits skip
            // both the XML read and the rewrite.
            hashvalue.Add(key + ConfigIndex, value);
            return value;
        }

        /// <summary>
        /// Unlike `GetCommonValue`, `key` here is an XPath expression evaluated from the root
        /// element, and the named attribute's raw value is returned and cached under `key +
        /// AttribName`.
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
            // An absolute path such as `/QingBiaoConfig/...` is resolved from the document root,
            // so the root element must be named `QingBiaoConfig` for the existing callers to find
            // anything.
            XmlNode xmlnode = xmlDoc.DocumentElement.SelectSingleNode(key);
            if (xmlnode != null)
            {
                // If the element exists but lacks `AttribName`, the indexer returns null and
                // reading `.Value` throws a `NullReferenceException`.
                value = xmlnode.Attributes[AttribName].Value;
            }
            hashvalue.Add(key + AttribName, value);
            return value;
        }

        /// <summary>
        /// Rebuilds the document and clears the cache. The lookup methods call it lazily, and
        /// calling it directly forces the configuration to be reloaded.
        /// </summary>
        public void Init()
        {
            this.xmlDoc = new XmlDocument();
            // With no resolver, external DTDs and entities referenced by the XML are not fetched
            // while loading.
            this.xmlDoc.XmlResolver = null;
            String xmlString = "";

            hashvalue = new Dictionary<string, string>();

            //web期望加载到web server界面的位置
            string dllfilename = "";
            // In a web request the dll is expected in the site's `bin` folder, and `sDllPath` is
            // never consulted on this branch.
            if (HttpContext.Current != null)
            {
                dllfilename = HttpContext.Current.Server.MapPath("~/bin") + "/QDPDFWriterDlg.dll";
            }
            else
            {
                // Outside the web, the dll is looked for in the directory this assembly was loaded
                // from.
                string location = this.GetType().Assembly.Location;
                location = System.IO.Path.GetDirectoryName(location);
                dllfilename = location + "\\QDPDFWriterDlg.dll";
                if (!System.IO.File.Exists(dllfilename))
                {
                    // If `sDllPath` is empty or points to nothing, the `File.Exists` check below
                    // fails and the embedded resource is used.
                    dllfilename = sDllPath;
                }
            }
            if (System.IO.File.Exists(dllfilename))
            {
                // `LoadFile` loads the dll from that exact path into the current process so that
                // its resources can be read.
                Assembly assembly = Assembly.LoadFile(dllfilename);
                ResourceManager rs = new ResourceManager("QDPDFWriterDlg.Properties.Resources"
                    , assembly);
                // `GetString` returns null for a name the resource set does not contain, which
                // lets the region-specific lookup fall through to the generic name.
                xmlString = rs.GetString("QingBiaoConfigTL_" + DQInfo);
                if (String.IsNullOrEmpty(xmlString))
                {
                    xmlString = rs.GetString("QingBiaoConfigTL");
                }
            }
            // Reached when no dll was found or neither resource name yielded text.
            if (String.IsNullOrEmpty(xmlString))
            {
                xmlString = Properties.Resources.QingBiaoConfig;
            }
            // Malformed XML throws here, leaving `hashvalue` empty but already non-null and
            // `xmlDoc` created but without a root element.
            xmlDoc.LoadXml(xmlString);
        }
    }
}
