/*
 * Reads on/off switches and query strings for a set of checks from an XML configuration, and
 * caches every answer. The XML text comes from a resource inside an assembly file loaded at run
 * time and chosen by the DQInfo suffix, or from this project's own resources when that file or
 * resource is missing. Init loads it, and the lookup methods call Init on first use. Each boolean
 * property asks GetCommonValue (or GetCommonValue2) about an element name and compares the answer
 * with "1", while the ...Config methods ask for a numbered Query attribute of the same element.
 * All lookups share one dictionary keyed by the element name joined with the index or attribute
 * name, so each value is read from XML once until Init runs again.
 */
namespace Alvorio.PingBiao.QingBiao
{
    using Alvorio.PingBiao.QingBiao.Properties;
    using Microsoft.Practices.EnterpriseLibrary.Data;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.OracleClient;
    using System.IO;
    using System.Reflection;
    using System.Resources;
    using System.Text;
    using System.Transactions;
    using System.Web;
    using System.Xml;

    /// <summary>
    /// Implements IQingBiaoCfg. Each instance holds its own loaded document and cache, so two
    /// instances built with different DQInfo values read their resources independently.
    /// </summary>
    public class QingBiaoConfig : IQingBiaoCfg
    {
        /// <summary>
        /// When true, query text returned for a non-empty ConfigIndex is rewritten: every !=
        /// becomes &lt;&gt; and the exact text charindex('.',xh) becomes instr(xh,'.'). Flag
        /// answers are not affected.
        /// </summary>
        private bool IsAccess;
        /// <summary>
        /// Appended to "QingBiaoConfig_" to pick the resource name inside the loaded assembly. Init
        /// falls back to the unsuffixed name when that resource is empty or absent.
        /// </summary>
        private string DQInfo = "";
        /// <summary>
        /// Cache of every answer, keyed by element name plus ConfigIndex or plus attribute name.
        /// For example, key "JscwGCZZJ" with index "2" is stored under "JscwGCZZJ2". Entries stay
        /// until Init replaces the dictionary.
        /// </summary>
        private Dictionary<string, string> hashvalue = new Dictionary<string, string>();
        /// <summary>
        /// Fallback location of the resource assembly. It is used only outside a web request, and
        /// only when no copy sits beside this class's assembly; it stays empty when the
        /// two-argument constructor is used.
        /// </summary>
        protected string sDllPath = string.Empty;
        /// <summary>
        /// Loaded configuration; null until the first lookup that needs it calls Init.
        /// </summary>
        private XmlDocument xmlDoc;

        /// <summary>
        /// Leaves sDllPath empty, so outside a web request only the assembly copy next to this code
        /// or the built-in resource can supply the configuration, because File.Exists of an empty
        /// path is false.
        /// </summary>
        public QingBiaoConfig(bool IsAccess, string DQInfo)
        {
            this.IsAccess = IsAccess;
            this.DQInfo = DQInfo;
        }

        /// <summary>
        /// Supplies the fallback assembly path. The XML is still not loaded until the first lookup.
        /// </summary>
        public QingBiaoConfig(string dllPath, bool IsAccess, string DQInfo) : this(IsAccess, DQInfo)
        {
            this.sDllPath = dllPath;
        }

