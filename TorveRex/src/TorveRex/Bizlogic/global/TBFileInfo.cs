/*
 * Opens a bid file, which is either a zip archive (first two bytes "PK") or a plain XML file,
 * loads its XiangMuInfo document and reads the project attributes from it. Extracted files go into
 * a working folder, TmpPath. InitTBInfo must run before SeparateTBFile, GetTBFileTender and
 * GetTBNetFileInfo, because they read the xDoc it loads. SepEconFile and SeparateZSFile work only
 * on the path passed to them. Close, which the finalizer also calls, deletes TmpPath and
 * everything in it.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using TorveRex.Bizlogic.Common;
using AlvorioWinLib.Common;
using TorveRex.Bizlogic.Base64Encoding.FilesEncoding;

namespace TorveRex.Bizlogic.global
{
    public class TBFileInfo
    {
        /// <summary>
        /// Working folder for all extraction under this instance. Close deletes it recursively, so
        /// do not point it at a folder holding other data.
        /// </summary>
        public string TmpPath = "";
        /// <summary>
        /// Set by InitTBInfo. For a zip it is TmpPath plus "\BiaoShu\" with a trailing separator;
        /// for plain XML it is TmpPath itself, with no trailing separator.
        /// </summary>
        public string BiaoShuPath = "";
        /// <summary>
        /// These backing fields are filled only by InitTBInfo. They stay null until it runs, or
        /// when the document root is not XiangMuInfo.
        /// </summary>
        protected string m_XiangMuMC;
        protected string m_BiaoDuanBM;
        protected string m_BiaoDuanMC;
        protected string m_ZhaoBiaoDL;
        protected string m_JianSheDW;
        protected string m_TBDW;

        //XML文档
        protected XmlDocument xDoc;

        /// <summary>
        /// 项目名称
        /// </summary>
        public string XiangMuMC
        {
            get { return this.m_XiangMuMC; }
        }

        /// <summary>
        /// 标段编码
        /// </summary>
        public string BiaoDuanBM
        {
            get { return this.m_BiaoDuanBM; }
        }

        /// <summary>
        /// 标段名称
        /// </summary>
        public string BiaoDuanMC
        {
            get { return this.m_BiaoDuanMC; }
        }

        /// <summary>
        /// 招标代理
        /// </summary>
        public string ZhaoBiaoDL
        {
            get { return this.m_ZhaoBiaoDL; }
        }

        /// <summary>
        /// 建设单位
        /// </summary>
        public string JianSheDW
        {
            get { return this.m_JianSheDW; }
        }
        /// <summary>
        /// 投标单位
        /// </summary>
        public string TBDW
        {
            get { return this.m_TBDW; }
        }


        public TBFileInfo()
        {
        }

        /// <summary>
        /// 类析构函数
        /// </summary>
        ~TBFileInfo()
        {
            // Once the object is collected, the working folder is removed even if Close was never
            // called. Close swallows its own errors, so the finalizer cannot throw.
            this.Close();
        }

        /// <summary>
        /// 创建实例
        /// </summary>
        /// <param name="Area">所属区域</param>
        /// <param name="TmpPath">临时目录</param>
        /// <returns></returns>
        public static TBFileInfo CreateInstance(string Area, string TmpPath)
        {
            // Area is not used; this gives the same result as the one-argument constructor.
            return new TBFileInfo(TmpPath);
        }

        public TBFileInfo(string TmpPath)
        {
             this.TmpPath = TmpPath;
            if (string.IsNullOrEmpty(this.TmpPath))
            {
                // With no path given, a new GUID-named subfolder under FileTemp beside the
                // executable is created. A path that is passed in is used as is and not created
                // here.
                this.TmpPath = Path.Combine(Application.StartupPath + @"\FileTemp", Guid.NewGuid().ToString());
                Directory.CreateDirectory(this.TmpPath);
            
            }
        }

      

        /// <summary>
        /// 关闭连接
        /// </summary>
        public void Close()
        {
            // Every exception, such as a locked file, is swallowed, so Close never throws and may
            // leave the folder partly deleted.
            try
            {
                if (Directory.Exists(TmpPath))
                {
                    Directory.Delete(TmpPath, true);
                }

            }
            catch
            { }
        }

        /// <summary>
        /// 初始化投标文件中的信息
        /// </summary>
        /// <param name="Filepath">投标文件路径</param>
        public  virtual void InitTBInfo(string Filepath) 
        {
            // Only the first two bytes are read to spot the zip signature. If the file is shorter
            // than two bytes, the array stays zero and the XML branch is taken.
            FileStream FSread = File.OpenRead(Filepath);
            Byte[] firstbytes = new Byte[2];
            FSread.Read(firstbytes, 0, 2);
            FSread.Close();
            //为压缩文件
            if (firstbytes[0] == 'P' && firstbytes[1] == 'K')
            {
                ZipFile zFile = new ZipFile();
                // The archive must hold TB.xml at its root. Otherwise the Load call below throws
                // because the file is missing.
                zFile.UnZipFile(Filepath, TmpPath, "");
                //解压后查找TB.XML文件
                xDoc = new XmlDocument();
                // With a null resolver, external DTDs and entities referenced by the file are not
                // fetched.
                xDoc.XmlResolver = null;
                xDoc.Load(Path.Combine(this.TmpPath, "TB.xml"));

                BiaoShuPath = TmpPath + @"\BiaoShu\";

            }
            //为XML文件
            else
            {
                xDoc = new XmlDocument();
                xDoc.XmlResolver = null;
                xDoc.Load(Filepath);

                BiaoShuPath = TmpPath;
            }
            // If the root is not XiangMuInfo, the method returns with xDoc and BiaoShuPath set but
            // every property still null.
            XmlNode xTBXiangMuNode = xDoc.SelectSingleNode("/XiangMuInfo");
            if (xTBXiangMuNode == null)
            {
                return;
            }
            // These five attributes are required; a missing one throws NullReferenceException.
            // Only TBDW is optional.
            this.m_XiangMuMC = xTBXiangMuNode.Attributes["XiangMuMC"].Value;
            this.m_BiaoDuanBM = xTBXiangMuNode.Attributes["BiaoDuanBM"].Value;
            this.m_BiaoDuanMC = xTBXiangMuNode.Attributes["BiaoDuanMC"].Value;
            this.m_ZhaoBiaoDL = xTBXiangMuNode.Attributes["ZhaoBiaoDL"].Value;
            this.m_JianSheDW = xTBXiangMuNode.Attributes["JianSheDW"].Value;

            if (xTBXiangMuNode.Attributes["TBDW"]!=null)
            {
                this.m_TBDW = xTBXiangMuNode.Attributes["TBDW"].Value;
            }
        }


        /// <summary>
        /// 分离投标文件的整体zip压缩文件
        /// </summary>
        public void SeparateTBFile()
        {
            // Searches the whole tree below the root for the first TBFileContent, whose inner text
            // is a base64 zip. xDoc is null unless InitTBInfo ran first.
            XmlNode xNode = xDoc.DocumentElement.SelectSingleNode("descendant::TBFileContent");
            if (xNode != null)
            {
                //分离整体包
                byte[] doc = Convert.FromBase64String(xNode.InnerXml);

                //生成文件
                string zbFileName = "zb.zip";
                // Overwrites zb.zip on each call.
                File.WriteAllBytes(Path.Combine(TmpPath, zbFileName), doc);

                //生成文件夹
                if (Directory.Exists(Path.Combine(TmpPath, "ZB")))
                {
                    // Removes any earlier ZB folder, so files from a previous extraction do not
                    // mix with the new ones.
                    Directory.Delete(Path.Combine(TmpPath, "ZB"), true);
                }
                ZipFile zFile = new ZipFile();
                zFile.UnZipFile(Path.Combine(TmpPath, zbFileName), Path.Combine(TmpPath, "ZB"), "");
            }
        }


        //分割文件
        public XmlDocument SepEconFile(string TBFilePath)
        {
            // This local document hides the xDoc field, which is left unchanged.
            XmlDocument xDoc = new XmlDocument();
            xDoc.XmlResolver = null;
            xDoc.Load(TBFilePath);

            // ChildNodes is live, so removing a node shifts the later ones down and i-- re-checks
            // the same index. For example, with [A, BiaoShu, BiaoShu, B], removing at i=1 moves
            // the second BiaoShu to index 1. Without the decrement it would be skipped.
            XmlNodeList xList = xDoc.SelectSingleNode("XiangMuInfo").ChildNodes;
            for (int i = 0; i < xList.Count; i++)
            {
                XmlNode xNode = xList[i];
                if (xNode.Name == "BiaoShu")
                {
                    xNode.ParentNode.RemoveChild(xNode);
                    i--;
                }
            }
            return xDoc;
        }

        /// <summary>
        /// 获取投标文件内容
        /// </summary>
        /// <returns></returns>
        public DataView GetTBFileTender()
        {                   
            // Builds one row per TBFiles element; this needs xDoc loaded by InitTBInfo.
            XmlNodeList xTBFilesLst = xDoc.SelectNodes("/XiangMuInfo/BiaoShu/TBFiles");

            DataTable dt=new DataTable();
            dt.Columns.Add("FileName");
            dt.Columns.Add("BinFile",typeof(Byte[]));
            dt.Columns.Add("FileType");
            dt.Columns.Add("FileLx");
            dt.Columns.Add("FileCatalog");
            dt.Columns.Add("TBFileLx");
            dt.Columns.Add("TenderName");
            DataView dv = dt.DefaultView;

            DataRow dr;
            foreach (XmlNode xNode in xTBFilesLst)
            {
                dr = dv.Table.NewRow();
                dr["FileName"] = xNode.Attributes["FileName"].Value;
                if (xNode.Attributes["BinFile"] != null)
                {
                    // Decodes the base64 attribute into bytes. When the attribute is missing, the
                    // cell stays DBNull, as TenderName does.
                    dr["BinFile"] = Convert.FromBase64String(xNode.Attributes["BinFile"].InnerText);
                }
                dr["FileType"] = xNode.Attributes["FileType"].Value;
                // FileLx and TBFileLx are both filled from the TBFileLx attribute. FileName,
                // FileType and FileCatalog are required.
                dr["FileLx"] = xNode.Attributes["TBFileLx"].Value;
                dr["FileCatalog"] = xNode.Attributes["FileCatalog"].Value;
                dr["TBFileLx"] = xNode.Attributes["TBFileLx"].Value;
                if (xNode.Attributes["TenderName"] != null)
                {
                    dr["TenderName"] = xNode.Attributes["TenderName"].Value;
                }
                dv.Table.Rows.Add(dr);
            }
            // Marks every row Unchanged, so later edits by callers show up in RowState.
            dv.Table.AcceptChanges();
            return dv;
        }


        /// <summary>
        /// 分离资审文件
        /// </summary>
        /// <param name="Filepath">资审文件地址</param>
        public string SeparateZSFile(string Filepath)
        {
            try
            {
                // This folder is separate from TmpPath, so Close does not delete it.
                string TmpZhenZhu = Path.Combine(Application.StartupPath, "FileTemp", Guid.NewGuid().ToString());
                Directory.CreateDirectory(TmpZhenZhu);

                string zsTmp = "zs.tmp";
                string zsZip = "zs.zip";
                FileStream FS = File.Open(Path.Combine(TmpZhenZhu, zsTmp), FileMode.Create);
                // Reads the XML as a stream, so the large base64 text is handled in chunks rather
                // than loaded as one document.
                XmlReader xReader = XmlReader.Create(Filepath);
                while (xReader.Read())
                {
                    if (xReader.NodeType == XmlNodeType.Element)
                    {
                        if (xReader.Name == "Cryptograph")
                        {
                            // Moves onto the text inside Cryptograph, which ReadValueChunk then
                            // reads 1000 characters at a time. Text from every Cryptograph element
                            // is appended to the same file.
                            xReader.Read();
                            int olen;
                            char[] UpInfo = new char[1000];
                            byte TmpByte;
                            while ((olen = xReader.ReadValueChunk(UpInfo, 0, 1000)) > 0)
                            {
                                for (int i = 0; i < olen; i++)
                                {
                                    // Each character becomes one byte; Convert.ToByte throws for
                                    // characters above 255. Only spaces (32) are dropped, while
                                    // line breaks and other whitespace are written through.
                                    TmpByte = Convert.ToByte(UpInfo[i]);
                                    if (TmpByte != 32)
                                    {
                                        FS.WriteByte(TmpByte);
                                    }
                                }
                            }
                        
                        }
                    }
                }
                FS.Close();
                xReader.Close();

                // Decodes the collected base64 text in zs.tmp into zs.zip.
                FilesBase64Decoder fb = new FilesBase64Decoder(Path.Combine(TmpZhenZhu, zsTmp), Path.Combine(TmpZhenZhu, zsZip));
                fb.Decode();
                Filepath = Path.Combine(TmpZhenZhu, zsZip);

            }
            catch
            {
               // On any failure a message is shown and the method returns the input path
               // unchanged.
               MsgBox.ShowInformation("查看资审文件出错，请联系客服人员！");
            }
            // On success this is the path of the decoded zs.zip; otherwise it is the original
            // file.
            return Filepath;


        }

        public DataView GetTBNetFileInfo()
        {
            // Makes one row per TBNetFileBT child, repeating its parent TBDWInfo's DWGuid and
            // DWName on each row. A TBDWInfo with no such children adds no rows, and every
            // attribute read here is required.
            XmlNodeList xTBFilesLst = xDoc.SelectNodes("/XiangMuInfo/BiaoShu/TBNetFileInfo/TBDWInfo");
            DataTable dt = new DataTable();
            dt.Columns.Add("DWGuid");
            dt.Columns.Add("DWName");
            dt.Columns.Add("ZLLX");
            dt.Columns.Add("ZLMC");
            dt.Columns.Add("Name");
            dt.Columns.Add("NameGuid");
            dt.Columns.Add("Xh");
            DataView dv = dt.DefaultView;

            foreach (XmlNode xNode in xTBFilesLst)
            {
                string DWGuid = xNode.Attributes["DWGuid"].Value;
                string DWName = xNode.Attributes["DWName"].Value;
                XmlNodeList fileList = xNode.SelectNodes("TBNetFileBT");
                foreach (XmlNode xFileNode in fileList)
                {
                    DataRow dr = dv.Table.NewRow();
                    dr["DWGuid"] = DWGuid;
                    dr["DWName"] = DWName;
                    dr["ZLLX"] = xFileNode.Attributes["ZLLX"].Value;
                    dr["ZLMC"] = xFileNode.Attributes["ZLMC"].Value;
                    dr["Name"] = xFileNode.Attributes["Name"].Value;
                    dr["NameGuid"] = xFileNode.Attributes["NameGuid"].Value;
                    dr["Xh"] = xFileNode.Attributes["Xh"].Value;
                    dv.Table.Rows.Add(dr);
                }
            }
            dv.Table.AcceptChanges();
            return dv;
        }

    
    }
}
