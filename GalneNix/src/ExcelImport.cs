using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.IO;
using GalneNix.Bizlogic;
using GalneNix.Component;
using Alvorio.CtlSkin;
using GalneNix.Common;
using GalneNix.DataReExcel;
using System.Configuration;

namespace GalneNix
{
    public class ExcelImport : Alvorio.CtlSkin.PopupBaseForm
    {
        System.Data.DataTable data;
    
        DataView tableInfo = null;
        DataView HeaderTbl = null;
        
        public ExcelImport()
        {
            InitializeComponent();
            dataGridView1.SetDefaultStyle();
            epDataGridView1.SetDefaultStyle();
        }

        string _Dqinfo;
        public string DQInfo
        {
            get { return _Dqinfo; }
            set { _Dqinfo = value; }
        }

        string _ProjectType;
        public string ProjectType
        {
            get { return _ProjectType; }
            set { _ProjectType = value; }
        }

        string _TableGuid;
        public string TableGuid
        {
            get { return _TableGuid; }
            set { _TableGuid = value; }
        }

        string _ExcelPath;
        public string ExcelPath
        {
            get { return _ExcelPath; }
            set { _ExcelPath = value; }
        }

        string _CanTId;
        public string DanWeiGCNo
        {
            get { return _CanTId; }
            set { _CanTId = value; }
        }

        string _DanWeiGCName;
        public string DanWeiGCName
        {
            get { return _DanWeiGCName; }
            set { _DanWeiGCName = value; }
        }

        string _Showtype;
        public string ShowType
        {
            get { return _Showtype; }
            set { _Showtype = value; }
        }

        string _PDFPath;
        public string PDFPath
        {
            get { return _PDFPath; }
            set { _PDFPath = value; }
        }

        public virtual void Form_ExcelImport_Load(object sender, EventArgs e)
        {
            InitForm();
            
             FillData();
        }

        public virtual void InitForm()
        {
            tableInfo = ConvertContext.Instance.GetTableInfo(TableGuid);
            HeaderTbl = ConvertContext.Instance.GetTableHeaderInfo(TableGuid);


            string tableName = tableInfo[0]["TableName"].ToString();
            this.Text = lblTitle.Text = tableName;

            DataView dv = ConvertContext.Instance.GetBiaoDuanInfo();
            label2.Text = "标段名称：" + dv[0]["BiaoDuanName"];
            label3.Text ="标段编号："+ dv[0]["BiaoDuanNo"];

            

            if (HeaderTbl !=null && HeaderTbl.Count > 0)
            {
                ShowType = "2";
            }
            else
            {
                ShowType = "1";
            }

            #region  下拉框数据
            if (ShowType == "2")
            {
                System.Data.DataTable dtComboBox = new System.Data.DataTable();
                dtComboBox.Columns.Add("Key");
                dtComboBox.Columns.Add("Value");

                string[] Value = tableInfo[0]["ListText"].ToString().Split(',');
                string[] Key = tableInfo[0]["ListLb"].ToString().Split(',');

                for (int i = 0; i < Value.Length; i++)
                {
                    DataRow row = dtComboBox.NewRow();
                    row["Key"] = Key[i];
                    row["Value"] = Value[i];
                    dtComboBox.Rows.Add(row);
                }

                dataGridViewComboBoxColumn1.DataPropertyName = "FF";
                dataGridViewComboBoxColumn1.DisplayMember = "Value";
                dataGridViewComboBoxColumn1.ValueMember = "Key";
                dataGridViewComboBoxColumn1.DataSource = dtComboBox;


                HeaderTbl.RowFilter = "Row=1 and ShowLength >0";
                int dataWidth = 0;
                HeaderTbl.Sort = "CellOrderNum";
                foreach (DataRowView drv in HeaderTbl)
                {
                    DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();
                    col.HeaderText = drv["CellName"].ToString();

                    col.DataPropertyName = "F" + drv["Col"].ToString();
                    col.Width = int.Parse(drv["ShowLength"].ToString());
                    dataWidth += col.Width;
                    col.ReadOnly = true;


                    col.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
                    col.DefaultCellStyle.SelectionBackColor = Color.FromArgb(255, 255, 192);
                    col.DefaultCellStyle.SelectionForeColor = Color.Black;

                    if (drv["FieldAlign"] as string == "1") col.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    else if (drv["FieldAlign"] as string == "2") col.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                    else col.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;

                    dataGridView1.Columns.Add(col);
                }
                dataGridView1.Width = dataWidth;
                dataGridView1.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;

                HeaderTbl.RowFilter = "ShowLength >0";
                if (HeaderTbl.Count > dataGridView1.ColumnCount)
                {
                    int headHeight = panHeader.Height;
                    panHeader.Height = 2 * headHeight;
                    panel1.Top += headHeight;
                    panel1.Height -= headHeight;
                    this.Height += headHeight;
                }
            }
            else
            {
                FileShowCtl ctl = new FileShowCtl();
                ctl.Dock = DockStyle.Fill;
                panHeader.Controls.Add(ctl);
                panHeader.Paint -= new PaintEventHandler(panHeader_Paint);
                
                panHeader.Height += panel1.Height;
                this.Controls.Remove(panel1);
            }

            #endregion
        }

        public virtual bool  ImportExcel(bool IsAutoImport)
        {
            if (IsAutoImport) 
            {
                InitForm();
                FillData(); 
                btnImport_Click(this, EventArgs.Empty);
                return true; 
            }
            if (this.ShowDialog() == DialogResult.OK)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 加载Excel数据
        /// </summary>
        public virtual void FillData()
        {
            ReadExcel readExcle = new ReadExcel();
            

            System.Data.DataTable dtValue = readExcle.GetAllSheets(ExcelPath);
            
            object sel = comboBox1.SelectedItem;

            if (comboBox1.Items.Count == 0)
            {
              
                foreach (DataRow row in dtValue.Rows)
                {
                    var tableName = row["TABLE_NAME"].ToString().TrimEnd('\'').TrimStart('\'');
                    if (tableName.EndsWith("$"))
                    {
                        if(ShowType == "2")
                        {
                            if(!tableName.Contains("{PDF}"))
                            {
                                comboBox1.Items.Add(tableName.Remove(tableName.Length-1));
                            }
                        }
                        else
                        {
                            if (tableName.Contains("{PDF}"))
                            {
                                comboBox1.Items.Add(tableName.Remove(tableName.Length-1));
                            }
                      
                        }    
                        
                    }
                }

                comboBox1.SelectedItem = sel;

                if (comboBox1.Items.Count > 0 && comboBox1.SelectedIndex == -1)
                {
                    comboBox1.SelectedItem = lblTitle.Text;
                }

                if (comboBox1.Items.Count > 0 && comboBox1.SelectedIndex == -1)
                {
                    comboBox1.SelectedItem = lblTitle.Text+"{PDF}";
                }

                if (comboBox1.Items.Count > 0 && comboBox1.SelectedIndex == -1) comboBox1.SelectedIndex = 0;
            }

            if (ShowType == "2")
            {
                
                var tablename = tableInfo[0]["SaveDateTable"].ToString();
                var LX = tableInfo[0]["Where"].ToString();
                
               string[] ExceptionArray = { "100", "200", "300", "400", "500", "600", "700"};
                
                ArrayList ar = new ArrayList();

                if (ProjectType == "2" && (tablename == "PingBiao_ZB_QingDanItem" || tablename == "PingBiao_TB_QingDanItem") && LX == "Xmbm='tb1'")
                {
                    foreach (DataRowView dr in dtValue.DefaultView)
                    {
                        var tablename1 = dr["TABLE_NAME"].ToString().TrimEnd('\'').TrimStart('\'');
                        tablename1 = tablename1.Remove(tablename1.Length - 1);

                        foreach (string str in ExceptionArray)
                        {
                            if (tablename1 == str)
                            {
                                ar.Add(tablename1);
                            }
                        }
                     
                        
                    }

                    data = Getexcel(ar);
                    data.Columns.Add("FF");
                    CheckData(data);
                }
                else if (comboBox1.SelectedItem != null)
                {
                    
                    System.Data.DataTable excelData = readExcle.ReadExcelFromFile(ExcelPath, comboBox1.SelectedItem.ToString());
                    excelData.Columns.Add("FF");

                    CheckData(excelData);

                    data = excelData;

                }

                dataGridView1.AutoGenerateColumns = false;
                dataGridView1.DataSource = data;
                epDataGridView1.CellValidated -= new DataGridViewCellEventHandler(epDataGridView1_CellValidated);
                epDataGridView1.AutoGenerateColumns = false;
                epDataGridView1.DataSource = data;
                epDataGridView1.CellValidated += new DataGridViewCellEventHandler(epDataGridView1_CellValidated);

                int height = 0;
                foreach (DataGridViewRow row in dataGridView1.Rows)
                    height += row.Height;
                dataGridView1.Height = height;
                epDataGridView1.Height = height;
            }
            else
            {
                var dir = Path.Combine(Application.StartupPath, "Tmp");
                if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);

                dir = Path.Combine(dir, Guid.NewGuid().ToString() + ".pdf");

                ConvertToPDF ToPDF = new ConvertToPDF();
                if (comboBox1.SelectedItem != null)  ToPDF.ConvertExcel2PDF(ExcelPath, dir, ConfigurationManager.AppSettings["PDFPrinterName"], comboBox1.SelectedItem.ToString());
                if (File.Exists(dir)) PDFPath = dir;
                else PDFPath = "";
                FileShowCtl ctl = panHeader.Controls[0] as FileShowCtl;
                if (!string.IsNullOrEmpty(PDFPath))
                    ctl.ShowFile(PDFPath, "1", true);
                else
                    ctl.FileClose();
            }

            ShowCalcInfo();
        }

