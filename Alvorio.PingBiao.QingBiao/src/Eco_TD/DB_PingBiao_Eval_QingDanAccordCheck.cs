/*
 * Compares one group of bill items against another for each DanWeiGCNo and records every
 * difference as a row in a result table. Init picks the table name for the database dialect. The
 * CheckItem overloads then fill cached dictionaries: the ZB side for the whole BiaoDuanGuid, and
 * the TB side again for each DanWeiGuid. The five-argument override does the item comparison for
 * one DanWeiGCNo and bulk-saves the rows it collected. It then runs optional structure checks on
 * DanWeiGC, Parent_No and DanXiangGC, and the matching comparison for the BT item lists. In each
 * comparison the ZB value is the one written as RightContent and the TB value as ErrorContent, and
 * GetTiaoZhengJE prices each difference from unit price and quantity.
 */
using System;
using System.Data;
using System.Data.Common;
using Alvorio.PingBiao.QingBiao;
using Alvorio.PingBiao.QingBiao.Entity;
using System.Collections.Generic;
using System.Collections.ObjectModel;
namespace Alvorio.PingBiao.QingBiao.Eco_TD
{
    /// <summary>
    /// Every check is switched on or off by a QingBiaoCfgTD flag, and every error row goes to the
    /// same tableName with the same fieldList.
    /// </summary>
    public class DB_PingBiao_Eval_QingDanAccordCheck : QingBiaoBase
    {
        /// <summary>
        /// Outer key is DanWeiGCNo, as the five-argument CheckItem indexes it; inner dictionaries
        /// are compared by key between the ZB and TB sides.
        /// </summary>
        protected Dictionary<string, Dictionary<string, PingBiao_ZB_QingDanItem>> lstZBs;
        protected Dictionary<string, Dictionary<string, PingBiao_TB_QingDanItem>> lstTBs;
        /// <summary>
        /// The BT caches are filled only while QingBiaoCfgTD.QingDanBTValidCheck is on; lstTBBTs is
        /// replaced on every three-argument CheckItem call for the current DanWeiGuid.
        /// </summary>
        protected Dictionary<string, Dictionary<string, PingBiao_ZB_QingDanBTItem>> lstZBBTs;
        protected Dictionary<string, Dictionary<string, PingBiao_TB_QingDanBTItem>> lstTBBTs;
        /// <summary>
        /// Stays empty until Init runs, so Init must be called before any check or reset that uses
        /// it.
        /// </summary>
        protected string tableName = "";
        /// <summary>
        /// Column order here must match the object array built in InsertError_QingDanItem, since
        /// rows are added positionally and bulk-copied with this list.
        /// </summary>
        protected string fieldList = "";
        /// <summary>
        /// Only the exact string "1" enables the name and feature comparisons, on top of the
        /// matching config flags; any other value turns them off.
        /// </summary>
        protected string IsCheckQingDanMC = "1";
        protected string IsCheckQingDanTZ = "1";
        /// <summary>
        /// Guard keys for the once-per-DanWeiGuid structure checks: the bare DanWeiGuid, or it with
        /// the suffix "DXGC" or "DanWeiGC_ParentNo". Nothing here clears it, so the guards last for
        /// the object's lifetime.
        /// </summary>
        protected Collection<string> ischecked = new Collection<string>();
        public DB_PingBiao_Eval_QingDanAccordCheck()
        {

        }
        /// <summary>
        /// Runs the base initialisation first, so IsOracle can see the connection, then sets the
        /// dialect-specific table name and the fixed column list.
        /// </summary>
        public override void Init(string BiaoDuanGuid, Microsoft.Practices.EnterpriseLibrary.Data.Database db, DbConnection conn)
        {
            base.Init(BiaoDuanGuid, db, conn);
            // The two dialects use different table names for the same result table.
            if (IsOracle())
            {
                tableName = "PB_Eval_QingDanAccordCheck";
            }
            else
            {
                tableName = "PingBiao_Eval_QingDanAccordCheck";
            }
            fieldList = "RowGuid,BiaoDuanGuid,DanWeiGCNo,DanWeiGCName,DanWeiGuid,DanWeiName,QingDanNO,QingDanName,ErrorContent,RightContent,ErrorNum,TiaoZhengTotal,ISTiaoZheng,TiaoZhengType,TiaoZhengRemark,ErrorType,RowID_QingDanItem";
        }
        /// <summary>
        /// Preloads the ZB items, and the BT ZB items when enabled, for the whole BiaoDuanGuid
        /// before handing off to the base class. The per-DanWeiGuid calls can then reuse them.
        /// </summary>
        public override void CheckItem(string BiaoDuanGuid)
        {
            lstZBs = new PingBiao_ZB_QingDanItem(this).GetItems(BiaoDuanGuid);
            if (QingBiaoCfgTD.QingDanBTValidCheck)
            {
                lstZBBTs = new PingBiao_ZB_QingDanBTItem(this).GetItems(BiaoDuanGuid);
            }
            base.CheckItem(BiaoDuanGuid);
        }
        /// <summary>
        /// Loads the data for one DanWeiGuid before calling the base class. GetStartTick and
        /// GetSpanSecond bracket three phases: the ZB and BT loads, the TB load and the base call.
        /// </summary>
        public override void CheckItem(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName)
        {
            long start = GetStartTick();
            // Loads the ZB side only if the single-argument CheckItem has not already cached it.
            if (lstZBs == null)
            {
                lstZBs = new PingBiao_ZB_QingDanItem(this).GetItems(BiaoDuanGuid);
            }
            if (QingBiaoCfgTD.QingDanBTValidCheck)
            {
                if (lstZBBTs == null)
                {
                    lstZBBTs = new PingBiao_ZB_QingDanBTItem(this).GetItems(BiaoDuanGuid);
                }
                // The TB side belongs to one DanWeiGuid, so it is reloaded on every call rather
                // than cached like the ZB side.
                lstTBBTs = new PingBiao_TB_QingDanBTItem(this).GetItems(BiaoDuanGuid, DanWeiGuid);
            }
            GetSpanSecond(start);
            start = GetStartTick();
            // Overwrites lstTBs, so after this call the cache holds only the current DanWeiGuid's
            // items.
            lstTBs = new PingBiao_TB_QingDanItem(this).GetItems(BiaoDuanGuid, DanWeiGuid);
            GetSpanSecond(start);
            start = GetStartTick();

            base.CheckItem(BiaoDuanGuid, DanWeiGuid, DanWeiName);
            GetSpanSecond(start);
        }
        /// <summary>
        /// Compares the ZB and TB items of one DanWeiGCNo and records three kinds of error:
        /// missing, extra and mismatched. Duplicates follow if enabled. It saves the rows, then
        /// runs the optional structure checks and the BT comparison, each of which saves its own
        /// rows.
        /// </summary>
        protected override void CheckItem(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName, string DanWeiGCNo, string DanWeiGCName)
        {
            DataTable dtError = BeginInsert(tableName, fieldList);

            Dictionary<string, PingBiao_ZB_QingDanItem> dicZB = null;
            Dictionary<string, PingBiao_TB_QingDanItem> dicTB = null;
            // Uses the cached dictionary when it holds this DanWeiGCNo, otherwise queries just
            // this DanWeiGCNo.
            if (lstZBs != null && lstZBs.ContainsKey(DanWeiGCNo))
            {
                dicZB = lstZBs[DanWeiGCNo];
            }
            else
            {
                dicZB = new PingBiao_ZB_QingDanItem(this).GetItems(BiaoDuanGuid, DanWeiGCNo);
            }
            if (lstTBs != null && lstTBs.ContainsKey(DanWeiGCNo))
            {
                dicTB = lstTBs[DanWeiGCNo];
            }
            else
            {
                dicTB = new PingBiao_TB_QingDanItem(this).GetItems(BiaoDuanGuid, DanWeiGCNo, DanWeiGuid);
            }

            // Missing item: a ZB key absent from the TB side. It is written with TiaoZhengType
            // "801" and ErrorType "8", an empty ErrorContent, the ZB name as RightContent and row
            // id 0.
            if (QingBiaoCfgTD.QueQingDan)
            {
                foreach (var item in dicZB)
                {
                    if (!dicTB.ContainsKey(item.Key))
                    {
                        //1.少清单
                        InsertError_QingDanItem(ref dtError, BiaoDuanGuid, item.Value.DANWEIGCNO, item.Value.DanWeiGCName, DanWeiGuid, DanWeiName, item.Value.QingDanNO, item.Value.QingDanName, "", item.Value.QingDanName, 1, GetTiaoZhengJE(item.Value.QingDanNO, DanWeiGCNo, DanWeiGuid, "801", "8", BiaoDuanGuid, dicZB, dicTB), "801", "8", 0);
                    }
                }
            }

            // Each TB entry is either extra (key not on the ZB side) or compared field by field
            // with its ZB counterpart.
            foreach (var item in dicTB)
            {
                string item_QingDanNo = item.Value.QingDanNO;
                string item_QingDanName = item.Value.QingDanName;
                string item_QingDanTZ = item.Value.XiangMuTZ;
                string item_QingDanUnit = item.Value.Unit;
                // The quantity is turned into a string with ComFunction.GetQuantity so it can be
                // compared with the ZB quantity formatted the same way.
                string item_QingDanQuantity = ComFunction.GetQuantity(item.Value.Quantity.ToString());
                string item_QingDanError = "";
                string item_QingDanRightComment = "";
                string item_QingDanErrorComment = "";
                // Extra item: written with TiaoZhengType "901" and ErrorType "9", with the TB name
                // as ErrorContent and the TB row id.
                if (!dicZB.ContainsKey(item.Key))
                {
                    if (QingBiaoCfgTD.DuoQingDan)
                    {
                        //多清单
                        InsertError_QingDanItem(ref dtError, BiaoDuanGuid, item.Value.DanWeiGCNO, item.Value.DanWeiGCName, DanWeiGuid, DanWeiName, item_QingDanNo, item_QingDanName, item_QingDanName, "", 1, GetTiaoZhengJE(item_QingDanNo, DanWeiGCNo, DanWeiGuid, "901", "9", BiaoDuanGuid, dicZB, dicTB), "901", "9", item.Value.Row_ID);
                    }
                }
                else
                {
                    // Names are compared after ComFunction.FormatSpecialStr on both sides, so
                    // differences that function removes are not reported. Each failed check
                    // appends a code such as "1," and a "~"-terminated comment on both sides.
                    if (IsCheckQingDanMC == "1" && QingBiaoCfgTD.QingDanMcError && ComFunction.FormatSpecialStr(item_QingDanName) != ComFunction.FormatSpecialStr(dicZB[item.Key].QingDanName))
                    {
                        item_QingDanError += "1,";
                        item_QingDanRightComment += "正确清单名称：" + dicZB[item.Key].QingDanName + "~";
                        item_QingDanErrorComment += "错误清单名称：" + item_QingDanName + "~";
                    }
                    // Feature (XiangMuTZ) check, code "2,", also needs IsCheckQingDanTZ to be "1".
                    if (IsCheckQingDanTZ == "1" && QingBiaoCfgTD.QingDanXMTZError && ComFunction.FormatSpecialStr(item_QingDanTZ) != ComFunction.FormatSpecialStr(dicZB[item.Key].XiangMuTZ))
                    {
                        item_QingDanError += "2,";
                        item_QingDanRightComment += "正确项目特征：" + dicZB[item.Key].XiangMuTZ + "~";
                        item_QingDanErrorComment += "错误项目特征：" + item_QingDanTZ + "~";
                    }
                    // Unit check, code "3,", has no extra field switch; only the config flag
                    // controls it.
                    if (QingBiaoCfgTD.QingDanDwError && ComFunction.FormatSpecialStr(item_QingDanUnit) != ComFunction.FormatSpecialStr(dicZB[item.Key].Unit))
                    {
                        item_QingDanError += "3,";
                        item_QingDanRightComment += "正确清单单位：" + dicZB[item.Key].Unit + "~";
                        item_QingDanErrorComment += "错误清单单位：" + item_QingDanUnit + "~";
                    }
                    // Quantity check, code "4,". Both sides are formatted by GetQuantity, so
                    // values that format the same count as equal.
                    if (QingBiaoCfgTD.QingDanSlError)
                    {
                        if (item_QingDanQuantity != ComFunction.GetQuantity(dicZB[item.Key].Quantity.ToString()))
                        {
                            item_QingDanError += "4,";
                            item_QingDanRightComment += "正确清单数量：" + ComFunction.GetQuantity(dicZB[item.Key].Quantity.ToString()) + "~";
                            item_QingDanErrorComment += "错误清单数量：" + item_QingDanQuantity + "~";
                        }
                    }
                    // All mismatches of one item go into a single row. ComFunction.GetErrorType
                    // turns the code list, for example "1,3,", into a "~"-separated pair. Part [0]
                    // is used as ErrorType and part [1] is parsed as ErrorNum. The amount uses
                    // TiaoZhengType "100".
                    if (item_QingDanError != "")
                    {
                        InsertError_QingDanItem(ref dtError, BiaoDuanGuid, DanWeiGCNo, item.Value.DanWeiGCName, DanWeiGuid, DanWeiName, item_QingDanNo, item_QingDanName, item_QingDanErrorComment, item_QingDanRightComment, Convert.ToInt32(ComFunction.GetErrorType(item_QingDanError).Split(new char[] { '~' })[1]), GetTiaoZhengJE(item_QingDanNo, DanWeiGCNo, DanWeiGuid, "100", ComFunction.GetErrorType(item_QingDanError).Split(new char[] { '~' })[0], BiaoDuanGuid, dicZB, dicTB), "100", ComFunction.GetErrorType(item_QingDanError).Split(new char[] { '~' })[0], item.Value.Row_ID);
                    }
                }
            }
            // Duplicates are read from the Isduplicate flag on each TB entry. They get no amount,
            // and their DanWeiGuid and DanWeiName come from the entry itself rather than from the
            // parameters.
            if (QingBiaoCfgTD.QingDanCFError)
            {
                foreach (var item in dicTB.Values)
                {
                    if (item.Isduplicate)
                    {
                        //重复
                        InsertError_QingDanItem(ref dtError, BiaoDuanGuid, item.DanWeiGCNO, item.DanWeiGCName, item.DanWeiGuid, item.DanWeiName, item.QingDanNO, item.QingDanName, "", "", 1, 0, "100", ComFunction.GetErrorType("18").Split(new char[] { '~' })[0], item.Row_ID);
                    } 
                }
            }
            // Saves this DanWeiGCNo's rows in batches of 500 before the structure checks, which
            // start their own tables and save separately.
            ExecDBSaveTable_SqlBulkCopy(dtError, tableName, 500, fieldList);


            //单位工程检测
            if (QingBiaoCfgTD.CheckDanWeiGC)
            {
                CheckDanWeiGC(BiaoDuanGuid, DanWeiGuid, DanWeiName, DanWeiGCNo, DanWeiGCName);
            }
            if (QingBiaoCfgTD.CheckDanWeiGC_ParentNo)
            {
                CheckDanWeiGC_ParentNo(BiaoDuanGuid, DanWeiGuid, DanWeiName, DanWeiGCNo, DanWeiGCName);
            }
            if (QingBiaoCfgTD.CheckDanXiangGC)
            {
                CheckDanXiangGC(BiaoDuanGuid, DanWeiGuid, DanWeiName, DanWeiGCNo, DanWeiGCName);
            }

            if (QingBiaoCfgTD.QingDanBTValidCheck)
            {
                CheckItemBT(BiaoDuanGuid, DanWeiGuid, DanWeiName, DanWeiGCNo, DanWeiGCName);
            }
        }
        /// <summary>
        /// Repeats the item comparison for the BT lists. It differs in four ways: there is no
        /// feature check, the quantity is compared as a decimal, every amount is 0, and duplicates
        /// come from a fresh query instead of a flag.
        /// </summary>
        protected virtual void CheckItemBT(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName, string DanWeiGCNo, string DanWeiGCName)
        {
            DataTable dtError = BeginInsert(tableName, fieldList);

            Dictionary<string, PingBiao_ZB_QingDanBTItem> dicZB = null;
            Dictionary<string, PingBiao_TB_QingDanBTItem> dicTB = null;
            if (lstZBBTs != null && lstZBBTs.ContainsKey(DanWeiGCNo))
            {
                dicZB = lstZBBTs[DanWeiGCNo];
            }
            else
            {
                // Unlike the main comparison, a DanWeiGCNo absent from the cache is not queried:
                // an empty dictionary is used, so that side reports nothing missing or extra.
                dicZB = new Dictionary<string, PingBiao_ZB_QingDanBTItem>();
            }
            if (lstTBBTs != null && lstTBBTs.ContainsKey(DanWeiGCNo))
            {
                dicTB = lstTBBTs[DanWeiGCNo];
            }
            else
            {
                dicTB = new Dictionary<string, PingBiao_TB_QingDanBTItem>();
            }
            
            if (QingBiaoCfgTD.QueQingDanBT)
            {
                foreach (var item in dicZB)
                {
                    if (!dicTB.ContainsKey(item.Key))
                    {
                        //1.少清单
                        InsertError_QingDanItem(ref dtError, BiaoDuanGuid, item.Value.DanWeiGCNO, item.Value.DanWeiGCName, DanWeiGuid, DanWeiName, item.Value.QingDanNo, item.Value.Mc, "", item.Value.Mc, 1, 0, "801", "8", 0);
                    }
                }
            }

            // Xh serves as the QingDanNo and Mc as the name in the error rows.
            foreach (var item in dicTB)
            {
                string item_QingDanNo = item.Value.Xh;
                string item_QingDanName = item.Value.Mc;
                string item_QingDanUnit = item.Value.Unit;
                decimal item_QingDanQuantity = item.Value.Quantity;
                string item_QingDanError = "";
                string item_QingDanRightComment = "";
                string item_QingDanErrorComment = "";
                if (!dicZB.ContainsKey(item.Key))
                {
                    if (QingBiaoCfgTD.DuoQingDanBT)
                    {
                        //多清单
                        InsertError_QingDanItem(ref dtError, BiaoDuanGuid, item.Value.DanWeiGCNO, item.Value.DanWeiGCName, DanWeiGuid, DanWeiName, item_QingDanNo, item_QingDanName, item_QingDanName, "", 1, 0, "901", "9", item.Value.Row_ID);
                    }
                }
                else
                {
                    if (QingBiaoCfgTD.QingDanBTMcError && ComFunction.FormatSpecialStr(item_QingDanName) != ComFunction.FormatSpecialStr(dicZB[item.Key].Mc))
                    {
                        item_QingDanError += "1,";
                        item_QingDanRightComment += "正确清单名称：" + dicZB[item.Key].Mc + "~";
                        item_QingDanErrorComment += "错误清单名称：" + item_QingDanName + "~";
                    }
                    if (QingBiaoCfgTD.QingDanBTDwError && ComFunction.FormatSpecialStr(item_QingDanUnit) != ComFunction.FormatSpecialStr(dicZB[item.Key].Unit))
                    {
                        item_QingDanError += "3,";
                        item_QingDanRightComment += "正确清单单位：" + dicZB[item.Key].Unit + "~";
                        item_QingDanErrorComment += "错误清单单位：" + item_QingDanUnit + "~";
                    }
                    // A direct decimal comparison, so values that GetQuantity would format alike
                    // can still be reported as different.
                    if (QingBiaoCfgTD.QingDanBTSlError && item_QingDanQuantity != dicZB[item.Key].Quantity)
                    {
                        item_QingDanError += "4,";
                        item_QingDanRightComment += "正确清单数量：" + ComFunction.GetQuantity(dicZB[item.Key].Quantity.ToString()) + "~";
                        item_QingDanErrorComment += "错误清单数量：" + ComFunction.GetQuantity(item_QingDanQuantity.ToString()) + "~";
                    }
                    if (item_QingDanError != "")
                    {
                        InsertError_QingDanItem(ref dtError, BiaoDuanGuid, DanWeiGCNo, item.Value.DanWeiGCName, DanWeiGuid, DanWeiName, item_QingDanNo, item_QingDanName, item_QingDanErrorComment, item_QingDanRightComment, Convert.ToInt32(ComFunction.GetErrorType(item_QingDanError).Split(new char[] { '~' })[1]), 0, "100", ComFunction.GetErrorType(item_QingDanError).Split(new char[] { '~' })[0], item.Value.Row_ID);
                    }
                }
            }
            // A separate entity instance is filled for this DanWeiGCNo and DanWeiGuid, and
            // GetRepeatQD yields the repeated entries to report.
            if (QingBiaoCfgTD.QingDanBTCFError)
            {
                PingBiao_TB_QingDanBTItem entityTemp = new PingBiao_TB_QingDanBTItem(this);
                entityTemp.GetItems(BiaoDuanGuid, DanWeiGCNo, DanWeiGuid);
                foreach (var item in entityTemp.GetRepeatQD())
                {
                    //重复
                    InsertError_QingDanItem(ref dtError, BiaoDuanGuid, item.DanWeiGCNO, item.DanWeiGCName, item.DanWeiGuid, item.DanWeiName, item.Xh, item.Mc, "", "", 1, 0, "100", ComFunction.GetErrorType("18").Split(new char[] { '~' })[0], item.Row_ID);
                }
            }
            ExecDBSaveTable_SqlBulkCopy(dtError, tableName, 500, fieldList);

        }