        /// <summary>
        /// With an empty ConfigIndex, returns a flag: "0" only when the first descendant element
        /// named key exists and has an IsDo attribute whose value is not "1". A missing element, a
        /// missing IsDo or IsDo="1" all give "1". With an index such as "3", returns the element's
        /// Query3 attribute text, or "" when the element or attribute is missing or empty.
        /// </summary>
        public string GetCommonValue(string key, string ConfigIndex = "")
        {
            // The cache check comes first, so a cached answer is returned without loading the
            // document at all.
            if (this.hashvalue.ContainsKey(key + ConfigIndex))
            {
                return this.hashvalue[key + ConfigIndex];
            }
            if (this.xmlDoc == null)
            {
                this.Init();
            }
            string str = "";
            // The descendant axis finds the first element with this name anywhere below the root
            // in document order, not only among direct children. key must form a valid XPath step
            // or SelectSingleNode throws.
            XmlNode node = this.xmlDoc.DocumentElement.SelectSingleNode("descendant::" + key);
            if (string.IsNullOrEmpty(ConfigIndex))
            {
                // Example: <X IsDo="0"/> gives "0"; <X/> or no X element at all gives "1", so
                // absent switches default to on in this method.
                if ((node != null) && ((node.Attributes["IsDo"] != null) && (node.Attributes["IsDo"].Value != "1")))
                {
                    str = "0";
                }
                else
                {
                    str = "1";
                }
            }
            else
            {
                // The attribute name is built by appending the index, so index "1" reads Query1.
                // An attribute that is present but empty is treated like a missing one.
                if ((node != null) && ((node.Attributes["Query" + ConfigIndex] != null) && (node.Attributes["Query" + ConfigIndex].Value != "")))
                {
                    str = node.Attributes["Query" + ConfigIndex].Value;
                }
                else
                {
                    str = "";
                }
                // Rewriting happens before caching, so the cached text is already in rewritten
                // form and later hits do not rewrite it again.
                if (this.IsAccess)
                {
                    str = str.Replace("!=", "<>");
                    str = str.Replace("charindex('.',xh)", "instr(xh,'.')");
                }
            }
            // Add is safe to use because the ContainsKey check at the top returned early for any
            // key already present.
            this.hashvalue.Add(key + ConfigIndex, str);
            return str;
        }

        /// <summary>
        /// Same as GetCommonValue, except that a missing element yields "0", so switches read
        /// through this method default to off. Both methods share the cache, so whichever reads a
        /// given key first decides the cached answer for the other.
        /// </summary>
        public string GetCommonValue2(string key, string ConfigIndex = "")
        {
            if (this.hashvalue.ContainsKey(key + ConfigIndex))
            {
                return this.hashvalue[key + ConfigIndex];
            }
            if (this.xmlDoc == null)
            {
                this.Init();
            }
            string str = "";
            XmlNode node = this.xmlDoc.DocumentElement.SelectSingleNode("descendant::" + key);
            if (string.IsNullOrEmpty(ConfigIndex))
            {
                // This is the one difference from GetCommonValue: no element means off.
                if (node == null)
                {
                    str = "0";
                }
                else if ((node.Attributes["IsDo"] != null) && (node.Attributes["IsDo"].Value != "1"))
                {
                    str = "0";
                }
                else
                {
                    str = "1";
                }
            }
            else
            {
                if ((node != null) && ((node.Attributes["Query" + ConfigIndex] != null) && (node.Attributes["Query" + ConfigIndex].Value != "")))
                {
                    str = node.Attributes["Query" + ConfigIndex].Value;
                }
                else
                {
                    str = "";
                }
                if (this.IsAccess)
                {
                    str = str.Replace("!=", "<>");
                    str = str.Replace("charindex('.',xh)", "instr(xh,'.')");
                }
            }
            this.hashvalue.Add(key + ConfigIndex, str);
            return str;
        }

        /// <summary>
        /// Returns the named attribute of the node at the XPath key, or "" when no node matches. A
        /// matching node must carry the attribute. For MathCheckData, an external
        /// MathCheckData.xml, when present, takes the place of the loaded configuration. Answers
        /// are cached under key plus attribute name.
        /// </summary>
        public string GetNodeValue(string key, string AttribName)
        {
            XmlNode node2;
            string innerText = "";
            if (this.hashvalue.ContainsKey(key + AttribName))
            {
                return this.hashvalue[key + AttribName];
            }
            // Only this attribute name is looked up in the separate file. MathCheckMothed and
            // every other name come from the main configuration.
            if (AttribName == "MathCheckData")
            {
                string fullName;
                XmlNode node;
                if (HttpContext.Current != null)
                {
                    // Inside a web request the file is looked for in the application's bin
                    // directory. The path is joined without adding a separator.
                    fullName = HttpRuntime.BinDirectory;
                    if (File.Exists(fullName + "MathCheckData.xml"))
                    {
                        XmlDocument mathDoc = new XmlDocument();
                        // A null resolver stops the loader from fetching external DTDs or entities
                        // referenced by the file.
                        mathDoc.XmlResolver = null;
                        mathDoc.Load(fullName + "MathCheckData.xml");
                        // The same absolute path is used, so the file's root element must match
                        // the first step of key for a hit.
                        node = mathDoc.SelectSingleNode(key);
                        if (node != null)
                        {
                            innerText = node.Attributes[AttribName].Value;
                        }
                        // A missing node still caches "", so once the file exists the main
                        // configuration is never consulted for this key.
                        this.hashvalue.Add(key + AttribName, innerText);
                        return innerText;
                    }
                }
                else
                {
                    // Outside a web request the process working directory is used, which depends
                    // on how the host was started rather than on where the assembly lives.
                    fullName = Environment.CurrentDirectory;
                    if (File.Exists(fullName + @"\MathCheckData.xml"))
                    {
                        XmlDocument mathDoc = new XmlDocument();
                        mathDoc.XmlResolver = null;
                        mathDoc.Load(fullName + @"\MathCheckData.xml");
                        node = mathDoc.SelectSingleNode(key);
                        if (node != null)
                        {
                            innerText = node.Attributes[AttribName].Value;
                        }
                        this.hashvalue.Add(key + AttribName, innerText);
                        return innerText;
                    }
                }
            }
            // Reached for every other attribute name, and for MathCheckData when no external file
            // exists.
            if (this.xmlDoc == null)
            {
                this.Init();
            }
            // Here key is used as a full XPath evaluated from the document element, so an absolute
            // path like the CheckMethod one is expected.
            if ((node2 = this.xmlDoc.DocumentElement.SelectSingleNode(key)) != null)
            {
                innerText = node2.Attributes[AttribName].Value;
            }
            this.hashvalue.Add(key + AttribName, innerText);
            return innerText;
        }

