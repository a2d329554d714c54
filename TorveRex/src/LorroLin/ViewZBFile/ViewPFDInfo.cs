/*
 * Shows a read-only grid describing one scoring point taken from an XML fragment, and lets the
 * user step to the previous or next point in a list held by another grid. On load, the XML in
 * PBBFInfo is parsed into private string fields, which SetPBMethod and AddTableRow turn into a
 * two-column name/content table bound to dgViewPFD; which rows appear depends on the
 * scoring-method code. The list grid PBBFInfoChange must provide XH and NodeDetail columns, and
 * TransformationDV reorders its rows by the dotted XH so that previous and next follow
 * root-then-child order. The navigation buttons replace PBBFInfo with a neighbour's NodeDetail and
 * rerun the load handler, so both properties must be set before the form is shown. BaseForm
 * supplies the docked mainPanel that holds every control.
 */
using CCWin.SkinClass;
using CCWin.SkinControl;
using TorveRex.Bizlogic;
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Alvorio.CtlSkin;

namespace LorroLin.ViewZBFile
{
    /// <summary>
    /// 基础窗体
    /// </summary>
    public class BaseForm : PopupBaseForm
    {
        /// <summary>
        /// 主面板
        /// </summary>
        protected Panel mainPanel;
        /// <summary>
        /// 无参构造函数
        /// </summary>
        public BaseForm()
        {
            // Calls BaseForm's own private InitializeComponent, which creates mainPanel before any
            // derived constructor body runs.
            InitializeComponent();
        }



        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.mainPanel = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // mainPanel
            // 
            this.mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainPanel.Location = new System.Drawing.Point(0, 0);
            this.mainPanel.Name = "mainPanel";
            this.mainPanel.Size = new System.Drawing.Size(292, 273);
            this.mainPanel.TabIndex = 0;
            // 
            // BaseForm
            // 
            this.ClientSize = new System.Drawing.Size(292, 273);
            this.Controls.Add(this.mainPanel);
            this.Name = "BaseForm";
            this.ResumeLayout(false);

        }