        #region Check
        /// <summary>
        /// Compares the DanWeiGC rows of the reference set, selected with "ZB001", against those of
        /// this DanWeiGuid. Reference rows with no match are reported missing (801), and TB rows
        /// left unmatched are reported extra (901).
        /// </summary>
        protected virtual void CheckDanWeiGC(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName, string DanWeiGCNo, string DanWeiGCName)
        {
            // Runs once per DanWeiGuid, even though the caller reaches it for every DanWeiGCNo.
            if (ischecked.Contains(DanWeiGuid))
            {
                return;
            }
            ischecked.Add(DanWeiGuid);
            DataView dvZB_DWGC = SelectDWGC(BiaoDuanGuid, "ZB001");
            DataView dvTB_DWGC = SelectDWGC(BiaoDuanGuid, DanWeiGuid);
            DataTable dtError = BeginInsert(tableName, fieldList);
            //检查错误情况
            foreach (DataRowView drv in dvZB_DWGC)
            {
                // The filter narrows the TB view to rows with this reference row's DanweiGCNo.
                dvTB_DWGC.RowFilter = "DanweiGCNo='" + drv["DanweiGCNo"] + "'";
                if (dvTB_DWGC.Count == 0)
                {
                    //少单位工程
                    InsertError_QingDanItem(ref dtError, BiaoDuanGuid, drv["DanweiGCNo"].ToString(), drv["DanWeiGCName"].ToString(), DanWeiGuid, DanWeiName, "", "", "", drv["DanWeiGCName"].ToString(), 1, 0, "801", "缺单位工程", 0);
                }
                else
                {
                    // Removing the first match takes it out of the underlying table, so the rows
                    // left at the end are exactly the unmatched ones. For example, reference A,B
                    // against TB B,C gives A missing and C extra. A second TB row with the same
                    // number stays and is reported extra.
                    dvTB_DWGC.Table.Rows.Remove(dvTB_DWGC[0].Row);

                }
            }


            // Commits the removals and clears the filter so the loop below sees every remaining TB
            // row.
            dvTB_DWGC.Table.AcceptChanges();
            dvTB_DWGC.RowFilter = "";
            foreach (DataRowView item in dvTB_DWGC)
            {
                InsertError_QingDanItem(ref dtError, BiaoDuanGuid, item["DanWeiGCNO"].ToString(), item["DanWeiGCName"].ToString(), DanWeiGuid, DanWeiName, "", "", item["DanWeiGCName"].ToString(), "", 1, 0, "901", "多单位工程", 0);
            }
            //存储到数据库
            ExecDBSaveTable_SqlBulkCopy(dtError, tableName, 500, fieldList);

        }
        /// <summary>
        /// Same missing/extra matching as CheckDanWeiGC, run once per DanWeiGuid under a separate
        /// guard key. The reference rows come from SelectZhaoBiaoDWGC with "1" and the TB rows from
        /// SelectDXGC.
        /// </summary>
        protected virtual void CheckDanXiangGC(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName, string DanWeiGCNo, string DanWeiGCName)
        {
            if (ischecked.Contains(DanWeiGuid + "DXGC"))
            {
                return;
            }
            ischecked.Add(DanWeiGuid + "DXGC");
            DataView dvZB_DWGC = SelectZhaoBiaoDWGC(BiaoDuanGuid, "1");
            DataView dvTB_DWGC = SelectDXGC(BiaoDuanGuid, DanWeiGuid);
            DataTable dtError = BeginInsert(tableName, fieldList);
            //检查错误情况
            foreach (DataRowView drv in dvZB_DWGC)
            {
                dvTB_DWGC.RowFilter = "DanweiGCNo='" + drv["DanweiGCNo"] + "'";
                if (dvTB_DWGC.Count == 0)
                {
                    //少单项工程
                    InsertError_QingDanItem(ref dtError, BiaoDuanGuid, drv["DanweiGCNo"].ToString(), drv["DanWeiGCName"].ToString(), DanWeiGuid, DanWeiName, "", "", "", drv["DanWeiGCName"].ToString(), 1, 0, "801", "缺单项工程", 0);
                }
                else
                {
                    dvTB_DWGC.Table.Rows.Remove(dvTB_DWGC[0].Row);

                }
            }


            dvTB_DWGC.Table.AcceptChanges();
            dvTB_DWGC.RowFilter = "";
            foreach (DataRowView item in dvTB_DWGC)
            {
                InsertError_QingDanItem(ref dtError, BiaoDuanGuid, item["DanWeiGCNO"].ToString(), item["DanWeiGCName"].ToString(), DanWeiGuid, DanWeiName, "", "", item["DanWeiGCName"].ToString(), "", 1, 0, "901", "多单项工程", 0);
            }
            //存储到数据库
            ExecDBSaveTable_SqlBulkCopy(dtError, tableName, 500, fieldList);

        }
        /// <summary>
        /// For each TB DanWeiGC row, the Parent_No must equal the one on the reference row with the
        /// same DanWeiGCNO. Each mismatch is a 901 row whose ErrorType text names the DanWeiGCName.
        /// </summary>
        protected virtual void CheckDanWeiGC_ParentNo(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName, string DanWeiGCNo, string DanWeiGCName)
        {
            if (ischecked.Contains(DanWeiGuid + "DanWeiGC_ParentNo"))
            {
                return;
            }
            ischecked.Add(DanWeiGuid + "DanWeiGC_ParentNo");
            DataView dvZB_DWGC = SelectDWGC(BiaoDuanGuid, "ZB001");
            DataView dvTB_DWGC = SelectDWGC(BiaoDuanGuid, DanWeiGuid);
            DataTable dtError = BeginInsert(tableName, fieldList);
            //检查错误情况
            foreach (DataRowView drv in dvTB_DWGC)
            {
                // With no reference row, GetDvValue returns "", so the row passes only if its own
                // Parent_No is also empty or DBNull, which prints as "".
                string masterNo = GetDvValue(dvZB_DWGC, "DanWeiGCNO='" + drv["DanWeiGCNO"].ToString() + "'", "Parent_No");
                if (drv["Parent_No"].ToString() != masterNo)
                {
                    InsertError_QingDanItem(ref dtError, BiaoDuanGuid, drv["DanWeiGCNO"].ToString(), drv["DanWeiGCName"].ToString(), DanWeiGuid, DanWeiName, "", "", drv["DanWeiGCName"].ToString(), "", 1, 0, "901", drv["DanWeiGCName"].ToString() + "的单项工程不正确", 0);
                }
            }
            //存储到数据库
            ExecDBSaveTable_SqlBulkCopy(dtError, tableName, 500, fieldList);

        }
        /// <summary>
        /// Sets the row filter on the view passed in and leaves it set, then returns the first
        /// row's field as a string, or "" when nothing matches.
        /// </summary>
        protected string GetDvValue(DataView dv, string RowFilter, string Field)
        {
            dv.RowFilter = RowFilter;
            if (dv.Count == 0)
            {
                return "";
            }
            else
            {
                return dv[0][Field].ToString();
            }
        }