        /// <summary>
        /// Builds a fresh document and empties the cache, so calling it again discards every
        /// earlier answer. The XML is taken from the first non-empty source among: resource
        /// "QingBiaoConfig_"+DQInfo in the loaded assembly, resource "QingBiaoConfig" there, and
        /// this project's Resources.QingBiaoConfig. LoadXml throws XmlException when the chosen
        /// text is not well-formed.
        /// </summary>
        public void Init()
        {
            this.xmlDoc = new XmlDocument();
            this.xmlDoc.XmlResolver = null;
            string qingBiaoConfig = "";
            this.hashvalue = new Dictionary<string, string>();
            string str2 = string.Empty;
            if (HttpContext.Current != null)
            {
                // In a web request the assembly is expected in the site's bin folder. sDllPath is
                // not consulted on this branch.
                str2 = HttpContext.Current.Server.MapPath("~/bin") + "/QDPDFWriterDlg.dll";
            }
            else
            {
                // GetType returns the runtime type, so for a subclass this is the folder of the
                // subclass's assembly.
                string str3 = base.GetType().Assembly.Location;
                str3 = System.IO.Path.GetDirectoryName(str3);
                str2 = str3 + @"\QDPDFWriterDlg.dll";
                if (!File.Exists(str2))
                {
                    // If sDllPath is empty or points nowhere, the File.Exists check below fails
                    // and the built-in resource is used.
                    str2 = this.sDllPath;
                }
            }
            if (File.Exists(str2))
            {
                // The ResourceManager reads the resources compiled under
                // QDPDFWriterDlg.Properties.Resources in that file. GetString yields null for an
                // absent name, which the IsNullOrEmpty checks treat like an empty value.
                Assembly assembly = Assembly.LoadFile(str2);
                ResourceManager manager = new ResourceManager("QDPDFWriterDlg.Properties.Resources", assembly);
                qingBiaoConfig = manager.GetString("QingBiaoConfig_" + this.DQInfo);
                if (string.IsNullOrEmpty(qingBiaoConfig))
                {
                    qingBiaoConfig = manager.GetString("QingBiaoConfig");
                }
            }
            if (string.IsNullOrEmpty(qingBiaoConfig))
            {
                // Last resort compiled into this project, used when the external assembly is
                // absent or has neither resource.
                qingBiaoConfig = Resources.QingBiaoConfig;
            }
            this.xmlDoc.LoadXml(qingBiaoConfig);
        }

        /// <summary>
        /// An empty answer counts as enabled; any other answer is enabled only when it is "1". The
        /// lookup is cached, so the second call does not touch the XML.
        /// </summary>
        public bool CheckDanWeiGC
        {
            get
            {
                if (this.GetCommonValue("CheckDanWeiGC", "") == "")
                {
                    return true;
                }
                return (this.GetCommonValue("CheckDanWeiGC", "") == "1");
            }
        }