        /// <summary>
        /// 合并读取多个工作表
        /// </summary>
        /// <returns></returns>
        public virtual System.Data.DataTable Getexcel(ArrayList TableNames)
        {
            System.Data.DataTable excelData = new System.Data.DataTable();
            ReadExcel readExcle = new ReadExcel();
           

              for (int i = 0; i < TableNames.Count; i++)
                {
               System.Data.DataTable excelData1 = readExcle.ReadExcelFromFile(ExcelPath, TableNames[i].ToString());
                    
                if (excelData.Rows.Count == 0)
                    {
                    excelData = excelData1;
                    }
                else
                {
                    object[] objRow = new object[excelData1.Columns.Count];
                    for (int j = 3; j < excelData1.Rows.Count; j++)
                        {
                        excelData1.Rows[j].ItemArray.CopyTo(objRow, 0);
                        excelData.Rows.Add(objRow);
                       }
                    }
                }
            return excelData;
        }

        

        /// <summary>
        /// 统计显示信息
        /// </summary>
        public virtual void ShowCalcInfo()
        {
            if (ShowType == "2")
            {
                int invalidCount = 0, validCount = 0;
                for (int i = 0; i < dataGridView1.Rows.Count; i++)
                {
                    string fvalue = (dataGridView1.Rows[i].DataBoundItem as DataRowView)["FF"].ToString();
                    if (fvalue == "-1")
                    {
                        invalidCount++;
                        dataGridView1.Rows[i].DefaultCellStyle.BackColor = Color.Pink;
                    }
                    else
                    {
                        validCount++;
                        dataGridView1.Rows[i].DefaultCellStyle.BackColor = Color.White;
                    }

                    epDataGridView1.Rows[i].Height = dataGridView1.Rows[i].Height;


                }
                lblInfo.Text = "记录总条数：" + validCount + "，其中" + invalidCount + "条无效行";
            }
            else lblInfo.Text = "";
        }

        /// <summary>
        /// 为了兼容以前导入的模板，这里重新检查数据，清理无效行
        /// </summary>
        /// <param name="dt"></param>
        public virtual void CheckData(System.Data.DataTable dt)
        {
            int beginRow = int.Parse(tableInfo[0]["StartField"].ToString());
            while (beginRow > 0)
            {
                dt.Rows.RemoveAt(0);
                beginRow--;
            }


            var tablename = tableInfo[0]["SaveDateTable"].ToString();
            var ModelName = tableInfo[0]["TableName"].ToString();
            var LX = tableInfo[0]["Where"].ToString();

            if (ProjectType == "1")
            {
                if (tablename == "PingBiao_ZB_QingDanItem" || tablename == "PingBiao_TB_QingDanItem")   //清单信息
                {
                    //项目编码
                    int XMBMCol = -1;
                    HeaderTbl.RowFilter = "";
                    for (int i = 0; i < HeaderTbl.Count; i++)
                    {
                        if (HeaderTbl[i]["CellName"].ToString() == "项目编码")
                        {
                            XMBMCol = int.Parse(HeaderTbl[i]["Col"].ToString());
                            break;
                        }
                    }

                    if (XMBMCol > -1)
                    {
                        string confirmMsg = "";
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            string XMbmValue = dt.Rows[i]["F" + XMBMCol].ToString();

                            if (XMbmValue.Length == 12 || XMbmValue.ToUpper().Contains("B") || XMbmValue.Contains("补"))
                            {
                                dt.Rows[i]["FF"] = 1;
                            }
                            else
                            {
                                if (XMbmValue.Length > 0) confirmMsg += "第" + (i + 1).ToString() + "行项目编码不为空，但由于编码不符合规范，将被识别为无效行，请确认！\n";
                                dt.Rows[i]["FF"] = -1;
                            }
                        }

                        if (!string.IsNullOrEmpty(confirmMsg)) MessageBox.Show(confirmMsg, "新点提示");
                    }

                }
                else if (tablename == "PingBiao_ZB_MeasureItem_Main" || tablename == "PingBiao_TB_Csxm1Mx")   //措施项目
                {
                    int XMCol = -1;
                    HeaderTbl.RowFilter = "";
                    for (int i = 0; i < HeaderTbl.Count; i++)
                    {
                        if (HeaderTbl[i]["CellName"].ToString() == "项目名称")
                        {
                            XMCol = int.Parse(HeaderTbl[i]["Col"].ToString());
                            break;
                        }
                    }

                    if (DQInfo == "39")
                    {
                        if (XMCol > -1)
                        {
                            for (int i = 0; i < dt.Rows.Count; i++)
                            {
                                string XMValue = dt.Rows[i]["F" + XMCol].ToString().Trim();

                                if (XMValue.Contains("安全文明施工费")) dt.Rows[i]["FF"] = 1;
                                else if (XMValue.Contains("基本费")) dt.Rows[i]["FF"] = 1.1;
                                else if (XMValue.Contains("考评费")) dt.Rows[i]["FF"] = 1.2;
                                else if (XMValue.Contains("奖励费")) dt.Rows[i]["FF"] = 1.3;
                                else if (XMValue.Length > 0) dt.Rows[i]["FF"] = 0;
                                else dt.Rows[i]["FF"] = -1;
                            }
                        }
                    }
                    else
                    {
                        if (XMCol > -1)
                        {
                            for (int i = 0; i < dt.Rows.Count; i++)
                            {
                                string XMValue = dt.Rows[i]["F" + XMCol].ToString().Trim();

                                if (XMValue.Length > 0) dt.Rows[i]["FF"] = 1;
                                else dt.Rows[i]["FF"] = -1;
                            }
                        }
                    }
                }
                else if (tablename == "PingBiao_ZB_MeasureItem" || tablename == "PingBiao_TB_MeasureItem")       //措施项目
                {
                    int XMCol = -1;
                    HeaderTbl.RowFilter = "";
                    for (int i = 0; i < HeaderTbl.Count; i++)
                    {
                        if (HeaderTbl[i]["CellName"].ToString() == "项目名称")
                        {
                            XMCol = int.Parse(HeaderTbl[i]["Col"].ToString());
                            break;
                        }
                    }

                    if (XMCol > -1)
                    {
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            string XMValue = dt.Rows[i]["F" + XMCol].ToString().Trim();

                            if ((XMValue.Length > 0 && !XMValue.Contains("计") && !XMValue.Contains("投标人")) && !XMValue.Contains("belrevio")) dt.Rows[i]["FF"] = 1;
                            else dt.Rows[i]["FF"] = -1;
                        }
                    }
                }
                else if (tablename == "PingBiao_ZB_OtherItem" || tablename == "PingBiao_TB_OtherItem")   //其他项目
                {

                    //项目名称
                    int XMCol = -1;
                    HeaderTbl.RowFilter = "";
                    for (int i = 0; i < HeaderTbl.Count; i++)
                    {
                        if (HeaderTbl[i]["CellName"].ToString() == "项目名称")
                        {
                            XMCol = int.Parse(HeaderTbl[i]["Col"].ToString());
                            break;
                        }
                    }

                    if (XMCol > -1)
                    {
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            string XMValue = dt.Rows[i]["F" + XMCol].ToString().Trim();

                            if (XMValue.Length > 0 && !XMValue.Contains("投标人"))
                            {
                                if (XMValue.Contains("暂列金额")) dt.Rows[i]["FF"] = 1;
                                else if (XMValue.Contains("材料暂估价")) dt.Rows[i]["FF"] = 2.1;
                                else if (XMValue.Contains("专业工程暂估价")) dt.Rows[i]["FF"] = 2.2;
                                else if (XMValue.Contains("暂估价")) dt.Rows[i]["FF"] = 2;
                                else if (XMValue.Contains("计日工")) dt.Rows[i]["FF"] = 3;
                                else if (XMValue.Contains("总承包服务费")) dt.Rows[i]["FF"] = 4;
                                else if (XMValue.Contains("索赔与现场签证")) dt.Rows[i]["FF"] = 0;
                                else dt.Rows[i]["FF"] = -1;
                            }
                            else dt.Rows[i]["FF"] = -1;

                        }
                    }
                }