        #endregion
    }

    public class ViewPFDInfo : BaseForm
    {
        /// <summary>
        /// XML of the point currently shown; the load handler reads its first child node, and the
        /// navigation buttons overwrite it.
        /// </summary>
        public string PBBFInfo { get; set; }

        /// <summary>
        /// Grid whose DataSource, either a DataView or a DataTable, lists all points; only its XH
        /// and NodeDetail columns are read, always after reordering by TransformationDV.
        /// </summary>
        public DataGridView PBBFInfoChange { get; set; }
        public string PBBFStyle;

        #region 复制评分点
        /// <summary>
        /// Filled from the XML attributes by the load handler and read by AddTableRow; all of these
        /// hold display text rather than numbers.
        /// </summary>
        private string xh;
        private string PFDName;
        private string PSBZ;
        private string GradeType;
        private string D1Max;
        private string D1Max2;
        private string D1Min;

        private string JZZGS;
        private string KFGS;
        private string MustPass;
        private string HZFS;
        private string DangCi;



        public Form ParentForm;

        /// <summary>
        /// Replaced by SetPBMethod on every load and filled by AddTableRow; TransformationDV
        /// declares its own local of the same name and does not touch this one.
        /// </summary>
        DataTable dt;
        #endregion

        /// <summary>
        /// constructor
        /// </summary>
        public ViewPFDInfo()
        {
            // The base constructor has already built mainPanel, so this InitializeComponent can
            // add the grid and buttons to it.
            InitializeComponent();
            SetControlsDefault();
        }

        /// <summary>
        /// 设置默认样式
        /// </summary>
        public void SetControlsDefault()
        {
            this.dgViewPFD.SetDefaultStyle();
            this.btnNextNum.SetDefaultStyle();
            this.btnUpNum.SetDefaultStyle();
        }

        #region 方法函数
        /// <summary>
        /// 获取相应的radiobutton
        /// </summary>
        /// <param name="pal"></param>
        /// <param name="tag"></param>
        /// <returns></returns>
        private RadioButton GetRadioButtonByTag(Panel pal, object tag)
        {
            // Holds the last visible radio button seen, so a tag without a match still returns a
            // button; the result is null only when no radio button on the panel is visible.
            RadioButton prb = null;

            foreach (Control control in pal.Controls)
            {
                if (control is RadioButton)
                {
                    RadioButton rb = control as RadioButton;
                    if (rb.Visible)
                    {
                        prb = rb;
                        // Convert.ToString turns null into an empty string, so a null tag matches
                        // a button whose Tag is null or empty.
                        if (Convert.ToString(rb.Tag).Equals(Convert.ToString(tag)))
                        {
                            return rb;
                        }
                    }
                }
            }
            return prb;
        }

        /// <summary>
        /// 返回面板上选中的值，如果都没有，则返回null
        /// </summary>
        /// <param name="pal"></param>
        /// <returns></returns>
        private string GetCheckedRadioTag(Panel pal)
        {
            foreach (Control control in pal.Controls)
            {
                if (control is RadioButton)
                {
                    RadioButton rb = control as RadioButton;
                    if (rb.Checked)
                    {
                        // A checked button without a Tag yields an empty string, which callers can
                        // tell apart from the null returned when nothing is checked.
                        return rb.Tag != null ? rb.Tag.ToString() : "";
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 获取评分点选中的打分方式
        /// </summary>
        /// <param name="dvPBBF"></param>
        /// <param name="PDFType"></param>
        /// <returns></returns>
        public string GetAllowDaFenSelectType(DataView dvPBBF, string PDFType)
        {
            string pSelectTypeString = "";
            // Maps the point type to a column name; for example "5" becomes "P5DaFenType", and an
            // unlisted type returns an empty string at once.
            switch (PDFType)
            {
                case "1":
                    pSelectTypeString = "EcoSelectType";
                    break;
                case "2":
                    pSelectTypeString = "TechSelectType";
                    break;
                case "3":
                    pSelectTypeString = "ZhSelectType";
                    break;
                case "9":
                    pSelectTypeString = "QTSelectType";
                    break;
                case "4":
                case "5":
                case "6":
                case "7":
                case "8":
                case "15":
                    pSelectTypeString = "P" + PDFType + "DaFenType";
                    break;
                default:
                    return "";
            }
            if (dvPBBF.Table.Columns.Contains(pSelectTypeString))
            {
                // Reads only the first row, so the view must hold at least one row whenever the
                // column exists.
                return dvPBBF[0][pSelectTypeString].ToString();
            }
            return "";
        }

        /// <summary>
        /// 根据打分方式的代码转化为相应的文字信息
        /// </summary>
        /// <param name="PFMethod"></param>
        /// <returns></returns>
        private string GetPFMethodText(string PFMethod)
        {
            // Codes "0" to "5" map to method names; any other value, including the empty string
            // used when the attribute is missing, gives an empty label.
            switch (PFMethod)
            {
                case "0":
                    return "自动打分";
                case "1":
                    return "符合性打分";
                case "2":
                    return "直接打分";
                case "3":
                    return "等级打分";
                case "4":
                    return "等级直接打分";
                case "5":
                    return "清单打分";
                default:
                    return"";
            }
        }

        #endregion

        #region 评分点信息
        /// <summary>
        /// frmAddPFD_Load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmAddPFD_Load(object sender, EventArgs e)
        {
            XmlDocument doc = new XmlDocument();
            // LoadXml throws XmlException when PBBFInfo is not well-formed XML.
            doc.LoadXml(PBBFInfo);
            XmlNode node = doc.ChildNodes[0];
            // Xh, MaxDF and MinDF are read through the indexer, so a missing attribute makes
            // .Value throw; the optional attributes go through GetNodeAttribValue and default to
            // "".
            this.xh = node.Attributes["Xh"].Value;
            // CBPSMX nodes spell these attribute names in upper case, while other nodes use mixed
            // case.
            if (node.Name == "CBPSMX")
            {
                this.PFDName = node.Attributes["PSYS"].Value;
            }
            else
            {
                this.PFDName = node.Attributes["Psys"].Value;
            }
            if (node.Name == "CBPSMX")
            {
                this.PSBZ = node.Attributes["PSBZ"].Value;
            }
            else
            {
                this.PSBZ = node.Attributes["Psbz"].Value;
            }
            string pingfenMethod = "";
            if (node.Attributes["PingFenMethod"] != null)
            {
                pingfenMethod = node.Attributes["PingFenMethod"].Value;
            }
            //评分方法
            this.GradeType = GetPFMethodText(pingfenMethod);
            // Both maxima come from MaxDF: D1Max is shown as the highest score for direct scoring,
            // and D1Max2 as the total for automatic scoring.
            this.D1Max = node.Attributes["MaxDF"].Value;
            this.D1Max2 = node.Attributes["MaxDF"].Value;
            // 自动打分 最小分
            this.D1Min = node.Attributes["MinDF"].Value;
            // 基准值公式
            this.JZZGS = CalcGZ(GetNodeAttribValue(node, "JZZGS"), GetNodeAttribValue(node, "JZZGSParams"));

            // 扣分公式
            this.KFGS = CalcGZ(GetNodeAttribValue(node, "GS"), GetNodeAttribValue(node, "GSParams"));
            //是否必须通过
            if (pingfenMethod == "1" && GetNodeAttribValue(node, "IsMustPass") == "1")
            {
                this.MustPass = "(必须通过)";
            }
            else
            {
                this.MustPass = "";
            }
            //连接关系
            string PWS = "";
            // The root element name picks which attribute holds the aggregation code; any unknown
            // root falls back to EconomicPWS.
            switch (doc.DocumentElement.Name)
            {
                case "EconomicCS":
                    PWS = GetNodeAttribValue(node, "EconomicPWS");
                    break;
                case "TechCS":
                    PWS = GetNodeAttribValue(node, "TechPWS");
                    break;
                case "ZhCS":
                    PWS = GetNodeAttribValue(node, "ZhPWS");
                    break;
                case "QtCS":
                    PWS = GetNodeAttribValue(node, "QTPWS");
                    break;
                default:
                    PWS = GetNodeAttribValue(node, "EconomicPWS");
                    break;
            }
            // 汇总方式
            string fs = "";
            // Any other code, including "" when the attribute is missing, falls through to the
            // last branch.
            if (PWS == "-1")
            {
                fs = "总是要去掉评委最高分最低分以后取平均分";
            }
            else if (PWS == "0")
            {
                fs = "总是直接取平均分";
            }
            else if (PWS == "-3")
            {
                fs = "评标委员会经表决后所有人打统一分";
            }
            else
            {
                fs = "不按单项汇总，按评委合计后汇总";
            }
            this.HZFS = fs;

            string dangCi = GetNodeAttribValue(node, "PFDDangCi");
            //等级打分
            if (pingfenMethod == "3")
            {
                dangCi = dangCi.Replace("~", "").Replace(")", "分)");
            }
            else if (pingfenMethod == "4")
            {
                // For level-direct scoring a grade such as "优(8~10)" becomes "优(8分-10分)".
                dangCi = dangCi.Replace("~", "分-").Replace(")", "分)");
            }
            this.DangCi = dangCi;

            // The two column names passed here become the table's columns, so the Columns lookups
            // below depend on them.
            dgViewPFD.DataSource = this.SetPBMethod(pingfenMethod, "名称", "详细内容");
            dgViewPFD.Columns["名称"].Width = 100;
            dgViewPFD.Columns["名称"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgViewPFD.Columns["详细内容"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;

            DataView PBBFDataView = PBBFInfoChange.DataSource as DataView;
            if (PBBFDataView == null)
            {
                DataTable dtResultPBBFDataView = PBBFInfoChange.DataSource as DataTable;
                PBBFDataView = dtResultPBBFDataView.DefaultView;
            }
            PBBFDataView = TransformationDV(PBBFDataView);
            // Compares as numbers. If the first XH is "1" and the current one is "1", Up is
            // disabled; if the current one is "1.2", then 1 >= 1.2 is false and Up stays enabled.
            if (Convert.ToDouble(PBBFDataView[0]["XH"].ToString()) >= Convert.ToDouble(this.xh))
            {
                this.btnUpNum.Enabled = false;
            }
            else
            {
                this.btnUpNum.Enabled = true;
            }
            // The last row is matched as an exact string, so the current XH must be spelled
            // exactly as it appears in the list.
            if (PBBFDataView[PBBFDataView.Count - 1]["XH"].ToString().Equals(this.xh))
            {
                this.btnNextNum.Enabled = false;
                return;
            }
            this.btnNextNum.Enabled = true;
        }

        /// <summary>
        /// 计算公式
        /// </summary>
        /// <param name="GS"></param>
        /// <param name="Param"></param>
        /// <returns></returns>
        private string CalcGZ(string GS, string Param)
        {
            string gs = GS;
            string param = Param;
            string[] arr;
            // Param holds key:value pairs separated by commas; for example GS "(a-b)/b" with Param
            // "a:Bid,b:Base" gives "(Bid-Base)/Base". Entries without a colon are skipped, and an
            // empty Param leaves GS unchanged.
            foreach (string temp in param.Split(','))
            {
                arr = temp.Split(':');
                if (arr.Length >= 2)
                {
                    // This is a plain substring replacement applied in list order, so each later
                    // pair acts on text that earlier pairs have already replaced.
                    gs = gs.Replace(arr[0], arr[1]);
                }
            }
            return gs;
        }

        /// <summary>
        /// 后续扩展需获取评分点属性值都从该方法中找
        /// </summary>
        /// <param name="node"></param>
        /// <param name="AttribName"></param>
        /// <param name="DefaultValue"></param>
        /// <returns></returns>
        protected virtual string GetNodeAttribValue(XmlNode node, string AttribName, string DefaultValue = "")
        {
            // Derived forms can override this method to change how every optional attribute is
            // looked up or defaulted.
            if (node.Attributes[AttribName] == null)
            {
                return DefaultValue;
            }

            return node.Attributes[AttribName].Value;
        }

        /// <summary>
        /// 设置datatable
        /// </summary>
        /// <param name="PBMethod"></param>
        /// <param name="name"></param>
        /// <param name="Remark"></param>
        /// <returns></returns>
        private DataTable SetPBMethod(string PBMethod, string name, string Remark)
        {
            dt = new DataTable("ViewPFD");
            // An empty method code is treated as automatic scoring (0); a non-numeric code makes
            // Convert.ToInt32 throw FormatException.
            if (string.IsNullOrEmpty(PBMethod))
            {
                AddTableRow(0, name, Remark);
            }
            else
            {
                AddTableRow(Convert.ToInt32(PBMethod), name, Remark);
            }

            return dt;
        }

        /// <summary>
        /// 添加Rows
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="name"></param>
        /// <param name="content"></param>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <param name="ischose"></param>
        public void AddDataTableRows(DataTable dt, string name, string content, string key, string value, int ischose = 0)
        {
            // A non-zero ischose first creates the key and value columns, so it belongs only on
            // the first call for a table; passing it again would throw DuplicateNameException.
            if (ischose != 0)
            {
                dt.Columns.Add(key);
                dt.Columns.Add(value); ;
            }
            DataRow rInfo = dt.NewRow();
            rInfo[key] = name;
            rInfo[value] = content;
            dt.Rows.Add(rInfo);
        }

        /// <summary>
        /// 添加表
        /// </summary>
        /// <param name="PBMethod"></param>
        /// <param name="name"></param>
        /// <param name="Remark"></param>
        public void AddTableRow(int PBMethod, string name, string Remark)
        {
            // This first call creates the two columns, and every later call only appends rows.
            AddDataTableRows(dt, "序号", this.xh, name, Remark, 1);
            AddDataTableRows(dt, "评分点名称", this.PFDName, name, Remark);
            AddDataTableRows(dt, "评审标准", this.PSBZ, name, Remark);
            AddDataTableRows(dt, "打分方式", this.GradeType + this.MustPass, name, Remark);
            // Codes 1, 5 and any other value outside 0, 2, 3 and 4 show only the four common rows
            // above.
            if (PBMethod == 0)
            {
                AddDataTableRows(dt, "总分", this.D1Max2, name, Remark);
                AddDataTableRows(dt, "基准值公式", this.JZZGS, name, Remark);
                AddDataTableRows(dt, "扣分公式", this.KFGS, name, Remark);
            }
            if (PBMethod == 2)
            {
                AddDataTableRows(dt, "最低分", this.D1Min, name, Remark);
                AddDataTableRows(dt, "最高分", this.D1Max, name, Remark);
            }
            if (PBMethod == 3 || PBMethod == 4)
            {
                AddDataTableRows(dt, "打分等级信息", this.DangCi, name, Remark);

            }
        }

        /// <summary>
        /// 添加列
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="Columns"></param>
        public void AddDataTableColumns(DataTable dt, params string[] Columns)
        {
            foreach (string Column in Columns)
            {
                dt.Columns.Add(Column);
            }
        }

        /// <summary>
        /// 添加Rows
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="valus"></param>
        public void AddDataTableRow(DataTable dt, params object[] valus)
        {
            DataRow row = dt.NewRow();
            // Values are assigned in column order; passing more values than there are columns
            // throws ArgumentException.
            row.ItemArray = valus;
            dt.Rows.Add(row);
        }

        #endregion

        #region 事件

        private void flpDFStyle_SizeChanged(object sender, EventArgs e)
        {
            //面板中没有打分方式时保持窗体设计的大小
            if (this.flpDFStyle.Controls.Count == 0)
            {
                return;
            }
            int formHeight = this.flpDFStyle.Top + this.flpDFStyle.Height + 80;
            this.Height = formHeight;
            this.btnUpNum.Top = formHeight - 60;
        }

        #endregion

        private void btnNextNum_Click(object sender, EventArgs e)
        {
            DataView PBBFDataView = PBBFInfoChange.DataSource as DataView;
            if (PBBFDataView == null)
            {
                DataTable dtResultPBBFDataView = PBBFInfoChange.DataSource as DataTable;
                PBBFDataView = dtResultPBBFDataView.DefaultView;
            }
            // Uses the same root-then-child order as the load handler, so "next" matches the
            // enabled state computed there.
            PBBFDataView = PBBFDataView = TransformationDV(PBBFDataView);
            for (int i = 0; i < PBBFDataView.Count; i++)
            {
                if (this.xh == PBBFDataView[i]["XH"].ToString())
                {
                    // The load handler disables Next on the last row, so i + 1 stays in range
                    // while this button can be clicked.
                    PBBFInfo = PBBFDataView[i + 1]["NodeDetail"].ToString();
                }
            }
            // Rerunning the load handler parses the new PBBFInfo, rebuilds the grid and recomputes
            // both buttons.
            frmAddPFD_Load(sender, e);
        }

        private void btnUpNum_Click(object sender, EventArgs e)
        {
            DataView PBBFDataView = PBBFInfoChange.DataSource as DataView;
            if (PBBFDataView == null)
            {
                DataTable dtResultPBBFDataView = PBBFInfoChange.DataSource as DataTable;
                PBBFDataView = dtResultPBBFDataView.DefaultView;

            }
            PBBFDataView = TransformationDV(PBBFDataView);
            for (int i = 0; i < PBBFDataView.Count; i++)
            {
                if (this.xh == PBBFDataView[i]["XH"].ToString())
                {
                    // Up is disabled when the first XH is numerically at or above the current one,
                    // which keeps i - 1 from going below zero.
                    PBBFInfo = PBBFDataView[i - 1]["NodeDetail"].ToString();
                }
            }
            frmAddPFD_Load(sender, e);
        }
        private DataView TransformationDV(DataView dv)
        {
            // Clone copies only the schema; rows are copied below after the helper columns are
            // added.
            DataTable dt = dv.ToTable().Clone();
            if (!dt.Columns.Contains("RootOrChild"))
            {
                dt.Columns.Add("RootOrChild", typeof(int));
            }
            if (!dt.Columns.Contains("Identification"))
            {
                dt.Columns.Add("Identification", typeof(int));
            }
            if (!dt.Columns.Contains("Root"))
            {
                dt.Columns.Add("Root", typeof(int));
            }
            foreach (DataRowView dr in dv)
            {
                DataRow drNode = dt.NewRow();
                // Copies values by position across the original columns; the helper columns stay
                // DBNull until they are filled in the next loop.
                for (int i = 0; i < dv.Table.Columns.Count; i++)
                {
                    drNode[i] = dr[i];
                }
                dt.Rows.Add(drNode);
            }

            //转化序号
            int psNum = 0;
            for (int q = 0; q < dt.Rows.Count; q++)
            {
                // Counts the dot-separated parts of XH. For example, "3.2" has 2 parts, so it gets
                // RootOrChild 2, Root 3 and Identification 2, while "3" gets RootOrChild 1 and
                // Root 3.
                psNum = dt.Rows[q]["XH"].ToString().Split(('.')).Length;
                if (psNum == 1)
                {
                    dt.Rows[q]["RootOrChild"] = 1;
                    dt.Rows[q]["Root"] = Convert.ToInt32(dt.Rows[q]["XH"].ToString());
                }
                else
                {
                    dt.Rows[q]["RootOrChild"] = psNum;
                    dt.Rows[q]["Identification"] = Convert.ToInt32(dt.Rows[q]["XH"].ToString().Split(('.'))[1]);
                    dt.Rows[q]["Root"] = Convert.ToInt32(dt.Rows[q]["XH"].ToString().Split(('.'))[0]);
                }
            }

            //排序
            DataView dvSort = dt.DefaultView;
            // Groups rows by their top-level number; rows that share the same Root are not ordered
            // further here.
            dvSort.Sort = "Root ASC";

            DataView dtv = dvSort;
            DataTable dt2 = dvSort.ToTable().Clone();
            // dt3 is a fixed snapshot, so the later changes to dtv's RowFilter and Sort, which act
            // on this same view, do not change the rows the loop walks.
            DataTable dt3 = dvSort.ToTable();

            for (int k = 0; k < dt3.Rows.Count; k++)
            {
                DataRow row = dt2.NewRow();
                if (dt3.Rows[k]["RootOrChild"].ToString() == "1")
                {
                    for (int col = 0; col < dt3.Columns.Count; col++)
                    {
                        row[col] = dt3.Rows[k][col];
                    }
                    dt2.Rows.Add(row);
                }
                else if (dt3.Rows[k]["RootOrChild"].ToString() == "2" && !string.IsNullOrEmpty(dt3.Rows[k]["Identification"].ToString()))
                {
                    // Selects every row under the same root with a non-zero second part, sorted by
                    // that part, so "1.0" is left out.
                    dtv.RowFilter = "Root=" + Convert.ToInt32(dt3.Rows[k]["XH"].ToString().Split(('.'))[0]) + "and Identification<>0";
                    dtv.Sort = "Identification ASC";
                    foreach (DataRowView drChild in dtv)
                    {
                        DataRow rowChild = dt2.NewRow();
                        for (int l = 0; l < dtv.Table.Columns.Count; l++)
                        {
                            rowChild[l] = drChild[l];
                        }
                        dt2.Rows.Add(rowChild);
                        // Advances k past each appended child, assuming the children sit next to
                        // each other in dt3.
                        k = k + 1;
                    }
                    // Undoes one step because the for loop's own increment follows. For example,
                    // with "1", "1.2", "1.1", "2" and the root first, "1.2" appends "1.1" and
                    // "1.2", and k then lands on "2".
                    k = k - 1;
                }
            }
            return dt2.DefaultView;
        }

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.FlowLayoutPanel flpDFStyle;
        protected Alvorio.CtlSkin.EpDataGridView dgViewPFD;
        private Alvorio.CtlSkin.EpButton btnNextNum;
        private Alvorio.CtlSkin.EpButton btnUpNum;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// The Load event is wired to frmAddPFD_Load here, so PBBFInfo and PBBFInfoChange must be
        /// assigned before the form is shown.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.flpDFStyle = new System.Windows.Forms.FlowLayoutPanel();
            this.dgViewPFD = new Alvorio.CtlSkin.EpDataGridView();
            this.btnNextNum = new Alvorio.CtlSkin.EpButton(this.components);
            this.btnUpNum = new Alvorio.CtlSkin.EpButton(this.components);
            this.mainPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgViewPFD)).BeginInit();
            this.SuspendLayout();
            // 
            // mainPanel
            // 
            this.mainPanel.Controls.Add(this.dgViewPFD);
            this.mainPanel.Controls.Add(this.flpDFStyle);
            this.mainPanel.Controls.Add(this.btnUpNum);
            this.mainPanel.Controls.Add(this.btnNextNum);
            this.mainPanel.Size = new System.Drawing.Size(726, 320);
            // 
            // flpDFStyle
            // 
            this.flpDFStyle.AutoSize = true;
            this.flpDFStyle.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flpDFStyle.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flpDFStyle.Location = new System.Drawing.Point(0, 0);
            this.flpDFStyle.Name = "flpDFStyle";
            this.flpDFStyle.Size = new System.Drawing.Size(0, 0);
            this.flpDFStyle.TabIndex = 37;
            this.flpDFStyle.SizeChanged += new System.EventHandler(this.flpDFStyle_SizeChanged);
            // 
            // dgViewPFD
            // 
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(231, 246, 253);
            this.dgViewPFD.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgViewPFD.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgViewPFD.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgViewPFD.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dgViewPFD.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgViewPFD.BorderColor = System.Drawing.Color.FromArgb(227, 238, 229);
            this.dgViewPFD.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgViewPFD.ColumnFont = null;
            this.dgViewPFD.ColumnForeColor = System.Drawing.Color.Black;
            this.dgViewPFD.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("宋体", 9F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgViewPFD.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dgViewPFD.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgViewPFD.ColumnSelectBackColor = System.Drawing.Color.Empty;
            this.dgViewPFD.ColumnSelectForeColor = System.Drawing.Color.Empty;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("宋体", 9F);
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(59, 188, 240);
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgViewPFD.DefaultCellStyle = dataGridViewCellStyle3;
            this.dgViewPFD.EnableHeadersVisualStyles = false;
            this.dgViewPFD.GridColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.dgViewPFD.HeadFont = new System.Drawing.Font("宋体", 9F);
            this.dgViewPFD.HeadSelectForeColor = System.Drawing.SystemColors.HighlightText;
            this.dgViewPFD.Location = new System.Drawing.Point(13, 13);
            this.dgViewPFD.Name = "dgViewPFD";
            this.dgViewPFD.ReadOnly = true;
            this.dgViewPFD.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.dgViewPFD.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgViewPFD.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.dgViewPFD.RowTemplate.Height = 23;
            this.dgViewPFD.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgViewPFD.Size = new System.Drawing.Size(701, 273);
            this.dgViewPFD.TabIndex = 38;
            this.dgViewPFD.TitleBack = null;
            this.dgViewPFD.TitleBackColorBegin = System.Drawing.Color.White;
            this.dgViewPFD.TitleBackColorEnd = System.Drawing.Color.FromArgb(83, 196, 242);
            // 
            // btnNextNum
            // 
            this.btnNextNum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnNextNum.BackColor = System.Drawing.Color.Transparent;
            this.btnNextNum.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.btnNextNum.DownBack = null;
            this.btnNextNum.Location = new System.Drawing.Point(449, 291);
            this.btnNextNum.MouseBack = null;
            this.btnNextNum.Name = "btnNextNum";
            this.btnNextNum.NormlBack = null;
            this.btnNextNum.Size = new System.Drawing.Size(75, 23);
            this.btnNextNum.TabIndex = 1;
            this.btnNextNum.Text = "下一条";
            this.btnNextNum.UseVisualStyleBackColor = false;
            this.btnNextNum.Click += new System.EventHandler(this.btnNextNum_Click);
            // 
            // btnUpNum
            // 
            this.btnUpNum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnUpNum.BackColor = System.Drawing.Color.Transparent;
            this.btnUpNum.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.btnUpNum.DownBack = null;
            this.btnUpNum.Location = new System.Drawing.Point(219, 292);
            this.btnUpNum.MouseBack = null;
            this.btnUpNum.Name = "btnUpNum";
            this.btnUpNum.NormlBack = null;
            this.btnUpNum.Size = new System.Drawing.Size(75, 23);
            this.btnUpNum.TabIndex = 1;
            this.btnUpNum.Text = "上一条";
            this.btnUpNum.UseVisualStyleBackColor = false;
            this.btnUpNum.Click += new System.EventHandler(this.btnUpNum_Click);
            // 
            // ViewPFDInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(734, 353);
            this.Font = new System.Drawing.Font("宋体", 9F);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ViewPFDInfo";
            this.Shadow = true;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "查看评分点";
            this.Load += new System.EventHandler(this.frmAddPFD_Load);
            this.mainPanel.ResumeLayout(false);
            this.mainPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgViewPFD)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