        /// <summary>
        /// Example: &lt;CheckDanWeiGC_ParentNo IsDo="1"/&gt;, or no such element, gives true.
        /// IsDo="0" or IsDo="yes" gives false, since any value other than "1" turns the switch off.
        /// </summary>
        public bool CheckDanWeiGC_ParentNo
        {
            get
            {
                return (this.GetCommonValue("CheckDanWeiGC_ParentNo", "") == "1");
            }
        }

        public bool CheckDanXiangGC
        {
            get
            {
                return (this.GetCommonValue("CheckDanXiangGC", "") == "1");
            }
        }

        public bool Csxm1CFError
        {
            get
            {
                return (this.GetCommonValue("Csxm1CFError", "") == "1");
            }
        }

        public bool Csxm1MCError
        {
            get
            {
                return (this.GetCommonValue("Csxm1MCError", "") == "1");
            }
        }

        public bool Csxm1ValidCheck
        {
            get
            {
                return (this.GetCommonValue("Csxm1ValidCheck", "") == "1");
            }
        }

        public bool Csxm2CFError
        {
            get
            {
                return (this.GetCommonValue("Csxm2CFError", "") == "1");
            }
        }

        public bool Csxm2MCError
        {
            get
            {
                return (this.GetCommonValue("Csxm2MCError", "") == "1");
            }
        }

        public bool Csxm2ValidCheck
        {
            get
            {
                return (this.GetCommonValue("Csxm2ValidCheck", "") == "1");
            }
        }

        public bool DuoQingDan
        {
            get
            {
                return (this.GetCommonValue("DuoQingDan", "") == "1");
            }
        }

        public bool DuoQingDanBT
        {
            get
            {
                return (this.GetCommonValue("DuoQingDanBT", "") == "1");
            }
        }

        public bool JgclCFError
        {
            get
            {
                return (this.GetCommonValue("JgclCFError", "") == "1");
            }
        }

        public bool JgclDJError
        {
            get
            {
                return (this.GetCommonValue("JgclDJError", "") == "1");
            }
        }

        public bool JgclDuoXiang
        {
            get
            {
                return (this.GetCommonValue("JgclDuoXiang", "") == "1");
            }
        }

        public bool JgclDWError
        {
            get
            {
                return (this.GetCommonValue("JgclDWError", "") == "1");
            }
        }

        public bool JgclGGXHError
        {
            get
            {
                return (this.GetCommonValue("JgclGGXHError", "") == "1");
            }
        }

        public bool JgclMcError
        {
            get
            {
                return (this.GetCommonValue("JgclMcError", "") == "1");
            }
        }

        public bool JgclQueXiang
        {
            get
            {
                return (this.GetCommonValue("JgclQueXiang", "") == "1");
            }
        }

        public bool JgclValidCheck
        {
            get
            {
                return (this.GetCommonValue("JgclValidCheck", "") == "1");
            }
        }

        public bool JrgCFError
        {
            get
            {
                return (this.GetCommonValue("JrgCFError", "") == "1");
            }
        }

        public bool JrgDuoXiang
        {
            get
            {
                return (this.GetCommonValue("JrgDuoXiang", "") == "1");
            }
        }

        /// <summary>
        /// Like CheckDanWeiGC, treats an empty answer as enabled.
        /// </summary>
        public bool JrgDwError
        {
            get
            {
                if (this.GetCommonValue("JrgDwError", "") == "")
                {
                    return true;
                }
                return (this.GetCommonValue("JrgDwError", "") == "1");
            }
        }

        public bool JrgMcError
        {
            get
            {
                return (this.GetCommonValue("JrgMcError", "") == "1");
            }
        }

        public bool JrgQueXiang
        {
            get
            {
                return (this.GetCommonValue("JrgQueXiang", "") == "1");
            }
        }

        public bool JrgSLError
        {
            get
            {
                return (this.GetCommonValue("JrgSLError", "") == "1");
            }
        }

        public bool JrgValidCheck
        {
            get
            {
                return (this.GetCommonValue("JrgValidCheck", "") == "1");
            }
        }

        /// <summary>
        /// Example: ConfigIndex "2" reads attribute Query2 of the first JscwCSXM1JE element and
        /// caches it under "JscwCSXM1JE2". An empty ConfigIndex would instead return the "0"/"1"
        /// flag of the same element.
        /// </summary>
        public string JscwCSXM1JEConfig(string ConfigIndex)
        {
            return this.GetCommonValue("JscwCSXM1JE", ConfigIndex);
        }