                // 暂列金额：
                if (tablename == "PingBiao_ZB_ZanLieJEMX" || tablename == "PingBiao_TB_ZanLieJEMX")
                {
                    int XMCol = -1;
                    HeaderTbl.RowFilter = "";
                    for (int i = 0; i < HeaderTbl.Count; i++)
                    {
                        if (HeaderTbl[i]["CellName"].ToString() == "项目名称")
                        {
                            XMCol = int.Parse(HeaderTbl[i]["Col"].ToString());
                            break;
                        }
                    }

                    if (XMCol > -1)
                    {
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            string XMValue = dt.Rows[i]["F" + XMCol].ToString().Trim();

                            if (XMValue.Length > 0 && XMValue != "合计") dt.Rows[i]["FF"] = 1;
                            else dt.Rows[i]["FF"] = -1;
                        }
                    }
                }

                
                //材料暂估价单价表
                if (tablename == "PingBiao_ZB_CaiLiaoZGMX" || tablename == "PingBiao_TB_CaiLiaoZGMX")
                {
                    int XMCol = -1;
                    HeaderTbl.RowFilter = "";
                    for (int i = 0; i < HeaderTbl.Count; i++)
                    {
                        if (HeaderTbl[i]["CellName"].ToString() == "材料名称" || HeaderTbl[i]["CellName"].ToString() == "材料名称、规格、型号")
                        {
                            XMCol = int.Parse(HeaderTbl[i]["Col"].ToString());
                            break;
                        }
                    }

                    if (XMCol > -1)
                    {
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            string XMValue = dt.Rows[i]["F" + XMCol].ToString().Trim();

                            if (XMValue.Length > 0) dt.Rows[i]["FF"] = 1;
                            else dt.Rows[i]["FF"] = -1;
                        }
                    }
                }

                //专业工程暂估价
                if (tablename == "PingBiao_ZB_ZhuanYeGCZGJ"||tablename=="PingBiao_TB_ZhuanYeGCZGJMX")
                {
                    int XMCol = -1;
                    HeaderTbl.RowFilter = "";
                    for (int i = 0; i < HeaderTbl.Count; i++)
                    {
                        if (HeaderTbl[i]["CellName"].ToString() == "序号" || HeaderTbl[i]["CellName"].ToString() == "工程名称")
                        {
                            XMCol = int.Parse(HeaderTbl[i]["Col"].ToString());
                            break;
                        }
                    }

                    if (XMCol > -1)
                    {
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            string XMValue = dt.Rows[i]["F" + XMCol].ToString().Trim();

                            if ((XMValue.Length > 0 && !XMValue.Contains("计")) && !XMValue.Contains("belrevio")) dt.Rows[i]["FF"] = 1;
                            else dt.Rows[i]["FF"] = -1;
                        }
                    }
                }

                //计日工单价表
                if (tablename == "PingBiao_ZB_JiRiGMX" || tablename == "PingBiao_TB_JiRiGMX")   //计日工单价表
                {
                    int XMCol = -1;
                    HeaderTbl.RowFilter = "";
                    for (int i = 0; i < HeaderTbl.Count; i++)
                    {
                        if (HeaderTbl[i]["CellName"].ToString() == "项目名称" || HeaderTbl[i]["CellName"].ToString()=="编号")
                        {
                            XMCol = int.Parse(HeaderTbl[i]["Col"].ToString());
                            break;
                        }
                    }

                    if (XMCol > -1)
                    {
                        if (DQInfo == "39")
                        {
                            int bhCol = -1;
                            for (int i = 0; i < HeaderTbl.Count; i++)
                            {
                                if (HeaderTbl[i]["CellName"].ToString() == "编号")
                                {
                                    bhCol = int.Parse(HeaderTbl[i]["Col"].ToString());
                                    break;
                                }
                            }
                            for (int i = 0; i < HeaderTbl.Count; i++)
                            {
                                if (HeaderTbl[i]["CellName"].ToString() == "项目名称")
                                {
                                    XMCol = int.Parse(HeaderTbl[i]["Col"].ToString());
                                    break;
                                }
                            }
                            int Index = -1;
                            for (int i = 0; i < dt.Rows.Count; i++)
                            {
                                string XMValue = dt.Rows[i]["F" + XMCol].ToString();

                                string xmbh = dt.Rows[i]["F" + bhCol].ToString().Replace(" ", "");

                                if (XMValue == "人工")
                                {
                                    Index = 1;
                                    dt.Rows[i]["FF"] = 4;
                                }
                                else if (XMValue == "材料")
                                {
                                    Index = 2;
                                    dt.Rows[i]["FF"] = 5;
                                }
                                else if (XMValue == "施工机械")
                                {
                                    Index = 3;
                                    dt.Rows[i]["FF"] = 6;
                                }
                                else if (xmbh.Contains("人工小计"))
                                {
                                    dt.Rows[i]["FF"] = 11;
                                }
                                else if (xmbh.Contains("材料小计"))
                                {
                                    dt.Rows[i]["FF"] = 8;
                                }
                                else if (xmbh.Contains("施工机械小计"))
                                {
                                    dt.Rows[i]["FF"] = 9;
                                }
                                else if (!string.IsNullOrEmpty(XMValue))
                                {
                                    dt.Rows[i]["FF"] = Index;
                                }
                                else dt.Rows[i]["FF"] = -1;
                            }
                        }
                        else
                        {
                            for (int i = 0; i < dt.Rows.Count; i++)
                            {
                                string XMValue = dt.Rows[i]["F" + XMCol].ToString().Trim();
                                string XMValue1 = XMValue.Replace(" ", "");

                                if (XMValue.Length > 0)
                                {
                                    if (XMValue == "人工") dt.Rows[i]["FF"] = 4;
                                    else if (XMValue == "材料") dt.Rows[i]["FF"] = 5;
                                    else if (XMValue == "施工机械") dt.Rows[i]["FF"] = 6;
                                    else if (XMValue == "其他类别") dt.Rows[i]["FF"] = 7;
                                    else if (XMValue == "人工小计" || XMValue1 == "人工小计") dt.Rows[i]["FF"] = 11;
                                    else if (XMValue == "材料小计" || XMValue1 == "材料小计") dt.Rows[i]["FF"] = 8;
                                    else if (XMValue == "施工机械小计" || XMValue1 == "施工机械小计") dt.Rows[i]["FF"] = 9;
                                    else if (XMValue == "合计" || XMValue == "总计") dt.Rows[i]["FF"]=13;
                                    else if (XMValue.Contains("人工"))dt.Rows[i]["FF"] = 1;
                                    else if (XMValue.Contains("材料"))dt.Rows[i]["FF"] = 2;
                                    else if (XMValue.Contains("机械")) dt.Rows[i]["FF"] = 3;
                                    else if (XMValue.Contains("其他类别")) dt.Rows[i]["FF"] = 11;
                                    else dt.Rows[i]["FF"] = -1;
                                }
                            }
                        }
                    }
                }

                //总承包服务费明细
                if (tablename == "PingBiao_ZB_ZongChengBFWFMX" || tablename == "PingBiao_TB_ZongChengBFWFMX")   //总承包服务费明细
                {
                    int XMCol = -1;
                    HeaderTbl.RowFilter = "";
                    for (int i = 0; i < HeaderTbl.Count; i++)
                    {
                        if (HeaderTbl[i]["CellName"].ToString() == "项目名称")
                        {
                            XMCol = int.Parse(HeaderTbl[i]["Col"].ToString());
                            break;
                        }
                    }

                    if (XMCol > -1)
                    {
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            string XMValue = dt.Rows[i]["F" + XMCol].ToString().Trim();
                            XMValue = XMValue.Replace(" ", "");
                            if (XMValue.Length > 0) dt.Rows[i]["FF"] = 1;
                            else dt.Rows[i]["FF"] = -1;
                        }
                    }
                }

                //规费、税金
                if (tablename == "PingBiao_TB_FeiYongWj" || tablename == "PingBiao_Eval_GuiFeiProjectSet")   //综合项目
                {
                    int XMCol = -1;
                    HeaderTbl.RowFilter = "";
                    for (int i = 0; i < HeaderTbl.Count; i++)
                    {
                        if (HeaderTbl[i]["CellName"].ToString() == "项目名称")
                        {
                            XMCol = int.Parse(HeaderTbl[i]["Col"].ToString());
                            break;
                        }
                    }

                    if (XMCol > -1)
                    {
                        if (DQInfo == "39")
                        {
                            for (int i = 0; i < dt.Rows.Count; i++)
                            {
                                string XMValue = dt.Rows[i]["F" + XMCol].ToString().Replace(" ", "");

                                if (XMValue == "规费") dt.Rows[i]["FF"] = "1";
                                else if (XMValue.Contains("工程排污费")) dt.Rows[i]["FF"] = "1.1";
                                else if (XMValue.Contains("安全生产监督费")) dt.Rows[i]["FF"] = "1.2";
                                else if (XMValue.Contains("社会保障费")) dt.Rows[i]["FF"] = "1.3";
                                else if (XMValue.Contains("养老保险费")) dt.Rows[i]["FF"] = "1.3.1";
                                else if (XMValue.Contains("失业保险费")) dt.Rows[i]["FF"] = "1.3.2";
                                else if (XMValue.Contains("医疗保险费")) dt.Rows[i]["FF"] = "1.3.3";
                                else if (XMValue.Contains("生育保险费")) dt.Rows[i]["FF"] = "1.3.4";
                                else if (XMValue.Contains("工伤保险费")) dt.Rows[i]["FF"] = "1.3.5";
                                else if (XMValue.Contains("住房公积金")) dt.Rows[i]["FF"] = "1.4";
                                else if (XMValue.Contains("税金")) dt.Rows[i]["FF"] = "2";
                                else if (XMValue.Contains("合计")) dt.Rows[i]["FF"] = "3";
                                else dt.Rows[i]["FF"] = -1;
                            }
                        }
                        else
                        {
                            for (int i = 0; i < dt.Rows.Count; i++)
                            {
                                string XMValue = dt.Rows[i]["F" + XMCol].ToString().Replace(" ", "");
                                if (!string.IsNullOrEmpty(XMValue)) dt.Rows[i]["FF"] = 1;
                                else dt.Rows[i]["FF"] = -1;
                            }
                        }
                    }
                }

                //加工材料
                if (tablename == "PingBiao_ZB_JiaGongCL")
                {
                    int XMCol = -1;
                    HeaderTbl.RowFilter = "";
                    for (int i = 0; i < HeaderTbl.Count; i++)
                    {
                        if (HeaderTbl[i]["CellName"].ToString() == "材料名称")
                        {
                            XMCol = int.Parse(HeaderTbl[i]["Col"].ToString());
                            break;
                        }
                    }

                    if (XMCol > -1)
                    {
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            string XMValue = dt.Rows[i]["F" + XMCol].ToString().Replace(" ", "");
                            if (!string.IsNullOrEmpty(XMValue)) dt.Rows[i]["FF"] = 1;
                            else dt.Rows[i]["FF"] = -1;
                        }
                    }
                }

                //报价文件
                if (tablename == "PingBiao_TB_FywjMx")   //综合项目
                {
                    int XMCol = -1;
                    HeaderTbl.RowFilter = "";
                    for (int i = 0; i < HeaderTbl.Count; i++)
                    {
                        if (HeaderTbl[i]["CellName"].ToString() == "汇总内容")
                        {
                            XMCol = int.Parse(HeaderTbl[i]["Col"].ToString());
                            break;
                        }
                    }

                    if (XMCol > -1)
                    {
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            string XMValue = dt.Rows[i]["F" + XMCol].ToString().Replace(" ", "");
                            if(XMCol>0) XMValue = dt.Rows[i]["F" + (XMCol - 1)].ToString().Replace(" ", "") + XMValue;
                            if (XMValue.Contains("belrevio") && XMValue.Contains("清单造价")) dt.Rows[i]["FF"] = -1;
                            else if (XMValue.Contains("分部分项")) dt.Rows[i]["FF"] = 1;
                            else if (XMValue.Contains("措施项目")) dt.Rows[i]["FF"] = 2;
                            else if (XMValue.Contains("其他")) dt.Rows[i]["FF"] = 3;
                            else if (XMValue.Contains("规费")) dt.Rows[i]["FF"] = 4;
                            else if (XMValue.Contains("税金")) dt.Rows[i]["FF"] = 5;
                            else if (XMValue.Contains("合计")) dt.Rows[i]["FF"] = 6;
                            else if (!string.IsNullOrEmpty(XMValue)) dt.Rows[i]["FF"] = 8;
                            else dt.Rows[i]["FF"] = -1;
                           
                        }
                    }
                }

                //分部分项人工、材料、设备
                if (tablename == "PingBiao_TB_FbrgyclMx"|| tablename == "PingBiao_TB_Resource")    
                {
                    int XMCol = -1;
                    HeaderTbl.RowFilter = "";
                    for (int i = 0; i < HeaderTbl.Count; i++)
                    {
                        if (HeaderTbl[i]["CellName"].ToString() == "材料名称")
                        {
                            XMCol = int.Parse(HeaderTbl[i]["Col"].ToString());
                            break;
                        }
                    }

                    if (XMCol > -1)
                    {
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            string XMValue = dt.Rows[i]["F" + XMCol].ToString().Replace(" ", "");
                            if (XMCol > 0) XMValue = dt.Rows[i]["F" + (XMCol - 1)].ToString().Replace(" ", "") + XMValue;
                            if (!string.IsNullOrEmpty(XMValue) && !XMValue.Contains("合计")) dt.Rows[i]["FF"] = 0;
                            else dt.Rows[i]["FF"] = -1;

                        }
                    }
                }
                   
            }
            else if (ProjectType == "2")
            {
                if (tablename == "PingBiao_ZB_QingDanItem_BiaoTi" || tablename == "PingBiao_TB_QdFb")
                {
                    int fhCol = GetColIndex("章次");
                    if (GalneNix.Bizlogic.ConvertContext.Instance.DQInfo == "13" || GalneNix.Bizlogic.ConvertContext.Instance.DQInfo == "97" || GalneNix.Bizlogic.ConvertContext.Instance.DQInfo == "30")
                    {
                        fhCol = GetColIndex("科目名称");
                    }
                    if (fhCol > -1)
                    {
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            string fhValue = dt.Rows[i]["F" + fhCol].ToString();
                            if (string.IsNullOrEmpty(fhValue))
                            {
                                dt.Rows[i]["FF"] = -1;
                            }
                            else if (fhValue.Contains("第")&fhValue.Contains("章") && fhValue.Contains("合计")) dt.Rows[i]["FF"] = "A";
                            else if (fhValue.Contains("暂估价合计")&&!fhValue.Contains("减去")) dt.Rows[i]["FF"] = "B";
                            else if (fhValue.Contains("暂估价合计")&&fhValue.Contains("减去")) dt.Rows[i]["FF"] = "C";
                            else if (fhValue.Contains("计日工合计")) dt.Rows[i]["FF"] = "D";
                            else if (fhValue.Contains("暂列金额")) dt.Rows[i]["FF"] = "E";
                            else if (fhValue.Contains("投标报价")) dt.Rows[i]["FF"] = "Z";
                            else dt.Rows[i]["FF"] = 0;
                        }
                    }
                }
                else if ((tablename == "PingBiao_ZB_QingDanItem" || tablename == "PingBiao_TB_QingDanItem") && LX == "Xmbm='tb1'") //清单信息
                {
                    int Xn_ZiCol = GetColIndex("子目号");
                    int Z_ZiCol = GetColIndex("子目名称");

                    string XJXH = "";
                    string XJXH2 = "";
                    dt.Columns.Add("Parent_Qdbm");
                    if (Xn_ZiCol > -1 && Z_ZiCol>-1)
                    {
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            string Xn_ZiValue = dt.Rows[i]["F" + Xn_ZiCol].ToString();
                            string Z_ZiValue = dt.Rows[i]["F" + Z_ZiCol].ToString();

                            if (!string.IsNullOrEmpty(Xn_ZiValue))
                            {
                                if (Xn_ZiValue.Contains("合计")|| Xn_ZiValue == "子目号")
                                {
                                    dt.Rows[i]["FF"] = -1;
                                }
                                else if (string.IsNullOrEmpty(Z_ZiValue))
                                {
                                    dt.Rows[i]["FF"] = 0;
                                    XJXH2 = dt.Rows[i]["F1"].ToString();
                                }
                                else
                                {
                                    if (Xn_ZiValue.Substring(0, 1) == "-")
                                    {
                                        dt.Rows[i]["FF"] = 2;
                                        dt.Rows[i]["Parent_Qdbm"] = XJXH;
                                    }
                                    else
                                    {
                                        dt.Rows[i]["FF"] = 1;
                                        XJXH = dt.Rows[i]["F1"].ToString();

                                        dt.Rows[i]["Parent_Qdbm"] = XJXH2;
                                    }
                                }
                            }
                            else
                            {
                                dt.Rows[i]["FF"] = -1;
                            }
                        }
                    }
                }
                else if ((tablename == "PingBiao_ZB_QingDanItem" || tablename == "PingBiao_TB_QingDanItem") && LX == "Xmbm='ZY'") //清单信息
                {
                    int XN = GetColIndex("序号");
                    int MC = GetColIndex("专业工程名称");

                    if (XN > -1 && MC>-1)
                    {
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            string XNValue = dt.Rows[i]["F" + XN].ToString();
                            string MCValue = dt.Rows[i]["F" + MC].ToString();

                            if (XNValue.Contains("合计")) dt.Rows[i]["FF"] = -1;
                            else if (XNValue == "序号")
                            {
                                dt.Rows[i]["FF"] = -1;
                            }
                            else if (!string.IsNullOrEmpty(XNValue) && !string.IsNullOrEmpty(MCValue))
                            {
                                dt.Rows[i]["FF"] = 1;
                            }
                            else
                            {
                                dt.Rows[i]["FF"] = -1;
                            }
                        }
                    }
                }
                else if (tablename == "PingBiao_ZB_JiRiGMX" || tablename == "PingBiao_TB_JiRiGMX")
                {
                    int bh = GetColIndex("编号");
                    int xmmc = GetColIndex("子目名称");
                    if (bh > -1)
                    {

                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            string bh_value = dt.Rows[i]["F" + bh].ToString();
                            string xmmc_value = dt.Rows[i]["F" + xmmc].ToString();

                            if ((ModelName.Contains("劳务")) && (!string.IsNullOrEmpty(bh_value)) && !string.IsNullOrEmpty(xmmc_value))
                                dt.Rows[i]["FF"] = 1;
                            else if ((ModelName.Contains("材料")) && (!string.IsNullOrEmpty(bh_value)) && !string.IsNullOrEmpty(xmmc_value))
                                dt.Rows[i]["FF"] = 2;
                            else if ((ModelName.Contains("机械")) && (!string.IsNullOrEmpty(bh_value)) && !string.IsNullOrEmpty(xmmc_value))
                                dt.Rows[i]["FF"] = 3;
                            else
                                dt.Rows[i]["FF"] = -1;
                        }
                    }
                }
                else if (tablename == "PingBiao_ZB_JiaGongCL" || tablename == "PingBiao_TB_FbrgyclMx")   //加工材料
                {
                    int Ordinal = GetColIndex("材料名称");
                    if (Ordinal > -1)
                    {
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            string Ordinalvalue = dt.Rows[i]["F" + Ordinal].ToString();
                            if (!string.IsNullOrEmpty(Ordinalvalue))
                            {
                                dt.Rows[i]["FF"] = 1;

                            }
                            else dt.Rows[i]["FF"] = -1;
                        }
                    }
                }
                else if (tablename == "PingBiao_ZB_ZhuanYeGCZGJ" || tablename == "PingBiao_TB_ZhuanYeGCZGJMX")   //专业工程暂估价表
                {
                    int Ordinal = GetColIndex("子目名称");
                    if (Ordinal > -1)
                    {
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            string Ordinalvalue = dt.Rows[i]["F" + Ordinal].ToString();
                            if (!string.IsNullOrEmpty(Ordinalvalue))
                            {
                                dt.Rows[i]["FF"] = 1;

                            }
                            else dt.Rows[i]["FF"] = -1;
                        }
                    }
                }
                else if ((tablename == "PingBiao_ZB_RcjhzMx"|| tablename == "PingBiao_TB_RcjhzMx") && LX == "Pblb='CL'") //材料、
                {
                    int Ordinal = GetColIndex("名称");
                    if (Ordinal > -1)
                    {
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            string Ordinalvalue = dt.Rows[i]["F" + Ordinal].ToString();
                            if (!string.IsNullOrEmpty(Ordinalvalue))
                            {
                                dt.Rows[i]["FF"] = 2;

                            }
                            else dt.Rows[i]["FF"] = -1;
                        }
                    }
                }
                else if ((tablename == "PingBiao_ZB_RcjhzMx" || tablename == "PingBiao_TB_RcjhzMx") && LX == "Pblb='RCJ'") //人材机
                {
                    int cag_sys = GetColIndex("名称");
                    int cag_sys_DW = GetColIndex("单位");

                    if (cag_sys > -1 && cag_sys_DW>-1)
                    {
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            string rcjfy_sysvalue = dt.Rows[i]["F" + cag_sys].ToString();
                            string rcjfy_sysvalue_dw = dt.Rows[i]["F" + cag_sys_DW].ToString();
                            if (!string.IsNullOrEmpty(rcjfy_sysvalue) && !string.IsNullOrEmpty(rcjfy_sysvalue_dw))
                            {
                                if (rcjfy_sysvalue_dw.Contains("工日"))
                                {
                                    dt.Rows[i]["FF"] = 1;
                                }
                                else if (rcjfy_sysvalue_dw.Contains("台班"))
                                {
                                    dt.Rows[i]["FF"] = 3;
                                }
                                else if (rcjfy_sysvalue.Contains("砼")|| rcjfy_sysvalue.Contains("混凝土"))
                                {
                                    dt.Rows[i]["FF"] = 4;
                                }
                                else if (rcjfy_sysvalue.Contains("设备暂估价"))
                                {
                                    dt.Rows[i]["FF"] = 5;
                                }
                                else dt.Rows[i]["FF"] = 2;
                            }
                            else dt.Rows[i]["FF"] = -1;
                        }
                    }
                }
                else if ((tablename == "PingBiao_ZB_RcjhzMx" || tablename == "PingBiao_TB_RcjhzMx") && LX == "Pblb='GC'") //工程分包
                {
                    int Ordinal = GetColIndex("名称");
                    if (Ordinal > -1)
                    {
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            string Ordinalvalue = dt.Rows[i]["F" + Ordinal].ToString();
                            if (!string.IsNullOrEmpty(Ordinalvalue))
                            {
                                dt.Rows[i]["FF"] = 5;
                            }
                            else dt.Rows[i]["FF"] = -1;
                        }
                    }
                }
            }
            else if(ProjectType=="3")
            {
                if (tablename == "PingBiao_TB_FywjMx")   //报价文件
                {
                    int xh = GetColIndex("序号");
                    int xmmc = GetColIndex("工程项目名称");
                    if (xh > -1 && xmmc > -1)
                    {
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            string xhValue = dt.Rows[i]["F" + xh].ToString();
                            string xmValue = dt.Rows[i]["F" + xmmc].ToString();
                            if (xhValue != "" && xmValue != "")
                            {
                                if (xmValue.Contains("分类分项"))
                                {
                                    dt.Rows[i]["FF"] = 1;
                                }
                                else if (xmValue.Contains("措施"))
                                {
                                    dt.Rows[i]["FF"] = 2;
                                }
                                else if (xmValue.Contains("其他"))
                                {
                                    dt.Rows[i]["FF"] = 3;
                                }
                                else if (xmValue.Contains("零星"))
                                {
                                    dt.Rows[i]["FF"] = 4;
                                }
                                else if (xmValue.Contains("税金"))
                                {
                                    dt.Rows[i]["FF"] = 5;
                                }
                                else if (xmValue.Contains("合计"))
                                {
                                    dt.Rows[i]["FF"] = 6;
                                }
                                else
                                {
                                    dt.Rows[i]["FF"] = 8;
                                }
                                if (xmValue.Contains("建筑工程分类分项"))
                                {
                                    dt.Rows[i]["FF"] = 1.1;
                                }
                                if (xmValue.Contains("安装工程分类分项"))
                                {
                                    dt.Rows[i]["FF"] = 1.2;
                                }
                            }
                            else if (xmValue.Contains("合计"))
                            {
                                dt.Rows[i]["FF"] = 6;
                            }
                            else dt.Rows[i]["FF"] = -1;
                        }
                    }
                }
                else if(tablename == "PingBiao_TB_QingDanItem"|| tablename == "PingBiao_TB_QingDanItemDEZJ" || tablename == "PingBiao_TB_Csxm1Mx" || tablename == "PingBiao_TB_OtherItem" || tablename == "PingBiao_TB_GCDJHZ"||tablename == "PingBiao_ZB_QingDanItem" || tablename == "PingBiao_ZB_MeasureItem" || tablename == "PingBiao_ZB_OtherItem"||tablename == "PingBiao_ZB_ZbgyssMx")
                {
                    int xuhao = GetColIndex("序号");
                    int xmmc = GetColIndex("项目名称");

                    if (xuhao > -1)
                    {
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            string xuhao_value = dt.Rows[i]["F" + xuhao].ToString();
                            string rgf_dw = dt.Rows[i]["F" + xmmc].ToString();
                            if (!string.IsNullOrEmpty(xuhao_value) && !string.IsNullOrEmpty(rgf_dw))
                            {
                                dt.Rows[i]["FF"] = 1;
                            }
                            else dt.Rows[i]["FF"] = -1;
                        }
                    }
                }
                else if (tablename == "PingBiao_TB_LxgzMx"||tablename == "PingBiao_ZB_LxgzMx")
                {
                    int xuhao = GetColIndex("序号");
                    int xmmc = GetColIndex("名称");

                    int Index = 1;
                    if ( xuhao > -1)
                    {
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            string xuhao_value = dt.Rows[i]["F" + xuhao].ToString();
                            string xmmc_value = dt.Rows[i]["F" + xmmc].ToString();
                            if (xmmc_value == "人工")
                            {
                                Index = 1;
                                dt.Rows[i]["FF"] = 7;
                            }
                            else if (xmmc_value == "材料")
                            {
                                Index = 2;
                                dt.Rows[i]["FF"] = 8;
                            }
                            else if (xmmc_value == "施工机械" || xmmc_value == "机械")
                            {
                                Index = 3;
                                dt.Rows[i]["FF"] = 9;
                            }

                            else if (!string.IsNullOrEmpty(xuhao_value) && !string.IsNullOrEmpty(xmmc_value))
                            {
                                dt.Rows[i]["FF"] = Index;
                            }
                            else if (string.IsNullOrEmpty(xuhao_value) && xmmc_value.Contains("人工小计"))
                            {
                                dt.Rows[i]["FF"] = 4;
                            }
                            else if (string.IsNullOrEmpty(xuhao_value) && xmmc_value.Contains("材料小计"))
                            {
                                dt.Rows[i]["FF"] = 5;
                            }
                            else if (string.IsNullOrEmpty(xuhao_value) && (xmmc_value.Contains("施工机械小计") || xmmc_value.Contains("机械小计")))
                            {
                                dt.Rows[i]["FF"] = 6;
                            }
                            else dt.Rows[i]["FF"] = -1;
                        }
                    }
                }
                else if (tablename == "PingBiao_TB_Gcslbmx")   //工程施工项目概况表明细
                {
                    int xh = GetColIndex("序号");
                    int lb = GetColIndex("工程类别");
                    int index = 0;
                    if (xh > -1)
                    {
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            string xh_value = dt.Rows[i]["F" + xh].ToString();
                            string lb_value = dt.Rows[i]["F" + lb].ToString();
                            if (!string.IsNullOrEmpty(xh_value) && lb_value.Contains("建筑工程"))
                            {
                                index = 0;
                                dt.Rows[i]["FF"] = index;
                            }
                            else if (!string.IsNullOrEmpty(xh_value) && lb_value.Contains("安装工程"))
                            {
                                index = 1;
                                dt.Rows[i]["FF"] = index;
                            }
                            else if (!string.IsNullOrEmpty(xh_value) && !string.IsNullOrEmpty(lb_value) && lb_value != "取费基础")
                            {
                                dt.Rows[i]["FF"] = index;
                            }
                            else dt.Rows[i]["FF"] = -1;
                        }
                    }
                }
                else if (tablename == "PingBiao_TB_SCHNTPHBCLF" || tablename == "PingBiao_TB_ZbgyclMx" || tablename == "PingBiao_TB_Zxcgzyclysjghz" || tablename == "PingBiao_ZB_Sgjxtsfhz" || tablename == "PingBiao_TB_Sgjxtsfhz" || tablename == "PingBiao_TB_GCDJJS" || tablename == "PingBiao_ZB_ZbgyclMx" || tablename == "PingBiao_ZB_JiaGongCL" || tablename == "PingBiao_TB_FbrgyclMx")
                {
                    int xh = GetColIndex("序号");
                    int clmc = GetColIndex("材料名称");
                    if (xh > -1)
                    {
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            string xh_value = dt.Rows[i]["F" + xh].ToString();
                            string clmc_value = dt.Rows[i]["F" + clmc].ToString();

                            bool isNum = true;
                            try
                            {
                                xh_value = xh_value.Replace(".", "");
                                System.Convert.ToDecimal(xh_value);
                            }
                            catch
                            {
                                isNum = false;
                            }
                            if (!string.IsNullOrEmpty(xh_value) && !string.IsNullOrEmpty(clmc_value) && isNum)
                            {
                                dt.Rows[i]["FF"] = 1;
                            }
                            else dt.Rows[i]["FF"] = -1;
                        }
                    }
                    
                }
                else if ( tablename == "PingBiao_ZB_ZbgySbMx")   //施工机械
                {
                    int xh = GetColIndex("序号");
                    int jxmc = GetColIndex("机械名称");
                    if (xh > -1)
                    {
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            string xh_value = dt.Rows[i]["F" + xh].ToString();
                            string jxmc_value = dt.Rows[i]["F" + jxmc].ToString();
                            bool isNum = true;
                            try
                            {
                                xh_value = xh_value.Replace(".", "");
                                System.Convert.ToDecimal(xh_value);
                            }
                            catch
                            {
                                isNum = false;
                            }
                            if (!string.IsNullOrEmpty(xh_value) && !string.IsNullOrEmpty(jxmc_value) && isNum)
                            {
                                dt.Rows[i]["FF"] = 1;
                            }
                            else dt.Rows[i]["FF"] = -1;
                        }
                    }
                }
                else if (tablename == "PingBiao_TB_RcjhzMx")   //人材机汇总明细表
                {
                    int bm = GetColIndex("编码");
                    int mc = GetColIndex("名称");
                    int unit = GetColIndex("单位");
                    if (bm > -1)
                    {
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            string bm_value = dt.Rows[i]["F" + bm].ToString();
                            string mc_value = dt.Rows[i]["F" + mc].ToString();
                            string unit_value = dt.Rows[i]["F" + unit].ToString();

                            if (!string.IsNullOrEmpty(bm_value )&& !string.IsNullOrEmpty(mc_value))
                            {
                                if (unit_value == "工时")
                                {
                                    dt.Rows[i]["FF"] = 1;
                                }
                                else if (unit_value == "台时")
                                {
                                    dt.Rows[i]["FF"] = 3;
                                }
                                else
                                {
                                    dt.Rows[i]["FF"] = 2;
                                }
                            }
                            else dt.Rows[i]["FF"] = -1;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 获得对应的列号
        /// </summary>
        /// <param name="ColHeadName"></param>
        /// <returns></returns>
        public virtual int GetColIndex(string ColHeadName)
        {
            HeaderTbl.RowFilter = "";
            foreach (DataRowView drv in HeaderTbl)
            {
                if (drv["CellName"].ToString().Trim().Equals(ColHeadName))
                {
                    return int.Parse(drv["Col"].ToString());
                }
            }

            return -1;
        }

        bool _IsBatchImport = false;

        public bool IsBatchImport
        {
            get
            {
                return _IsBatchImport;
            }
            set
            {
                _IsBatchImport = value;
            }
        }

        string _importInfo;
        public string ImportInfo
        {
            get { return _importInfo; }
            set { _importInfo = value; }
        }

        public virtual void btnImport_Click(object sender, EventArgs e)
        {
            int count = 0;
            string errInfo = "";
            string table = "";
            string tableGuid = "";
            string Cnab = "";
            if (ShowType == "2")
            {
                DataTable dt = dataGridView1.DataSource as DataTable;

                table = tableInfo[0]["SaveDateTable"].ToString();
                Cnab = tableInfo[0]["where"].ToString();


                if (!string.IsNullOrEmpty(table))
                    ConvertContext.Instance.ClearData(table, DanWeiGCNo, Cnab);

                count = ConvertContext.Instance.ImportTable(dt, HeaderTbl.Table, table,
                    ConvertContext.Instance.BiaoDuanGuid, ConvertContext.Instance.DanWeiGuid,
                    DanWeiGCNo, DanWeiGCName, out errInfo);
            }
            else
            {
                table = tableInfo[0]["SaveDateTable"].ToString();
                tableGuid = tableInfo[0]["TableGuid"].ToString();

                count = ConvertContext.Instance.ImportPDF(PDFPath, table, tableGuid, ConvertContext.Instance.BiaoDuanGuid,ConvertContext.Instance.DanWeiGuid,
                    DanWeiGCNo, DanWeiGCName, out errInfo);
            }

            if (string.IsNullOrEmpty(errInfo)) ImportInfo = "成功导入" + count + "条数据！";
            else ImportInfo = "导入" + count + "条数据！但出错:" + errInfo;

            if(!IsBatchImport)
            {
                MessageBox.Show(ImportInfo);
            }

            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        /// <summary>
        /// 绘制
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void panel1_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.DrawLine(new Pen(new SolidBrush(Color.Black), 3), 100, 0, 100, panel1.Height);
            e.Graphics.DrawLine(new Pen(new SolidBrush(Color.Black), 3), dataGridView1.Left + dataGridView1.Width, 0,
                dataGridView1.Left + dataGridView1.Width, panel1.Height);
        }

        public virtual void panHeader_Paint(object sender, PaintEventArgs e)
        {
            int height = panHeader.Height;
            int startX = epDataGridView1.Width - panel1.HorizontalScroll.Value + 2;
            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;

            //第2级
            int posX = startX;
            Dictionary<int, int> posDic = new Dictionary<int, int>();
            bool is2Level = false;
            HeaderTbl.RowFilter = "Row=2";
            is2Level = HeaderTbl.Count > 0;

            HeaderTbl.RowFilter = "Row=1 and ShowLength >0";
            foreach (DataRowView drv in HeaderTbl)
            {
                int width = int.Parse(drv["ShowLength"].ToString());
                Rectangle rect = new Rectangle(posX, 0, width, height - 1);
                if (drv["RowSpan"].ToString() == "1" && is2Level)
                {
                    rect.Height = height / 2 - 1;
                    rect.Offset(0, height / 2);
                }

                e.Graphics.DrawRectangle(new Pen(new SolidBrush(dataGridView1.GridColor)), rect);
                e.Graphics.DrawString(drv["CellName"].ToString(), panHeader.Font, new SolidBrush(Color.Black), rect, sf);

                posX += width;
                posDic.Add(int.Parse(drv["Col"].ToString()), posX);
            }

            HeaderTbl.RowFilter = "Row=2";
            foreach (DataRowView drv in HeaderTbl)
            {
                int pos = int.Parse(drv["Col"].ToString());
                int span = int.Parse(drv["ColSpan"].ToString());

                posX = posDic[pos - 1];
                int width = posDic[pos + span - 1] - posX;
                Rectangle rect = new Rectangle(posX, 0, width, height / 2);
                e.Graphics.DrawRectangle(new Pen(new SolidBrush(dataGridView1.GridColor)), rect);
                e.Graphics.DrawString(drv["CellName"].ToString(), panHeader.Font, new SolidBrush(Color.Black), rect, sf);
            }

            Pen mpen = new Pen(new SolidBrush(Color.Black), 2);
            e.Graphics.DrawLine(mpen, startX - 2, 1, startX + dataGridView1.Width + 1, 1);
            e.Graphics.DrawLine(mpen, startX - 1, 0, startX - 1, height);
            e.Graphics.DrawLine(mpen, startX + dataGridView1.Width + 1, 0, startX + dataGridView1.Width + 1, height);
        }

        public virtual void panBottom_Paint(object sender, PaintEventArgs e)
        {
            int startX = epDataGridView1.Width - panel1.HorizontalScroll.Value;
            e.Graphics.DrawLine(new Pen(new SolidBrush(Color.Black), 3), startX, 0, startX + dataGridView1.Width + 4, 0);
        }

        public virtual void panel1_Scroll(object sender, ScrollEventArgs e)
        {
            panHeader.Invalidate();
            panBottom.Invalidate();
        }

        public virtual void btnReload_Click(object sender, EventArgs e)
        {
            FillData();
        }

        public virtual void epDataGridView1_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            ShowCalcInfo();
        }

        #region 窗体设计

        private System.ComponentModel.IContainer components = null;
        private Alvorio.CtlSkin.EpDataGridView dataGridView1;
        private Alvorio.CtlSkin.EpButton btnImport;
        private Alvorio.CtlSkin.EpButton btnReload;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panHeader;
        private Alvorio.CtlSkin.EpDataGridView epDataGridView1;
        private System.Windows.Forms.Panel panBottom;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn1;
        private System.Windows.Forms.Label lblInfo;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExcelImport));
            this.dataGridView1 = new Alvorio.CtlSkin.EpDataGridView();
            this.btnImport = new Alvorio.CtlSkin.EpButton(this.components);
            this.btnReload = new Alvorio.CtlSkin.EpButton(this.components);
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.lblTitle = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.epDataGridView1 = new Alvorio.CtlSkin.EpDataGridView();
            this.dataGridViewComboBoxColumn1 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.panHeader = new System.Windows.Forms.Panel();
            this.panBottom = new System.Windows.Forms.Panel();
            this.lblInfo = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.epDataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToResizeColumns = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            this.dataGridView1.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridView1.BorderColor = System.Drawing.Color.Empty;
            this.dataGridView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridView1.ColumnHeadersVisible = false;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridView1.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView1.Location = new System.Drawing.Point(102, 0);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.dataGridView1.Size = new System.Drawing.Size(536, 320);
            this.dataGridView1.TabIndex = 0;
            // 
            // btnImport
            // 
            this.btnImport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnImport.Location = new System.Drawing.Point(779, 608);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(84, 39);
            this.btnImport.TabIndex = 2;
            this.btnImport.Text = "导入数据";
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // btnReload
            // 
            this.btnReload.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnReload.Location = new System.Drawing.Point(230, 609);
            this.btnReload.Name = "btnReload";
            this.btnReload.Size = new System.Drawing.Size(84, 39);
            this.btnReload.TabIndex = 6;
            this.btnReload.Text = "重新读取";
            this.btnReload.UseVisualStyleBackColor = true;
            this.btnReload.Click += new System.EventHandler(this.btnReload_Click);
            // 
            // comboBox1
            // 
            this.comboBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(8, 618);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(215, 20);
            this.comboBox1.TabIndex = 7;
            // 
            // lblTitle
            // 
            this.lblTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTitle.Font = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblTitle.Location = new System.Drawing.Point(12, 15);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(855, 21);
            this.lblTitle.TabIndex = 8;
            this.lblTitle.Text = "标题信息";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(102, 46);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 9;
            this.label2.Text = "工程名称：";
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(662, 46);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(41, 12);
            this.label3.TabIndex = 10;
            this.label3.Text = "标段：";
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.AutoScroll = true;
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.dataGridView1);
            this.panel1.Controls.Add(this.epDataGridView1);
            this.panel1.Location = new System.Drawing.Point(10, 105);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(855, 487);
            this.panel1.TabIndex = 11;
            this.panel1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.panel1_Scroll);
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // epDataGridView1
            // 
            this.epDataGridView1.AllowUserToAddRows = false;
            this.epDataGridView1.AllowUserToDeleteRows = false;
            this.epDataGridView1.AllowUserToResizeColumns = false;
            this.epDataGridView1.AllowUserToResizeRows = false;
            this.epDataGridView1.BorderColor = System.Drawing.Color.Empty;
            this.epDataGridView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.epDataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.epDataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.epDataGridView1.ColumnHeadersVisible = false;
            this.epDataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewComboBoxColumn1});
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.epDataGridView1.DefaultCellStyle = dataGridViewCellStyle4;
            this.epDataGridView1.Location = new System.Drawing.Point(0, 0);
            this.epDataGridView1.Name = "epDataGridView1";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.epDataGridView1.RowHeadersDefaultCellStyle = dataGridViewCellStyle5;
            this.epDataGridView1.RowHeadersVisible = false;
            this.epDataGridView1.RowTemplate.Height = 23;
            this.epDataGridView1.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.epDataGridView1.Size = new System.Drawing.Size(100, 320);
            this.epDataGridView1.TabIndex = 1;
            this.epDataGridView1.CellValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.epDataGridView1_CellValidated);
            // 
            // dataGridViewComboBoxColumn1
            // 
            this.dataGridViewComboBoxColumn1.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            this.dataGridViewComboBoxColumn1.DisplayStyleForCurrentCellOnly = true;
            this.dataGridViewComboBoxColumn1.HeaderText = "Column1";
            this.dataGridViewComboBoxColumn1.Name = "dataGridViewComboBoxColumn1";
            this.dataGridViewComboBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewComboBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // panHeader
            // 
            this.panHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panHeader.BackColor = System.Drawing.Color.White;
            this.panHeader.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.panHeader.Location = new System.Drawing.Point(10, 71);
            this.panHeader.Name = "panHeader";
            this.panHeader.Size = new System.Drawing.Size(855, 35);
            this.panHeader.TabIndex = 12;
            this.panHeader.Paint += new System.Windows.Forms.PaintEventHandler(this.panHeader_Paint);
            // 
            // panBottom
            // 
            this.panBottom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panBottom.BackColor = System.Drawing.Color.White;
            this.panBottom.Location = new System.Drawing.Point(10, 592);
            this.panBottom.Name = "panBottom";
            this.panBottom.Size = new System.Drawing.Size(855, 3);
            this.panBottom.TabIndex = 13;
            this.panBottom.Paint += new System.Windows.Forms.PaintEventHandler(this.panBottom_Paint);
            // 
            // lblInfo
            // 
            this.lblInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblInfo.AutoSize = true;
            this.lblInfo.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblInfo.Location = new System.Drawing.Point(324, 622);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(44, 16);
            this.lblInfo.TabIndex = 14;
            this.lblInfo.Text = "Info";
            // 
            // ExcelImport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(874, 658);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.panHeader);
            this.Controls.Add(this.panBottom);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.btnReload);
            this.Controls.Add(this.btnImport);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "ExcelImport";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "数据转换—分部分项工程量清单计价表";
            this.Load += new System.EventHandler(this.Form_ExcelImport_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.epDataGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
