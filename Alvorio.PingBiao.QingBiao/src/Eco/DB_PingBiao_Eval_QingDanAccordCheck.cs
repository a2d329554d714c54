/*
 * Compares, for one BiaoDuan, each DanWei's item lists and title lists against shared ZB lists and
 * writes one result row for each missing, extra, mismatched or duplicate entry. Init picks the
 * result table by database kind and fixes the column list, so it must run before any check or
 * reset. The public CheckItem overloads cache the ZB lists once per BiaoDuan and the TB lists once
 * per DanWei. The protected five-argument CheckItem then compares one unit project, bulk-saves its
 * rows and runs the optional title and unit-project structure checks, each saving its own table.
 * The ischecked collection makes the structure checks run at most once per DanWei for an instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Collections.ObjectModel;
using System.Data.SqlClient;
using Alvorio.PingBiao.QingBiao.Entity;



namespace Alvorio.PingBiao.QingBiao.Eco
{
    /// <summary>
    /// Overrides the Init, CheckItem and QingBiao_Reset hooks of QingBiaoBase. Every result row is
    /// built by InsertError_QingDanItem in the order of fieldList, so those two must change
    /// together.
    /// </summary>
    public class DB_PingBiao_Eval_QingDanAccordCheck : QingBiaoBase
    {

        #region 属性变量

        /// <summary>
        /// ZB items for the whole BiaoDuan, keyed first by DanWeiGCNo and then by item key.
        /// CheckItem(BiaoDuanGuid) overwrites it; the other overloads load it only while it is
        /// still null, so it is reused across DanWeis.
        /// </summary>
        protected Dictionary<string, Dictionary<string, PingBiao_ZB_QingDanItem>> lstZBs = null;
        /// <summary>
        /// TB items of one DanWei, keyed the same two-level way as lstZBs. The three-argument
        /// CheckItem reloads it for each DanWei; the five-argument CheckItem loads it only when it
        /// is still null.
        /// </summary>
        protected Dictionary<string, Dictionary<string, PingBiao_TB_QingDanItem>> lstTBs = null;

        /// <summary>
        /// Row buffer for item errors. The five-argument CheckItem clears it before each unit
        /// project and saves it at the end, so no rows carry over from one unit project to the
        /// next.
        /// </summary>
        protected DataTable dtError_QingDanItem = null;

        /// <summary>
        /// Title-item counterpart of lstZBs. It is loaded only while
        /// QingBiaoCfg.QingDanBTValidCheck is on, so CheckItemBT treats null as an empty
        /// dictionary.
        /// </summary>
        protected Dictionary<string, Dictionary<string, PingBiao_ZB_QingDanBTItem>> lstZBBTs = null;
        /// <summary>
        /// Title-item counterpart of lstTBs, loaded per DanWei under the same QingDanBTValidCheck
        /// flag.
        /// </summary>
        protected Dictionary<string, Dictionary<string, PingBiao_TB_QingDanBTItem>> lstTBBTs = null;
        #endregion
        #region 属性字段
        /// <summary>
        /// Stays empty until Init runs, and every delete and bulk save in this class writes to it.
        /// </summary>
        protected string tableName = "";//工作表名
        /// <summary>
        /// Holds 17 names. InsertError_QingDanItem adds 17 values by position in this same order.
        /// </summary>
        protected string fieldList = "";

        /// <summary>
        /// The name comparison needs this to be "1" and also needs QingBiaoCfg.QingDanMcError.
        /// Nothing here changes the field, but it is protected, so a derived class can switch the
        /// check off.
        /// </summary>
        protected string IsCheckQingDanMC = "1";
        /// <summary>
        /// The feature (XiangMuTZ) comparison needs this to be "1" and also needs
        /// QingBiaoCfg.QingDanXMTZError.
        /// </summary>
        protected string IsCheckQingDanTZ = "1";

        /// <summary>
        /// Keys of DanWei-level checks already run. The plain DanWeiGuid marks CheckDanWeiGC; the
        /// "DXGC" and "DanWeiGC_ParentNo" suffixes mark the other two. Each check therefore runs
        /// once per DanWei, though the five-argument CheckItem that calls them takes one unit
        /// project at a time.
        /// </summary>
        protected Collection<string> ischecked = new Collection<string>();
        #endregion

        #region 构造函数

        public DB_PingBiao_Eval_QingDanAccordCheck()
            : base()
        {
            
        }

        public override void Init(string BiaoDuanGuid, Database db, DbConnection conn)
        {
            // The base runs first so that IsOracle below can see the database and connection it
            // receives.
            base.Init(BiaoDuanGuid, db, conn);
            // Only the table name depends on the database kind; the column list is the same for
            // both.
            if (this.IsOracle())
            {
                this.tableName = "PB_Eval_QingDanAccordCheck";
            }
            else
            {
                this.tableName = "PingBiao_Eval_QingDanAccordCheck";
            }
            fieldList = "RowGuid,BiaoDuanGuid,DanWeiGCNo,DanWeiGCName,DanWeiGuid,DanWeiName,QingDanNO,QingDanName,ErrorContent,RightContent,ErrorNum,TiaoZhengTotal,ISTiaoZheng,TiaoZhengType,TiaoZhengRemark,ErrorType,RowID_QingDanItem";
        }
        #endregion

        #region 清标

        /// <summary>
        /// Loads the ZB lists for the whole BiaoDuan before base.CheckItem. Later per-DanWei calls
        /// then find them non-null and skip reloading.
        /// </summary>
        public override void CheckItem(string BiaoDuanGuid)
        {
            //加载招标工程量清单信息
            this.lstZBs = new PingBiao_ZB_QingDanItem(this).GetItems(BiaoDuanGuid);

            if (QingBiaoCfg.QingDanBTValidCheck)
            {
                this.lstZBBTs = new PingBiao_ZB_QingDanBTItem(this).GetItems(BiaoDuanGuid);
            }

            base.CheckItem(BiaoDuanGuid);
        }

        /// <summary>
        /// Refreshes the TB lists for this DanWei on every call, keeps the cached ZB lists, and
        /// starts a fresh row buffer before handing on to base.CheckItem.
        /// </summary>
        public override void CheckItem(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName)
        {
            if (this.lstZBs == null)
            {
                this.lstZBs = new PingBiao_ZB_QingDanItem(this).GetItems(BiaoDuanGuid);
            }
            this.lstTBs = new PingBiao_TB_QingDanItem(this).GetItems(BiaoDuanGuid, DanWeiGuid);

            // Title lists are touched only under this flag, so with it off lstZBBTs and lstTBBTs
            // can stay null.
            if (QingBiaoCfg.QingDanBTValidCheck)
            {
                if (this.lstZBBTs == null)
                {
                    this.lstZBBTs = new PingBiao_ZB_QingDanBTItem(this).GetItems(BiaoDuanGuid);
                }
                this.lstTBBTs = new PingBiao_TB_QingDanBTItem(this).GetItems(BiaoDuanGuid, DanWeiGuid);
            }
            // The buffer is created per DanWei here; the five-argument override below clears it
            // instead of creating a new one.
            dtError_QingDanItem = this.BeginInsert(tableName, fieldList);//获取需要插入的录入的值和result对象的错误值
            base.CheckItem(BiaoDuanGuid, DanWeiGuid, DanWeiName);
        }

        /// <summary>
        /// Compares one unit project in five steps: missing items, extra items, field mismatches
        /// and duplicates, then a save, then the optional structure and title checks.
        /// </summary>
        protected override void CheckItem(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName, string DanWeiGCNo, string DanWeiGCName)
        {
            // Covers a call that did not come through the three-argument overload, when no buffer
            // exists yet.
            if (this.dtError_QingDanItem == null)
            {
                dtError_QingDanItem = this.BeginInsert(tableName, fieldList);
            }
            else
            {
                this.dtError_QingDanItem.Clear();
            }

            Dictionary<string, PingBiao_ZB_QingDanItem> zbitem = null;
            if (this.lstZBs == null)
            {
                this.lstZBs = new PingBiao_ZB_QingDanItem(this).GetItems(BiaoDuanGuid);
            }
            // A unit project absent from either side becomes an empty dictionary. With no ZB
            // items, for example, every TB item counts as extra and nothing counts as missing.
            if (this.lstZBs.ContainsKey(DanWeiGCNo))
            {
                zbitem = this.lstZBs[DanWeiGCNo];
            }
            else
            {
                zbitem = new Dictionary<string, PingBiao_ZB_QingDanItem>();
            }

            Dictionary<string, PingBiao_TB_QingDanItem> tbitem = null;
            if (this.lstTBs == null)
            {
                this.lstTBs = new PingBiao_TB_QingDanItem(this).GetItems(BiaoDuanGuid, DanWeiGuid);
            }
            if (this.lstTBs.ContainsKey(DanWeiGCNo))
            {
                tbitem = this.lstTBs[DanWeiGCNo];
            }
            else
            {
                tbitem = new Dictionary<string, PingBiao_TB_QingDanItem>();
            }

            #region 缺清单

            // A ZB key with no TB entry is a missing item: ErrorNum 1, type "801"/"8", RowID 0
            // because no TB row exists. ErrorContent is empty and RightContent is the ZB name.
            // GetTiaoZhengJE takes the price from the ZB item here, since TB lacks the key; a
            // price of 50 and a quantity of 10 give 500.
            if (QingBiaoCfg.QueQingDan)
            {
                foreach (var value in zbitem)
                {
                    if (!tbitem.ContainsKey(value.Key))
                    {
                        this.InsertError_QingDanItem(
                           ref this.dtError_QingDanItem,
                           BiaoDuanGuid,
                           value.Value.DANWEIGCNO,
                           value.Value.DanWeiGCName,
                           DanWeiGuid,
                           DanWeiName,
                           value.Value.QingDanNO,
                            value.Value.QingDanName,
                           "",
                           value.Value.QingDanName,
                           1,
                           this.GetTiaoZhengJE(value.Value.QingDanNO, DanWeiGCNo, DanWeiGuid, "801", "8", BiaoDuanGuid, zbitem, tbitem),
                           "801",
                           "8",
                           0
                           );
                    }
                }
            }
            #endregion

            foreach (var item in tbitem)
            {
                string QingDanNo = item.Value.QingDanNO;
                string QingDanName = item.Value.QingDanName;
                string XiangMuTZ = item.Value.XiangMuTZ;
                string Unit = item.Value.Unit;
                // Both sides' quantities are turned into strings by ComFunction.GetQuantity, and
                // the quantity check compares those strings rather than the decimals.
                string Quantity = ComFunction.GetQuantity(item.Value.Quantity.ToString());


                string QingDanNo2 = "";
                string RightContent = "";
                string ErrorContent = "";


                #region 信息不存在 
                // A TB key with no ZB entry is an extra item of type "901"/"9". Its adjustment is
                // minus the TB price times the TB quantity: a price of 50 and a quantity of 4 give
                // -200.
                if (!zbitem.ContainsKey(item.Key))
                {

                    if (QingBiaoCfg.DuoQingDan)
                    {
                        this.InsertError_QingDanItem(ref this.dtError_QingDanItem,
                             BiaoDuanGuid,
                               item.Value.DanWeiGCNO,
                               item.Value.DanWeiGCName,
                             DanWeiGuid,
                             DanWeiName,
                               QingDanNo,
                               QingDanName,
                               QingDanName,
                               "",
                               1,
                               this.GetTiaoZhengJE(QingDanNo, DanWeiGCNo, DanWeiGuid, "901", "9", BiaoDuanGuid, zbitem, tbitem),
                               "901",
                               "9",
                               item.Value.Row_ID
                               );
                    }
                }
                #endregion
                #region 清单信息和正确清单信息对比
                else
                {
                    // Each failed comparison appends a digit code to QingDanNo2 and a "~"-ended
                    // segment to RightContent and ErrorContent. Name, feature and unit are
                    // compared after FormatSpecialStr on both sides. A wrong name and a wrong
                    // unit, for example, give QingDanNo2 "1,3,".
                    if ((this.IsCheckQingDanMC == "1")
                        && (QingBiaoCfg.QingDanMcError
                        && (ComFunction.FormatSpecialStr(QingDanName) != ComFunction.FormatSpecialStr(zbitem[item.Key].QingDanName))))
                    {
                        QingDanNo2 += "1,";
                        RightContent += "正确清单名称：" + zbitem[item.Key].QingDanName + "~";
                        ErrorContent += "错误清单名称：" + QingDanName + "~";
                    }

                    if ((this.IsCheckQingDanTZ == "1")
                        && (QingBiaoCfg.QingDanXMTZError
                        && (ComFunction.FormatSpecialStr(XiangMuTZ) != ComFunction.FormatSpecialStr(zbitem[item.Key].XiangMuTZ))))
                    {
                        QingDanNo2 += "2,";
                        RightContent += "正确项目特征：" + zbitem[item.Key].XiangMuTZ + "~";
                        ErrorContent += "错误项目特征：" + XiangMuTZ + "~";
                    }

                    if (QingBiaoCfg.QingDanDwError && (ComFunction.FormatSpecialStr(Unit) != ComFunction.FormatSpecialStr(zbitem[item.Key].Unit)))
                    {
                        QingDanNo2 += "3,";
                        RightContent += "正确清单单位：" + zbitem[item.Key].Unit + "~";
                        ErrorContent += "错误清单单位：" + Unit + "~";
                    }

                    if (QingBiaoCfg.QingDanSlError)
                    {
                        if (Quantity != ComFunction.GetQuantity(zbitem[item.Key].Quantity.ToString()))
                        {
                            QingDanNo2 += "4,";
                            RightContent += "正确清单数量：" + ComFunction.GetQuantity(zbitem[item.Key].Quantity.ToString()) + "~";
                            ErrorContent += "错误清单数量：" + Quantity + "~";
                        }
                    }
                    // The codes are passed to ComFunction.GetErrorType, whose result is split on
                    // '~'. Index 0 becomes the ErrorType stored and passed to GetTiaoZhengJE;
                    // index 1 is parsed as ErrorNum. This static helper is not the
                    // DataView-returning GetErrorType of this class.
                    if (QingDanNo2 != "")
                    {
                        this.InsertError_QingDanItem(ref this.dtError_QingDanItem,
                               BiaoDuanGuid,
                               DanWeiGCNo,
                               item.Value.DanWeiGCName,
                               DanWeiGuid,
                               DanWeiName,
                               QingDanNo,
                               QingDanName,
                               ErrorContent,
                               RightContent,
                               Convert.ToInt32(ComFunction.GetErrorType(QingDanNo2).Split(new char[] { '~' })[1]),
                               this.GetTiaoZhengJE(QingDanNo, DanWeiGCNo, DanWeiGuid, "100", ComFunction.GetErrorType(QingDanNo2).Split(new char[] { '~' })[0], BiaoDuanGuid, zbitem, tbitem),
                               "100",
                               ComFunction.GetErrorType(QingDanNo2).Split(new char[] { '~' })[0],
                               item.Value.Row_ID
                               );
                    }
                }
                #endregion
            }
            #region 清单重复
            // Every TB item flagged Isduplicate gets a row with zero adjustment. The DanWei fields
            // come from the item itself, and the type comes from index 0 of
            // ComFunction.GetErrorType("18").
            if (QingBiaoCfg.QingDanCFError)
            {
                foreach (PingBiao_TB_QingDanItem model in tbitem.Values)
                {
                    if (model.Isduplicate)
                    {
                        this.InsertError_QingDanItem(ref this.dtError_QingDanItem,
                         BiaoDuanGuid,
                         model.DanWeiGCNO,
                         model.DanWeiGCName,
                         model.DanWeiGuid,
                         model.DanWeiName,
                         model.QingDanNO,
                         model.QingDanName,
                         "",
                         "",
                         1,
                         0,
                         "100",
                         ComFunction.GetErrorType("18").Split(new char[] { '~' })[0],
                         model.Row_ID
                     );
                    }
                }

            }
            #endregion
            #region 插入一下数据库就放下去清标了,否则数据缺失
            // Only a buffer holding at least one row is saved, in batches of 500.
            if (this.dtError_QingDanItem.Rows.Count > 0)
            {
                this.ExecDBSaveTable_SqlBulkCopy(this.dtError_QingDanItem, this.tableName, 500, this.fieldList);
            }
            #endregion

            #region  //验证 单位工程是否数量一致
            // The structure checks take the same arguments, but ischecked lets each run only on
            // its first unit project per DanWei.
            if (QingBiaoCfg.CheckDanWeiGC)
            {
                this.CheckDanWeiGC(BiaoDuanGuid, DanWeiGuid, DanWeiName, DanWeiGCNo, DanWeiGCName);
            }
            #endregion
            #region  //验证 单位工程 父节点不一致
            if (QingBiaoCfg.CheckDanWeiGC_ParentNo)
            {
                this.CheckDanWeiGC_ParentNo(BiaoDuanGuid, DanWeiGuid, DanWeiName, DanWeiGCNo, DanWeiGCName);
            }
            #endregion
            #region  //验证 单向工程是否数量一致
            if (QingBiaoCfg.CheckDanXiangGC)
            {
                this.CheckDanXiangGC(BiaoDuanGuid, DanWeiGuid, DanWeiName, DanWeiGCNo, DanWeiGCName);
            }
            #endregion

            #region 标题清单
            if (QingBiaoCfg.QingDanBTValidCheck)
            {
                CheckItemBT(BiaoDuanGuid, DanWeiGuid, DanWeiName, DanWeiGCNo, DanWeiGCName);
            }
            #endregion
        }
        /// <summary>
        /// Checks title items the same way as ordinary items, in a local table. The error types are
        /// literal text rather than codes, and every adjustment is 0. The table is saved at the end
        /// whether or not it holds any rows.
        /// </summary>
        protected virtual void CheckItemBT(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName, string DanWeiGCNo, string DanWeiGCName)
        {
            DataTable dt = this.BeginInsert(tableName, fieldList);//获取需要插入的录入的值和result对象的错误值
            Dictionary<string, PingBiao_ZB_QingDanBTItem> zbitem = null;
            // The lists may still be null when the title flag was off during loading, so a null
            // list counts as empty.
            if (this.lstZBBTs != null && this.lstZBBTs.ContainsKey(DanWeiGCNo))
            {
                zbitem = this.lstZBBTs[DanWeiGCNo];
            }
            else
            {
                zbitem = new Dictionary<string, PingBiao_ZB_QingDanBTItem>();
            }

            Dictionary<string, PingBiao_TB_QingDanBTItem> tbitem = null;
            if (this.lstTBBTs != null && this.lstTBBTs.ContainsKey(DanWeiGCNo))
            {
                tbitem = this.lstTBBTs[DanWeiGCNo];
            }
            else
            {
                tbitem = new Dictionary<string, PingBiao_TB_QingDanBTItem>();
            }

            #region 缺清单标题
            if (QingBiaoCfg.QueQingDanBT)
            {
                // A ZB title with no TB match is reported as missing, with its Mc as the right
                // content and RowID 0.
                foreach (var item in zbitem)
                {
                    if (!tbitem.ContainsKey(item.Key))
                    {
                        this.InsertError_QingDanItem(
                           ref dt,
                           BiaoDuanGuid,
                           item.Value.DanWeiGCNO,
                           item.Value.DanWeiGCName,
                           DanWeiGuid,
                           DanWeiName,
                           item.Value.QingDanNo,
                           item.Value.Mc,
                            "",
                           item.Value.Mc,
                            1,
                           0,
                           "801",
                           "清单标题缺项目",
                           0
                           );
                    }
                }
            }
            #endregion
            #region  清单标题数据验证
            // Title items are keyed the same way as their ZB counterparts. Xh is stored as the
            // item number.
            foreach (var item in tbitem)
            {
                string QingDanNo = item.Value.Xh;
                string QingDanName = item.Value.Mc;
                string Unit = item.Value.Unit;
                decimal Quantity = item.Value.Quantity;

                string QingDanNo2 = "";
                string RightContent = "";
                string ErrorContent = "";


                #region 信息不存在
                // A TB title key with no ZB match is reported as extra only under DuoQingDanBT.
                if (!zbitem.ContainsKey(item.Key))
                {
                    #region 清单标记多清单
                    if (QingBiaoCfg.DuoQingDanBT)
                    {
                        this.InsertError_QingDanItem(ref dt,
                            BiaoDuanGuid,
                            item.Value.DanWeiGCNO,
                            item.Value.DanWeiGCName,
                            DanWeiGuid,
                            DanWeiName,
                            QingDanNo,
                            QingDanName,
                            QingDanName,
                            "",
                            1,
                            0,
                            "901",
                            "清单标题多项目",
                            item.Value.Row_ID
                            );
                    }
                    #endregion
                }
                #endregion
                #region 清单信息和正确清单信息对比
                else
                {
                    if (QingBiaoCfg.QingDanBTMcError && ComFunction.FormatSpecialStr(QingDanName) != ComFunction.FormatSpecialStr(zbitem[item.Key].Mc))
                    {
                        QingDanNo2 += "名称错误,";
                        RightContent += "正确清单名称：" + zbitem[item.Key].Mc + "~";
                        ErrorContent += "错误清单名称：" + QingDanName + "~";
                    }

                    if (QingBiaoCfg.QingDanBTDwError && ComFunction.FormatSpecialStr(Unit) != ComFunction.FormatSpecialStr(zbitem[item.Key].Unit))
                    {
                        QingDanNo2 += "单位错误,";
                        RightContent += "正确清单单位：" + zbitem[item.Key].Unit + "~";
                        ErrorContent += "错误清单单位：" + Unit + "~";
                    }

                    // Title quantities are compared as decimals; GetQuantity only formats them for
                    // the message.
                    if (QingBiaoCfg.QingDanBTSlError && Quantity != zbitem[item.Key].Quantity)
                    {
                        QingDanNo2 += "数量错误,";
                        RightContent += "正确清单数量：" + ComFunction.GetQuantity(zbitem[item.Key].Quantity.ToString()) + "~";
                        ErrorContent += "错误清单数量：" + ComFunction.GetQuantity(Quantity.ToString()) + "~";
                    }
                    // A trailing comma is trimmed and a prefix added. For example, "名称错误,单位错误,"
                    // becomes "清单标题名称错误,单位错误". That string is then both the stored ErrorType and
                    // the input that gives ErrorNum.
                    if (!string.IsNullOrEmpty(QingDanNo2.TrimEnd(new char[] { ',' })))
                    {
                        QingDanNo2 = "清单标题" + QingDanNo2.TrimEnd(new char[] { ',' });
                    }

                    if (QingDanNo2 != "")
                    {
                        this.InsertError_QingDanItem(ref dt,
                               BiaoDuanGuid,
                               DanWeiGCNo,
                               item.Value.DanWeiGCName,
                               DanWeiGuid,
                               DanWeiName,
                               QingDanNo,
                               QingDanName,
                               ErrorContent,
                               RightContent,
                               Convert.ToInt32(ComFunction.GetErrorType(QingDanNo2).Split(new char[] { '~' })[1]),
                               0,
                               "100",
                               QingDanNo2,
                               item.Value.Row_ID
                               );
                    }
                }
                #endregion
            }
            #endregion
            #region 清单标题重复
            // Duplicates come from a separate loader filtered to this BiaoDuan, unit project and
            // DanWei, not from the cached lstTBBTs. GetRepeatQD returns the repeated titles.
            if (QingBiaoCfg.QingDanBTCFError)
            {
                PingBiao_TB_QingDanBTItem bll = new PingBiao_TB_QingDanBTItem(this);
                bll.GetItems(BiaoDuanGuid, DanWeiGCNo, DanWeiGuid);
                var list = bll.GetRepeatQD();
                foreach (PingBiao_TB_QingDanBTItem item in list)
                {
                    InsertError_QingDanItem(
             ref dt,
            BiaoDuanGuid,
              item.DanWeiGCNO,
              item.DanWeiGCName,
              item.DanWeiGuid,
              item.DanWeiName,
              item.Xh,
              item.Mc,
             "",
             "",
            1,
            0,
            "100",
            "清单标题重复",
            item.Row_ID
        );
                }
            }
            #endregion
            this.ExecDBSaveTable_SqlBulkCopy(dt, this.tableName, 500, this.fieldList);
        }
        /// <summary>
        /// Compares the unit-project rows returned for "ZB001" with those returned for this DanWei
        /// and reports wrong names, missing unit projects and extra unit projects.
        /// </summary>
        protected virtual void CheckDanWeiGC(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName, string DanWeiGCNo, string DanWeiGCName)
        {
            //之前检查过直接中断
            if (ischecked.Contains(DanWeiGuid))
            {
                return;
            }
            // The DanWei is marked before any work, so a failure later in this method does not
            // make the check repeat.
            ischecked.Add(DanWeiGuid);

            DataView zbdv = SelectDWGC(BiaoDuanGuid, "ZB001");

            DataView dv1 = SelectDWGC(BiaoDuanGuid, DanWeiGuid);
            DataTable dt = this.BeginInsert(tableName, fieldList);//获取需要插入的录入的值和result对象的错误值
            #region  //单位工程名称错误
            // Each DanWei unit project is matched on DanweiGCNo, and only the first matching ZB
            // row's name is compared.
            foreach (DataRowView dr in dv1)
            {
                zbdv.RowFilter = "DanweiGCNo='" + dr["DanweiGCNo"] + "'";
                if (zbdv.Count > 0)
                {
                    if (zbdv[0]["DanWeiGCName"].ToString() != dr["DanWeiGCName"].ToString())
                    {
                        this.InsertError_QingDanItem(
                       ref dt,
                       BiaoDuanGuid,
                       zbdv[0]["DanWeiGCNO"].ToString(),
                       zbdv[0]["DanWeiGCName"].ToString(),
                       DanWeiGuid,
                       DanWeiName,
                         "",
                         "",
                         dr["DanWeiGCName"].ToString(),
                       zbdv[0]["DanWeiGCName"].ToString(),
                        1,
                       0,
                       "",
                       "单位工程名称错误",
                       0
                       );
                    }
                }
            }
            #endregion
            #region  //缺单位工程
            // The filter left by the name loop must be cleared so that every ZB row is visited.
            // Each ZB row either reports a missing unit project or removes the first matching
            // DanWei row from dv1's table. For example, with ZB 01 and 02 and DanWei 02 and 03, 01
            // is missing, 02 is removed and 03 is left over.
            zbdv.RowFilter = "";
            foreach (DataRowView dr in zbdv)
            {
                dv1.RowFilter = "DanweiGCNo='" + dr["DanweiGCNo"] + "'";
                if (dv1.Count == 0)
                {
                    this.InsertError_QingDanItem(
                        ref dt,
                        BiaoDuanGuid,
                        dr["DanweiGCNo"].ToString(),
                        dr["DanWeiGCName"].ToString(),
                       DanWeiGuid,
                       DanWeiName,
                         "",
                         "",
                         "",
                       dr["DanWeiGCName"].ToString(),
                        1,
                       0,
                       "801",
                       "缺单位工程",
                       0
                       );
                }
                else
                {
                    dv1.Table.Rows.Remove(dv1[0].Row);
                }
            }
            #endregion
            #region  //多单位工程
            // The removals are committed and the filter cleared, so the loop lists only DanWei
            // rows that matched no ZB row. A number the DanWei has twice loses one copy per ZB
            // row, so the second copy is reported as extra.
            dv1.Table.AcceptChanges();
            dv1.RowFilter = "";
            foreach (DataRowView dr in dv1)
            {
                this.InsertError_QingDanItem(
                    ref dt,
                    BiaoDuanGuid,
                    dr["DanWeiGCNO"].ToString(),
                    dr["DanWeiGCName"].ToString(),
                   DanWeiGuid,
                   DanWeiName,
                     "",
                     "",
                     dr["DanWeiGCName"].ToString(),
                       "",
                   1,
                   0,
                   "901",
                   "多单位工程",
                   0
                   );
            }
            #endregion
            this.ExecDBSaveTable_SqlBulkCopy(dt, this.tableName, 500, this.fieldList);
        }

        /// <summary>
        /// Uses the same matching and removal scheme as CheckDanWeiGC, with its own ischecked key,
        /// to report missing and extra DanXiang projects. It has no name check.
        /// </summary>
        protected virtual void CheckDanXiangGC(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName, string DanWeiGCNo, string DanWeiGCName)
        {
            if (ischecked.Contains(DanWeiGuid + "DXGC"))
            {
                return;
            }
            ischecked.Add(DanWeiGuid + "DXGC");

            // The ZB side comes from SelectZhaoBiaoDWGC with "1", and the DanWei side from
            // SelectDXGC.
            DataView zbdv = SelectZhaoBiaoDWGC(BiaoDuanGuid, "1");

            DataView DXGCdv = SelectDXGC(BiaoDuanGuid, DanWeiGuid);
            DataTable dt = this.BeginInsert(tableName, fieldList);//获取需要插入的录入的值和result对象的错误值
            #region  //缺单项工程
            foreach (DataRowView dr in zbdv)
            {
                DXGCdv.RowFilter = "DanweiGCNo='" + dr["DanweiGCNo"] + "'";
                if (DXGCdv.Count == 0)
                {
                    this.InsertError_QingDanItem(
                           ref dt,
                           BiaoDuanGuid,
                           dr["DanweiGCNo"].ToString(),
                           dr["DanWeiGCName"].ToString(),
                          DanWeiGuid,
                          DanWeiName,
                            "",
                            "",
                            "",
                          dr["DanWeiGCName"].ToString(),
                           1,
                          0,
                          "801",
                          "缺单项工程",
                          0
                          );
                }
                else
                {
                    DXGCdv.Table.Rows.Remove(DXGCdv[0].Row);
                }
            }
            #endregion
            #region  //多单项工程
            // As in CheckDanWeiGC, only rows never removed by the loop above remain to be listed
            // as extra.
            DXGCdv.Table.AcceptChanges();
            DXGCdv.RowFilter = "";
            foreach (DataRowView dr in DXGCdv)
            {
                this.InsertError_QingDanItem(
                    ref dt,
                    BiaoDuanGuid,
                    dr["DanWeiGCNO"].ToString(),
                    dr["DanWeiGCName"].ToString(),
                   DanWeiGuid,
                   DanWeiName,
                     "",
                     "",
                     dr["DanWeiGCName"].ToString(),
                       "",
                   1,
                   0,
                   "901",
                   "多单项工程",
                   0
                   );
            }
            #endregion
            this.ExecDBSaveTable_SqlBulkCopy(dt, this.tableName, 500, this.fieldList);
        }
        /// <summary>
        /// Reports each DanWei unit project whose Parent_No differs from that of the ZB row with
        /// the same number.
        /// </summary>
        protected virtual void CheckDanWeiGC_ParentNo(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName, string DanWeiGCNo, string DanWeiGCName)
        {
            //之前检查过直接中断
            if (ischecked.Contains(DanWeiGuid + "DanWeiGC_ParentNo"))
            {
                return;
            }
            ischecked.Add(DanWeiGuid + "DanWeiGC_ParentNo");
            //对应的数据
            DataView zbdv = SelectDWGC(BiaoDuanGuid, "ZB001");

            DataView dv1 = SelectDWGC(BiaoDuanGuid, DanWeiGuid);

            DataTable dt = this.BeginInsert(tableName, fieldList);//获取需要插入的录入的值和result对象的错误值

            #region  //父节点不一致
            foreach (DataRowView dr in dv1)
            {
                // GetDvValue returns "" when ZB has no such number. An empty DanWei parent then
                // matches, and any non-empty parent is reported.
                string Parent_NO = GetDvValue(zbdv, "DanWeiGCNO='" + dr["DanWeiGCNO"].ToString() + "'", "Parent_No");
                if (dr["Parent_No"].ToString() != Parent_NO)
                {
                    this.InsertError_QingDanItem(
                        ref dt,
                        BiaoDuanGuid,
                        dr["DanWeiGCNO"].ToString(),
                        dr["DanWeiGCName"].ToString(),
                       DanWeiGuid,
                       DanWeiName,
                         "",
                         "",
                         dr["DanWeiGCName"].ToString(),
                           "",
                       1,
                       0,
                       "901",
                       dr["DanWeiGCName"].ToString() + "的单项工程不正确",
                       0
                       );
                }
            }
            #endregion

            this.ExecDBSaveTable_SqlBulkCopy(dt, this.tableName, 500, this.fieldList);
        }
        /// <summary>
        /// Returns the first matching row's field, or "" when nothing matches. The filter stays set
        /// on dv, so a caller that reuses the view must reset RowFilter.
        /// </summary>
        protected string GetDvValue(DataView dv, string RowFilter, string Field)
        {
            dv.RowFilter = RowFilter;
            if (dv.Count == 0)
            {
                return "";
            }
            return dv[0][Field].ToString();
        }

        /// <summary>
        /// Works out the adjustment amount for one item. The TB unit price is preferred, with the
        /// ZB price as a fallback; quantities that are absent stay 0. For "100", only the listed
        /// error types get price times (ZB minus TB): 20 * (10 - 12) = -40. Every other case
        /// returns 0.
        /// </summary>
        protected virtual decimal GetTiaoZhengJE(string QingDanNo, string DanWeiGCNo, string DanWeiGuid, string TiaoZhengType, string ErrorType, string BiaoDuanGuid, Dictionary<string, PingBiao_ZB_QingDanItem> lstZB, Dictionary<string, PingBiao_TB_QingDanItem> lstTB)
        {
            decimal UnitPrice = 0;
            decimal ZBQuantity = 0;
            decimal TBQuantity = 0;
            if (lstTB.ContainsKey(QingDanNo))
            {
                UnitPrice = lstTB[QingDanNo].ZongHeUnitPrice;
            }
            else if (lstZB.ContainsKey(QingDanNo))
            {
                UnitPrice = lstZB[QingDanNo].ZongheUnitPrice;
            }
            if (lstZB.ContainsKey(QingDanNo))
            {
                ZBQuantity = lstZB[QingDanNo].Quantity;
            }
            if (lstTB.ContainsKey(QingDanNo))
            {
                TBQuantity = lstTB[QingDanNo].Quantity;
            }
            //缺清单
            if (TiaoZhengType == "801")
            {
                return UnitPrice * ZBQuantity;
            }
            //缺工程量
            if (TiaoZhengType == "802")
            {
                return 0;
            }
            //缺人材机
            if (TiaoZhengType == "803")
            {
                return 0;
            }
            //多清单
            if (TiaoZhengType == "901")
            {
                return -UnitPrice * TBQuantity;
            }
            //不考虑国产调内
            if (TiaoZhengType == "902")
            {
                return 0;
            }
            //数据错误
            if (TiaoZhengType == "100")
            {
                if (ErrorType == "1" || ErrorType == "3" || ErrorType == "4" || ErrorType == "7" || ErrorType == "10" || ErrorType == "12" || ErrorType == "13" || ErrorType == "16")
                {
                    return UnitPrice * (ZBQuantity - TBQuantity);
                }
                else
                {
                    return 0;
                }
            }
            return 0;
        }
        #endregion
        #region 资料初始化
        /// <summary>
        /// Deletes every result row for the inherited BiaoDuanGuid, treating null as "" and
        /// doubling single quotes in the value.
        /// </summary>
        public virtual void PingBiao_QingDanItemAccordCheck_Reset()
        {
            this.ExecuteNonQuery("delete from " + tableName + " where BiaoDuanGuid='" + (BiaoDuanGuid ?? "").Replace("'", "''") + "'");
        }
        #endregion
        #region 清标初始化

        /// <summary>
        /// Runs the same delete as PingBiao_QingDanItemAccordCheck_Reset.
        /// </summary>
        public override void QingBiao_Reset()
        {
            this.ExecuteNonQuery("delete from " + tableName + " where BiaoDuanGuid='" + (BiaoDuanGuid ?? "").Replace("'", "''") + "'");
        }

        #endregion

        #region 功能函数

        /// <summary>
        /// Adds one row to dtError by position in fieldList order. RowGuid is new for each row,
        /// ISTiaoZheng is always "1" and TiaoZhengRemark is always "".
        /// </summary>
        public void InsertError_QingDanItem(
            ref DataTable dtError,
            string BiaoDuanGuid,
            string DanWeiGCNo,
            string DanWeiGCName,
            string DanWeiGuid,
            string DanWeiName,
            string QingDanNo,
            string QingDanName,
            string ErrorContent,
            string RightContent,
            int ErrorNum,
            decimal TiaoZhengTotal,
            string TiaoZhengType,
            string ErrorType,
            int RowID_QingDanItem)
        {
            object[] oo = {
                  Guid.NewGuid().ToString(),
                  BiaoDuanGuid,
                  DanWeiGCNo,
                  DanWeiGCName,
                  DanWeiGuid,
                  DanWeiName,
                  QingDanNo,
                  QingDanName,
                  ErrorContent,
                  RightContent,
                  ErrorNum,
                  TiaoZhengTotal,
                  "1",
                  TiaoZhengType,
                  "",
                  ErrorType,
                  RowID_QingDanItem
              };
            
            dtError.Rows.Add(oo);

        }

        /// <summary>
        /// Parses ErrorType with Convert.ToInt16, so text that is not a number throws. The result
        /// selects code items whose ItemValue starts with "8" for 8, "9" for 9 and "1" for anything
        /// else. Oracle uses substr and other databases use substring.
        /// </summary>
        public DataView GetErrorType(string ErrorType)
        {
            DataView dv;
            switch (Convert.ToInt16(ErrorType))
            {
                // 缺清单
                case 8:
                    {
                        if (this.IsOracle())
                        {
                            dv = ExecuteDataView("select * from VIEW_CodeMain_CodeItems where codename='符合性检查_调整方式' and substr(ItemValue,1,1)='8'");
                        }
                        else
                        {
                            dv = ExecuteDataView("select * from VIEW_CodeMain_CodeItems where codename='符合性检查_调整方式' and substring(ItemValue,1,1)='8'");
                        }
                        break;
                    }
                // 多清单
                case 9:
                    {
                        if (this.IsOracle())
                        {
                            dv = ExecuteDataView("select * from VIEW_CodeMain_CodeItems where codename='符合性检查_调整方式' and substr(ItemValue,1,1)='9'");
                        }
                        else
                        {
                            dv = ExecuteDataView("select * from VIEW_CodeMain_CodeItems where codename='符合性检查_调整方式' and substring(ItemValue,1,1)='9'");
                        }
                        break;
                    }
                default:
                    {
                        if (this.IsOracle())
                        {
                            dv = ExecuteDataView("select * from VIEW_CodeMain_CodeItems where codename='符合性检查_调整方式' and substr(ItemValue,1,1)='1'");
                        }
                        else
                        {
                            dv = ExecuteDataView("select * from VIEW_CodeMain_CodeItems where codename='符合性检查_调整方式' and substring(ItemValue,1,1)='1'");
                        }
                        break;
                    }
            }
            return dv;
        }
        #endregion
    }
}