        public string JscwDwgczjConfig(string ConfigIndex)
        {
            return this.GetCommonValue("JscwDwgczj", ConfigIndex);
        }

        public string JscwGCZZJConfig(string ConfigIndex)
        {
            return this.GetCommonValue("JscwGCZZJ", ConfigIndex);
        }

        public string JscwJRGCLErrorConfig(string ConfigIndex)
        {
            return this.GetCommonValue("JscwJRGCLError", ConfigIndex);
        }

        public string JscwJRGJXErrorConfig(string ConfigIndex)
        {
            return this.GetCommonValue("JscwJRGJXError", ConfigIndex);
        }

        public string JscwJRGRGErrorConfig(string ConfigIndex)
        {
            return this.GetCommonValue("JscwJRGRGError", ConfigIndex);
        }

        public string JscwJRGXMFYZJErrorConfig(string ConfigIndex)
        {
            return this.GetCommonValue("JscwJRGXMFYZJError", ConfigIndex);
        }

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

        public string JscwZCBFUFXMQDJJBErrorConfig(string ConfigIndex)
        {
            return this.GetCommonValue("JscwZCBFUFXMQDJJBError", ConfigIndex);
        }

        /// <summary>
        /// Reads the flag of the same element that JscwCSXM1JEConfig reads queries from. The two
        /// are cached under different keys because the index is empty here.
        /// </summary>
        public bool JscwCSXM1JE
        {
            get
            {
                return (this.GetCommonValue("JscwCSXM1JE", "") == "1");
            }
        }

        public bool JscwCszgjError
        {
            get
            {
                return (this.GetCommonValue("JscwCszgjError", "") == "1");
            }
        }

        public bool JscwCSXM2HJ
        {
            get
            {
                return (this.GetCommonValue("JscwCSXM2HJ", "") == "1");
            }
        }

        public bool JscwCSXMZHDJ
        {
            get
            {
                return (this.GetCommonValue("JscwCSXMZHDJ", "") == "1");
            }
        }

        public bool JscwCSXMQDJJHJError
        {
            get
            {
                return (this.GetCommonValue("JscwCSXMQDJJHJError", "") == "1");
            }
        }

        public bool JscwDwgczj
        {
            get
            {
                return (this.GetCommonValue("JscwDwgczj", "") == "1");
            }
        }

        /// <summary>
        /// Uses GetCommonValue2, so this switch is false when the configuration has no JscwDXGC1
        /// element, unlike the GetCommonValue flags here, which default to true.
        /// </summary>
        public bool JscwDXGC1
        {
            get
            {
                return (this.GetCommonValue2("JscwDXGC1", "") == "1");
            }
        }

        /// <summary>
        /// Has the same missing-element default of false as JscwDXGC1.
        /// </summary>
        public bool JscwDXGC2
        {
            get
            {
                return (this.GetCommonValue2("JscwDXGC2", "") == "1");
            }
        }

        public bool JscwGCZZJ
        {
            get
            {
                return (this.GetCommonValue("JscwGCZZJ", "") == "1");
            }
        }

        public bool JscwJGCLHJ
        {
            get
            {
                return (this.GetCommonValue("JscwJGCLHJ", "") == "1");
            }
        }

        public bool JscwJRGCLError
        {
            get
            {
                return (this.GetCommonValue("JscwJRGCLError", "") == "1");
            }
        }

        public bool JscwJRGJXError
        {
            get
            {
                return (this.GetCommonValue("JscwJRGJXError", "") == "1");
            }
        }

        public bool JscwJRGRGError
        {
            get
            {
                return (this.GetCommonValue("JscwJRGRGError", "") == "1");
            }
        }

        public bool JscwJRGXMFYZJError
        {
            get
            {
                return (this.GetCommonValue("JscwJRGXMFYZJError", "") == "1");
            }
        }

        public bool JscwJRGXMHJ
        {
            get
            {
                return (this.GetCommonValue("JscwJRGXMHJ", "") == "1");
            }
        }

        public bool JscwQdzgjError
        {
            get
            {
                return (this.GetCommonValue("JscwQdzgjError", "") == "1");
            }
        }

        public bool JscwQDZHDJ
        {
            get
            {
                return (this.GetCommonValue("JscwQDZHDJ", "") == "1");
            }
        }

        public bool JscwQDZJ
        {
            get
            {
                return (this.GetCommonValue("JscwQDZJ", "") == "1");
            }
        }