        #endregion

        #region 方法
        /// <summary>
        /// Works out the money adjustment for one error from a unit price and the two quantities,
        /// and the result's sign follows the adjustment type. Lookups use QingDanNo as the
        /// dictionary key, so values left at 0 mean no entry with that key.
        /// </summary>
        protected virtual decimal GetTiaoZhengJE(string QingDanNo, string DanWeiGCNo, string DanWeiGuid, string TiaoZhengType, string ErrorType, string BiaoDuanGuid, Dictionary<string, PingBiao_ZB_QingDanItem> lstZB, Dictionary<string, PingBiao_TB_QingDanItem> lstTB)
        {
            decimal DanJia = 0, QingDanSL = 0, TBSL = 0;
            // The TB unit price wins, and the ZB price is used only when the TB side lacks the
            // item, as for a missing item.
            if (lstTB.ContainsKey(QingDanNo))
            {
                DanJia = lstTB[QingDanNo].ZongHeUnitPrice;
            }
            else if (lstZB.ContainsKey(QingDanNo))
            {
                DanJia = lstZB[QingDanNo].ZongheUnitPrice;
            }
            if (lstZB.ContainsKey(QingDanNo))
            {
                QingDanSL = lstZB[QingDanNo].Quantity;
            }
            if (lstTB.ContainsKey(QingDanNo))
            {
                TBSL = lstTB[QingDanNo].Quantity;
            }
            // "801" (missing) gives price × ZB quantity: 50 × 10 = 500. "901" (extra) gives the
            // negated price × TB quantity: 20 × 3 gives -60. "802", "803", "902" and any unknown
            // type give 0.
            if (TiaoZhengType == "801")
            {
                return DanJia * QingDanSL;
            }
            else if (TiaoZhengType == "802")
            {
                return 0;
            }
            else if (TiaoZhengType == "803")
            {
                return 0;
            }
            else if (TiaoZhengType == "901")
            {
                return 0 - DanJia * TBSL;
            }
            else if (TiaoZhengType == "902")
            {
                return 0;
            }
            else if (TiaoZhengType == "100")
            {
                // For "100" only these error types carry an amount: price × (ZB quantity − TB
                // quantity), so 20 × (10 − 8) = 40. A higher TB quantity gives a negative amount.
                if (ErrorType == "1" || ErrorType == "3" || ErrorType == "4" || ErrorType == "7"
                    || ErrorType == "10" || ErrorType == "12" || ErrorType == "13" || ErrorType == "16")
                {
                    return DanJia * (QingDanSL - TBSL);
                }
                else
                {
                    return 0;
                }
            }
            return 0;
        }
        #endregion