        public bool JscwQTXMHJError
        {
            get
            {
                return (this.GetCommonValue("JscwQTXMHJError", "") == "1");
            }
        }

        public bool JscwValidCheck
        {
            get
            {
                return (this.GetCommonValue("JscwValidCheck", "") == "1");
            }
        }

        public bool JscwXMQDHJError
        {
            get
            {
                return (this.GetCommonValue("JscwXMQDHJError", "") == "1");
            }
        }

        public bool JscwZCBFUFXMQDJJBError
        {
            get
            {
                return (this.GetCommonValue("JscwZCBFUFXMQDJJBError", "") == "1");
            }
        }

        public bool JscwZGJCLHJ
        {
            get
            {
                return (this.GetCommonValue("JscwZGJCLHJ", "") == "1");
            }
        }

        /// <summary>
        /// Raw attribute text from the main configuration's CheckMethod node, or "" when that node
        /// is missing.
        /// </summary>
        public string MathCheckMothed
        {
            get
            {
                return this.GetNodeValue("/QingBiaoConfig/JscwValidCheck/CheckMethod", "MathCheckMothed");
            }
        }

        /// <summary>
        /// decimal.Parse uses the current culture and throws FormatException on "", so the node,
        /// from MathCheckData.xml or the main configuration, must exist and hold a number. The
        /// string is cached, but it is parsed again on each read.
        /// </summary>
        public decimal MathCheckData
        {
            get
            {
                return decimal.Parse(this.GetNodeValue("/QingBiaoConfig/JscwValidCheck/CheckMethod", "MathCheckData"));
            }
        }

        public bool QingDanBJYZ
        {
            get
            {
                return (this.GetCommonValue("QingDanBJYZ", "") == "1");
            }
        }

        public bool QingDanBTCFError
        {
            get
            {
                return (this.GetCommonValue("QingDanBTCFError", "") == "1");
            }
        }

        public bool QingDanBTDwError
        {
            get
            {
                return (this.GetCommonValue("QingDanBTDwError", "") == "1");
            }
        }

        public bool QingDanBTMcError
        {
            get
            {
                return (this.GetCommonValue("QingDanBTMcError", "") == "1");
            }
        }

        public bool QingDanBTSlError
        {
            get
            {
                return (this.GetCommonValue("QingDanBTSlError", "") == "1");
            }
        }

        /// <summary>
        /// Read through GetCommonValue2, so a configuration without this element turns the check
        /// off.
        /// </summary>
        public bool QingDanBTValidCheck
        {
            get
            {
                return (this.GetCommonValue2("QingDanBTValidCheck", "") == "1");
            }
        }

        public bool QingDanCFError
        {
            get
            {
                return (this.GetCommonValue("QingDanCFError", "") == "1");
            }
        }

        public bool QingDanDwError
        {
            get
            {
                return (this.GetCommonValue("QingDanDwError", "") == "1");
            }
        }

        public bool QingDanMcError
        {
            get
            {
                return (this.GetCommonValue("QingDanMcError", "") == "1");
            }
        }

        public bool QingDanSlError
        {
            get
            {
                return (this.GetCommonValue("QingDanSlError", "") == "1");
            }
        }

        public bool QingDanValidCheck
        {
            get
            {
                return (this.GetCommonValue("QingDanValidCheck", "") == "1");
            }
        }

        public bool QingDanXMTZError
        {
            get
            {
                return (this.GetCommonValue("QingDanXMTZError", "") == "1");
            }
        }

        public bool QueCsxm1
        {
            get
            {
                return (this.GetCommonValue("QueCsxm1", "") == "1");
            }
        }

        public bool QueCsxm2
        {
            get
            {
                return (this.GetCommonValue("QueCsxm2", "") == "1");
            }
        }

        public bool QueQingDan
        {
            get
            {
                return (this.GetCommonValue("QueQingDan", "") == "1");
            }
        }

        public bool QueQingDanBT
        {
            get
            {
                return (this.GetCommonValue("QueQingDanBT", "") == "1");
            }
        }

        public bool QuFeiCheck
        {
            get
            {
                return (this.GetCommonValue("QuFeiCheck", "") == "1");
            }
        }

        public bool QtxmValidCheck
        {
            get
            {
                return (this.GetCommonValue("QtxmValidCheck", "") == "1");
            }
        }

        public bool QtxmZLJEError
        {
            get
            {
                return (this.GetCommonValue("QtxmZLJEError", "") == "1");
            }
        }

        /// <summary>
        /// Query text for the QtxmZLJEError element. With IsAccess set, it comes back already
        /// rewritten for != and the charindex form.
        /// </summary>
        public string QtxmZLJEErrorConfig(string ConfigIndex)
        {
            return this.GetCommonValue("QtxmZLJEError", ConfigIndex);
        }

        public bool QtxmZYGCZGJError
        {
            get
            {
                return (this.GetCommonValue("QtxmZYGCZGJError", "") == "1");
            }
        }

        public string QtxmZYGCZGJErrorConfig(string ConfigIndex)
        {
            return this.GetCommonValue("QtxmZYGCZGJError", ConfigIndex);
        }

        /// <summary>
        /// The Zgcl flags follow the usual GetCommonValue rule: true unless the element has an IsDo
        /// attribute whose value is not "1".
        /// </summary>
        public bool ZgclCFError
        {
            get
            {
                return (this.GetCommonValue("ZgclCFError", "") == "1");
            }
        }

        public bool ZgclDJError
        {
            get
            {
                return (this.GetCommonValue("ZgclDJError", "") == "1");
            }
        }

        public bool ZgclDuoXiang
        {
            get
            {
                return (this.GetCommonValue("ZgclDuoXiang", "") == "1");
            }
        }

        public bool ZgclDWError
        {
            get
            {
                return (this.GetCommonValue("ZgclDWError", "") == "1");
            }
        }

        public bool ZgclGEXHError
        {
            get
            {
                return (this.GetCommonValue("ZgclGEXHError", "") == "1");
            }
        }

        public bool ZgclMcError
        {
            get
            {
                return (this.GetCommonValue("ZgclMcError", "") == "1");
            }
        }

        public bool ZgclQueXiang
        {
            get
            {
                return (this.GetCommonValue("ZgclQueXiang", "") == "1");
            }
        }

        public bool ZgclValidCheck
        {
            get
            {
                return (this.GetCommonValue("ZgclValidCheck", "") == "1");
            }
        }

        public bool ZljeCFError
        {
            get
            {
                return (this.GetCommonValue("ZljeCFError", "") == "1");
            }
        }

        public bool ZljeDWError
        {
            get
            {
                return (this.GetCommonValue("ZljeDWError", "") == "1");
            }
        }

        public bool ZljeDXError
        {
            get
            {
                return (this.GetCommonValue("ZljeDXError", "") == "1");
            }
        }

        public bool ZljeJEError
        {
            get
            {
                return (this.GetCommonValue("ZljeJEError", "") == "1");
            }
        }

        public bool ZljeMcError
        {
            get
            {
                return (this.GetCommonValue("ZljeMcError", "") == "1");
            }
        }

        public bool ZljeQXError
        {
            get
            {
                return (this.GetCommonValue("ZljeQXError", "") == "1");
            }
        }

        public bool ZljeValidCheck
        {
            get
            {
                return (this.GetCommonValue("ZljeValidCheck", "") == "1");
            }
        }

        /// <summary>
        /// The Zygczgj flags follow the same rule. Each property reads its own element name, so an
        /// element renamed in the XML is no longer found and its switch reads as true.
        /// </summary>
        public bool ZygczgjCFError
        {
            get
            {
                return (this.GetCommonValue("ZygczgjCFError", "") == "1");
            }
        }

        public bool ZygczgjDuoXiang
        {
            get
            {
                return (this.GetCommonValue("ZygczgjDuoXiang", "") == "1");
            }
        }

        public bool ZygczgjGCMRError
        {
            get
            {
                return (this.GetCommonValue("ZygczgjGCMRError", "") == "1");
            }
        }

        public bool ZygczgjJEError
        {
            get
            {
                return (this.GetCommonValue("ZygczgjJEError", "") == "1");
            }
        }

        public bool ZygczgjMCError
        {
            get
            {
                return (this.GetCommonValue("ZygczgjMCError", "") == "1");
            }
        }

        public bool ZygczgjQueXiang
        {
            get
            {
                return (this.GetCommonValue("ZygczgjQueXiang", "") == "1");
            }
        }

        public bool ZygczgjValidCheck
        {
            get
            {
                return (this.GetCommonValue("ZygczgjValidCheck", "") == "1");
            }
        }
    }
}