        #region 公共方法
        /// <summary>
        /// Deletes every result row of the BiaoDuanGuid held by the instance, doing the same as
        /// QingBiao_Reset.
        /// </summary>
        public virtual void PingBiao_QingDanItemAccordCheck_Reset()
        {
            // Single quotes are doubled so the value stays inside the SQL string literal, and null
            // becomes an empty string.
            ExecuteNonQuery("delete from " + tableName + " where BiaoDuanGuid='" + (BiaoDuanGuid ?? "").Replace("'", "''") + "'");
        }
        public override void QingBiao_Reset()
        {
            ExecuteNonQuery("delete from " + tableName + " where BiaoDuanGuid='" + (BiaoDuanGuid ?? "").Replace("'", "''") + "'");
        }
        /// <summary>
        /// Adds one result row to the table from BeginInsert. It gives the row a new Guid string as
        /// RowGuid and fixes two columns: ISTiaoZheng is always "1" and TiaoZhengRemark is always
        /// empty.
        /// </summary>
        protected void InsertError_QingDanItem(ref DataTable dtError, string BiaoDuanGuid, string DanWeiGCNo, string DanWeiGCName, string DanWeiGuid, string DanWeiName, string QingDanNo, string QingDanName, string ErrorContent, string RightContent, int ErrorNum, decimal TiaoZhengTotal, string TiaoZhengType, string ErrorType, int RowID_QingDanItem)
        {
            // Values are positional and must stay in fieldList order. TiaoZhengType sits before
            // the empty remark and ErrorType after it.
            object[] obj = new object[] {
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
                                RowID_QingDanItem};
            dtError.Rows.Add(obj);
        }
        /// <summary>
        /// Returns the code items under the adjustment-type code name whose ItemValue starts with
        /// '8' or '9' for those inputs, and with '1' for any other number.
        /// </summary>
        public DataView GetErrorType(string ErrorType)
        {
            DataView dv;
            // Input must be a number within Int16 range; anything else makes Convert.ToInt16 throw
            // before a query runs.
            switch (Convert.ToInt16(ErrorType))
            {
                case 8:
                    // Oracle uses substr and the other dialect substring, with the same filter on
                    // the first character.
                    if (IsOracle())
                    {
                        dv = ExecuteDataView("select * from VIEW_CodeMain_CodeItems where codename='符合性检查_调整方式' and substr(ItemValue,1,1)='8'");
                    }
                    else
                    {
                        dv = ExecuteDataView("select * from VIEW_CodeMain_CodeItems where codename='符合性检查_调整方式' and substring(ItemValue,1,1)='8'");
                    }
                    break;
                case 9:
                    if (IsOracle())
                    {
                        dv = ExecuteDataView("select * from VIEW_CodeMain_CodeItems where codename='符合性检查_调整方式' and substr(ItemValue,1,1)='9'");
                    }
                    else
                    {
                        dv = ExecuteDataView("select * from VIEW_CodeMain_CodeItems where codename='符合性检查_调整方式' and substring(ItemValue,1,1)='9'");
                    }
                    break;
                default:
                    if (IsOracle())
                    {
                        dv = ExecuteDataView("select * from VIEW_CodeMain_CodeItems where codename='符合性检查_调整方式' and substr(ItemValue,1,1)='1'");
                    }
                    else
                    {
                        dv = ExecuteDataView("select * from VIEW_CodeMain_CodeItems where codename='符合性检查_调整方式' and substring(ItemValue,1,1)='1'");
                    }
                    break;
            }

            return dv;
        }
        #endregion
    }
}
