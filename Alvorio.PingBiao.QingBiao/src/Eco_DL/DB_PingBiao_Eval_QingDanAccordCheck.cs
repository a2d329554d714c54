/*
 * Checks one bidding section's TB bill items against its ZB bill items, one unit project at a
 * time, and records each mismatch as a row in an error table. Init picks that table name by
 * database type and fixes the column list. The two public CheckItem overloads load and cache the
 * ZB items and, per DanWeiGuid, the TB items (plus the BT supplement items when that check is
 * enabled) before handing over to the base class. The five-argument overload compares one unit
 * project: it builds error rows through InsertError_QingDanItem, prices them with GetTiaoZhengJE,
 * and bulk-saves them in batches of 500. It then runs the optional unit-project, parent-number,
 * single-project and BT checks, and ischecked stops each tenderer-level check from repeating on
 * the same instance.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.SqlClient;
using Alvorio.PingBiao.QingBiao.Entity;



namespace Alvorio.PingBiao.QingBiao.Eco_DL
{
    /// <summary>
    /// PinBiao_QingBiao_DL 投标报价分析(按照清单检查投标报价清单符合性)
    /// </summary>
    public class DB_PingBiao_Eval_QingDanAccordCheck : QingBiaoBase
    {
        /// <summary>
        /// ZB items keyed first by unit project number, then by item key. Filled by either public
        /// CheckItem overload and read by the per-unit-project comparison.
        /// </summary>
        protected Dictionary<string, Dictionary<string, PingBiao_ZB_QingDanItem>> lstZBs = null;//按照单位工程缓存招标清单
        /// <summary>
        /// TB items for the DanWeiGuid most recently passed to the three-argument CheckItem. Each
        /// call replaces them, so they only ever hold one tenderer.
        /// </summary>
        protected Dictionary<string, Dictionary<string, PingBiao_TB_QingDanItem>> lstTBs = null;//按照单位工程缓存投标清单

        /// <summary>
        /// ZB supplement items. Loaded only when QingDanBTValidCheck is on; otherwise CheckItemBT
        /// finds it null and compares against an empty dictionary.
        /// </summary>
        protected Dictionary<string, Dictionary<string, PingBiao_ZB_QingDanBTItem>> lstZBBTs = null;//按照单位工程缓存招标清单补填
        /// <summary>
        /// TB supplement items for the current DanWeiGuid. Like lstTBs, each three-argument
        /// CheckItem call overwrites them.
        /// </summary>
        protected Dictionary<string, Dictionary<string, PingBiao_TB_QingDanBTItem>> lstTBBTs = null;//按照单位工程缓存投标清单补填

        /// <summary>
        /// Empty until Init runs. The reset methods build their delete statement from it, so Init
        /// must be called before them.
        /// </summary>
        protected string tableName = "";
        /// <summary>
        /// Comma-separated columns of the error table. The position of each name must match the
        /// value order in InsertError_QingDanItem's row array.
        /// </summary>
        protected string fieldList = "";
        /// <summary>
        /// A name mismatch is recorded only when this is "1" and QingDanMcError is also enabled.
        /// </summary>
        protected string IsCheckQingDanMC = "1";//是否检查清单名称
        /// <summary>
        /// Same gating as the name flag, but for the feature text (XiangMuTZ), alongside
        /// QingDanXMTZError.
        /// </summary>
        protected string IsCheckQingDanTZ = "1";//是否检查特征
        /// <summary>
        /// Keys of tenderer-level checks already run. It is never cleared, so each key blocks a
        /// repeat for the life of the instance. Suffixes keep the three checks' keys apart.
        /// </summary>
        protected System.Collections.ObjectModel.Collection<string> ischecked = new System.Collections.ObjectModel.Collection<string>();

         

        /// <summary>
        /// 构造函数
        /// </summary>
        public DB_PingBiao_Eval_QingDanAccordCheck()
        {
        }

        public override void Init(string BiaoDuanGuid, Microsoft.Practices.EnterpriseLibrary.Data.Database db, System.Data.Common.DbConnection conn)
        {
            // The base must be initialised first because IsOracle, used next, depends on its
            // connection state.
            base.Init(BiaoDuanGuid, db, conn);

            // Oracle and the other database store the error rows under different table names;
            // everything else in this class uses whichever is chosen here.
            if (IsOracle())
            {
                tableName = "PB_Eval_QingDanAccordCheck";
            }
            else
            {
                tableName = "PingBiao_Eval_QingDanAccordCheck";
            }

            // 17 columns, matching the 17 values built in InsertError_QingDanItem.
            fieldList = "RowGuid,BiaoDuanGuid,DanWeiGCNo,DanWeiGCName,DanWeiGuid,DanWeiName,QingDanNO,QingDanName,ErrorContent,RightContent,ErrorNum,TiaoZhengTotal,ISTiaoZheng,TiaoZhengType,TiaoZhengRemark,ErrorType,RowID_QingDanItem";
        }

        public override void CheckItem(string BiaoDuanGuid)
        {
            //缓存招标清单、投标错单补填清单
            lstZBs = new PingBiao_ZB_QingDanItem(this).GetItems(BiaoDuanGuid);

            // Supplement items are cached only when the supplement check is on, which keeps the
            // extra query from running otherwise.
            if (QingBiaoCfgDL.QingDanBTValidCheck)
            {
                lstZBBTs = new PingBiao_ZB_QingDanBTItem(this).GetItems(BiaoDuanGuid);
            }

            // Caches are filled before the base runs so that later per-unit-project comparisons
            // read them instead of querying each unit project.
            base.CheckItem(BiaoDuanGuid);
        }

        /// <summary>
        /// 清单一致性检查(按照单位工程比较)
        /// </summary>
        /// <param name="BiaoDuanGuid"></param>
        /// <param name="DanWeiGuid"></param>
        /// <param name="DanWeiName"></param>
        public override void CheckItem(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName)
        {
            // The GetStartTick/GetSpanSecond pairs time three stages: loading ZB data, loading TB
            // data, and running the base check.
            long start = GetStartTick();

            // Loads the ZB items lazily in case the one-argument CheckItem was not called first.
            // Once loaded, they are shared by every tenderer.
            if (lstZBs == null)
            {
                lstZBs = new PingBiao_ZB_QingDanItem(this).GetItems(BiaoDuanGuid);
            }

            if (QingBiaoCfgDL.QingDanBTValidCheck)
            {
                if (lstZBBTs == null)
                {
                    lstZBBTs = new PingBiao_ZB_QingDanBTItem(this).GetItems(BiaoDuanGuid);
                }
                // TB supplement items are reloaded for each tenderer, with no null check, because
                // they differ per DanWeiGuid.
                lstTBBTs = new PingBiao_TB_QingDanBTItem(this).GetItems(BiaoDuanGuid, DanWeiGuid);
            }

            GetSpanSecond(start);start = GetStartTick();

            // Replaces the previous tenderer's TB items, so no stale data from the last DanWeiGuid
            // reaches the comparison.
            lstTBs = new PingBiao_TB_QingDanItem(this).GetItems(BiaoDuanGuid, DanWeiGuid);

            GetSpanSecond(start); start = GetStartTick();

            base.CheckItem(BiaoDuanGuid, DanWeiGuid, DanWeiName);

            GetSpanSecond(start); 
        }

        /// <summary>
        /// 清单一致性检查(按照单位工程比较)
        /// </summary>
        /// <param name="BiaoDuanGuid"></param>
        /// <param name="DanWeiGuid"></param>
        /// <param name="DanWeiName"></param>
        /// <param name="DanWeiGCNo"></param>
        /// <param name="DanWeiGCName"></param>
        protected override void CheckItem(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName, string DanWeiGCNo, string DanWeiGCName)
        {
            //错误对象
            DataTable dtError = BeginInsert(tableName, fieldList);

            //清单对象
            Dictionary<string, PingBiao_ZB_QingDanItem> lstItemZBs = null;
            // Uses the cached ZB items for this unit project when present. Otherwise it queries
            // just this unit project, so a missing cache key still yields data.
            if (lstZBs != null && lstZBs.ContainsKey(DanWeiGCNo))
            {
                lstItemZBs = lstZBs[DanWeiGCNo];
            }
            else
            {
                lstItemZBs = new PingBiao_ZB_QingDanItem(this).GetItems(BiaoDuanGuid, DanWeiGCNo);
            }

            Dictionary<string, PingBiao_TB_QingDanItem> lstItemTBs = null;
            // Same fallback for TB items, this time scoped to both the unit project and the
            // tenderer.
            if (lstTBs != null && lstTBs.ContainsKey(DanWeiGCNo))
            {
                lstItemTBs = lstTBs[DanWeiGCNo];
            }
            else
            {
                lstItemTBs = new PingBiao_TB_QingDanItem(this).GetItems(BiaoDuanGuid, DanWeiGCNo, DanWeiGuid);
            }


            // Missing-item pass: every ZB key absent from the TB dictionary gives one error row.
            if (QingBiaoCfgDL.QueQingDan)
            {
                foreach (KeyValuePair<string, PingBiao_ZB_QingDanItem> kv in lstItemZBs)
                {
                    if (!lstItemTBs.ContainsKey(kv.Key))
                    {
                        // Missing item, recorded with TiaoZhengType "801". GetTiaoZhengJE finds no
                        // TB entry, so it prices the row at ZB unit price times ZB quantity. The
                        // right content is the ZB name and the row id is 0.
                        InsertError_QingDanItem(ref dtError, BiaoDuanGuid, kv.Value.DANWEIGCNO, kv.Value.DanWeiGCName, DanWeiGuid, DanWeiName, kv.Value.QingDanNO, kv.Value.QingDanName, "", kv.Value.QingDanName, 1, GetTiaoZhengJE(kv.Value.QingDanNO, DanWeiGCNo, DanWeiGuid, "801", "8", BiaoDuanGuid, lstItemZBs, lstItemTBs), "801", "8", 0);
                    }
                }
            }

            // Each TB item is either extra (no ZB key) or compared field by field against its ZB
            // counterpart.
            foreach (KeyValuePair<string, PingBiao_TB_QingDanItem> kv in lstItemTBs)
            {
                string QingDanNo = kv.Value.QingDanNO;//清单编码
                string QingDanName = kv.Value.QingDanName;//清单名称
                string QingDanTZ = kv.Value.XiangMuTZ;//项目特征
                string Unit = kv.Value.Unit;//单位
                // The quantity is normalised to a string by GetQuantity. The ZB side goes through
                // the same call below, so the two are compared as equal strings.
                string Quantity = ComFunction.GetQuantity(kv.Value.Quantity.ToString());//清单数量
                // ErrorType collects codes such as "1,3,", while RightContent and ErrorContent
                // collect "~"-terminated messages, one per failing field.
                string ErrorType = "";
                string ErrorContent = "";
                string RightContent = "";
                if (!lstItemZBs.ContainsKey(kv.Key))
                {
                    if (QingBiaoCfgDL.DuoQingDan)
                    {
                        // Extra item, recorded with TiaoZhengType "901". GetTiaoZhengJE returns
                        // the negative of TB unit price times TB quantity; for example, price 20
                        // and quantity 5 give -100.
                        InsertError_QingDanItem(ref dtError, BiaoDuanGuid, kv.Value.DanWeiGCNO, kv.Value.DanWeiGCName, DanWeiGuid, DanWeiName, QingDanNo, QingDanName, QingDanName, "", 1, GetTiaoZhengJE(QingDanNo, DanWeiGCNo, DanWeiGuid, "901", "9", BiaoDuanGuid, lstItemZBs, lstItemTBs), "901", "9", kv.Value.Row_ID);
                    }
                }
                else
                {
                    if (IsCheckQingDanMC == "1" && QingBiaoCfgDL.QingDanMcError)
                    {
                        // Both names pass through FormatSpecialStr before comparing, so only
                        // differences that survive that normalisation count.
                        if (ComFunction.FormatSpecialStr(QingDanName) != ComFunction.FormatSpecialStr(lstItemZBs[kv.Key].QingDanName))
                        {
                            // Example: if only the name and unit differ, ErrorType ends as "1,3,"
                            // and RightContent holds two "~"-terminated messages, yet a single row
                            // is written for the item.
                            ErrorType += "1,";
                            RightContent += "正确清单名称：" + lstItemZBs[kv.Key].QingDanName + "~";
                            ErrorContent += "错误清单名称：" + QingDanName + "~";
                        }
                    }

                    if (IsCheckQingDanTZ == "1" && QingBiaoCfgDL.QingDanXMTZError)
                    {
                        if (ComFunction.FormatSpecialStr(QingDanTZ) != ComFunction.FormatSpecialStr(lstItemZBs[kv.Key].XiangMuTZ))
                        {
                            ErrorType += "2,";
                            RightContent += "正确项目特征：" + lstItemZBs[kv.Key].XiangMuTZ + "~";
                            ErrorContent += "错误项目特征：" + QingDanTZ + "~";
                        }
                    }

                    if (QingBiaoCfgDL.QingDanDwError)
                    {
                        if (ComFunction.FormatSpecialStr(Unit) != ComFunction.FormatSpecialStr(lstItemZBs[kv.Key].Unit))
                        {
                            ErrorType += "3,";
                            RightContent += "正确清单单位：" + lstItemZBs[kv.Key].Unit + "~";
                            ErrorContent += "错误清单单位：" + Unit + "~";
                        }
                    }

                    if (QingBiaoCfgDL.QingDanSlError)
                    {
                        // Quantities are compared as the normalised strings produced by
                        // GetQuantity, not as decimals.
                        if (Quantity != ComFunction.GetQuantity(lstItemZBs[kv.Key].Quantity.ToString()))
                        {
                            ErrorType += "4,";
                            RightContent += "正确清单数量：" + ComFunction.GetQuantity(lstItemZBs[kv.Key].Quantity.ToString()) + "~";
                            ErrorContent += "错误清单数量：" + Quantity + "~";
                        }
                    }

                    // At most one row is written per matched item, however many fields failed.
                    if (ErrorType != "")
                    {
                        // The "~"-separated result of GetErrorType is split: part 0 is the error
                        // type, and part 1, parsed with Convert.ToInt32, is the error count. That
                        // error type also selects the GetTiaoZhengJE branch under TiaoZhengType
                        // "100".
                        InsertError_QingDanItem(ref dtError, BiaoDuanGuid, DanWeiGCNo, kv.Value.DanWeiGCName, DanWeiGuid, DanWeiName, QingDanNo, QingDanName, ErrorContent, RightContent, Convert.ToInt32(ComFunction.GetErrorType(ErrorType).Split('~')[1]), GetTiaoZhengJE(QingDanNo, DanWeiGCNo, DanWeiGuid, "100", ComFunction.GetErrorType(ErrorType).Split('~')[0], BiaoDuanGuid, lstItemZBs, lstItemTBs), "100", ComFunction.GetErrorType(ErrorType).Split('~')[0], kv.Value.Row_ID);
                    }
                }
            }

            // Duplicate pass: flagged by each TB item's Isduplicate. These rows carry a zero
            // adjustment and their own DanWeiGuid/DanWeiName rather than the parameters.
            if (QingBiaoCfgDL.QingDanCFError)
            {
                foreach (PingBiao_TB_QingDanItem _Item in lstItemTBs.Values)//筛选重复的
                {
                    if (_Item.Isduplicate == true)
                    {
                        InsertError_QingDanItem(ref dtError, BiaoDuanGuid, _Item.DanWeiGCNO, _Item.DanWeiGCName, _Item.DanWeiGuid, _Item.DanWeiName, _Item.QingDanNO, _Item.QingDanName, "", "", 1, 0, "100", ComFunction.GetErrorType("18").Split('~')[0], _Item.Row_ID);
                    }
                }
            }

            // This unit project's rows are saved before the follow-up checks, each of which
            // creates and saves its own table.
            ExecDBSaveTable_SqlBulkCopy(dtError, tableName, 500, fieldList);

            // Each of the tenderer-level checks below guards itself with ischecked, so across many
            // unit projects it runs once per DanWeiGuid.
            if (QingBiaoCfgDL.CheckDanWeiGC)
            {
                CheckDanWeiGC(BiaoDuanGuid, DanWeiGuid, DanWeiName, DanWeiGCNo, DanWeiGCName);
            }

            if (QingBiaoCfgDL.CheckDanWeiGC_ParentNo)
            {
                CheckDanWeiGC_ParentNo(BiaoDuanGuid, DanWeiGuid, DanWeiName, DanWeiGCNo, DanWeiGCName);
            }

            if (QingBiaoCfgDL.CheckDanXiangGC)
            {
                CheckDanXiangGC(BiaoDuanGuid, DanWeiGuid, DanWeiName, DanWeiGCNo, DanWeiGCName);
            }

            // The supplement comparison runs last, and only when its caches were loaded under the
            // same flag.
            if (QingBiaoCfgDL.QingDanBTValidCheck)
            {
                CheckItemBT(BiaoDuanGuid, DanWeiGuid, DanWeiName, DanWeiGCNo, DanWeiGCName);
            }
        }

        /// <summary>
        /// 清单补填一致性检查(按照单位工程比较)
        /// </summary>
        /// <param name="BiaoDuanGuid"></param>
        /// <param name="DanWeiGuid"></param>
        /// <param name="DanWeiName"></param>
        /// <param name="DanWeiGCNo"></param>
        /// <param name="DanWeiGCName"></param>
        protected virtual void CheckItemBT(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName, string DanWeiGCNo, string DanWeiGCName)
        {
            //错误对象
            DataTable dtError = BeginInsert(tableName, fieldList);

            // Unlike the main comparison, there is no database fallback here: a unit project
            // missing from the caches is compared as an empty dictionary.
            Dictionary<string, PingBiao_ZB_QingDanBTItem> lstItemZBs = null;
            //清单对象
            if (lstZBBTs != null && lstZBBTs.ContainsKey(DanWeiGCNo))
            {
                lstItemZBs = lstZBBTs[DanWeiGCNo];
            }
            else
            {
                lstItemZBs = new Dictionary<string, PingBiao_ZB_QingDanBTItem>();
            }
            Dictionary<string, PingBiao_TB_QingDanBTItem> lstItemTBs = null;
            if (lstTBBTs != null && lstTBBTs.ContainsKey(DanWeiGCNo))
            {
                lstItemTBs = lstTBBTs[DanWeiGCNo];
            }
            else
            {
                lstItemTBs = new Dictionary<string, PingBiao_TB_QingDanBTItem>();
            }
            // Missing supplement items are recorded like missing main items, except the adjustment
            // is always 0.
            if (QingBiaoCfgDL.QueQingDanBT)
            {
                foreach (KeyValuePair<string, PingBiao_ZB_QingDanBTItem> kv in lstItemZBs)
                {
                    if (!lstItemTBs.ContainsKey(kv.Key))
                    {
                        InsertError_QingDanItem(ref dtError, BiaoDuanGuid, kv.Value.DanWeiGCNO, kv.Value.DanWeiGCName, DanWeiGuid, DanWeiName, kv.Value.QingDanNo, kv.Value.Mc, "", kv.Value.Mc, 1, 0, "801", "8", 0);
                    }
                }
            }

            foreach (KeyValuePair<string, PingBiao_TB_QingDanBTItem> kv in lstItemTBs)
            {
                // The item number comes from Xh, while the missing-item pass above uses QingDanNo
                // from the ZB side.
                string QingDanNo = kv.Value.Xh;//清单编码
                string QingDanName = kv.Value.Mc;//清单名称
                string Unit = kv.Value.Unit;//单位
                // Kept as a decimal. The comparison below uses decimal equality, so 2.0 and 2.00
                // count as equal.
                decimal Quantity = kv.Value.Quantity;
                string ErrorType = "";
                string ErrorContent = "";
                string RightContent = "";
                if (!lstItemZBs.ContainsKey(kv.Key))
                {
                    if (QingBiaoCfgDL.DuoQingDanBT)
                    {
                        // Extra supplement item with a fixed zero adjustment.
                        InsertError_QingDanItem(ref dtError, BiaoDuanGuid, kv.Value.DanWeiGCNO, kv.Value.DanWeiGCName, DanWeiGuid, DanWeiName, QingDanNo, QingDanName, QingDanName, "", 1, 0, "901", "9", kv.Value.Row_ID);
                    }
                }
                else
                {

                    if (QingBiaoCfgDL.QingDanBTMcError)
                    {
                        if (ComFunction.FormatSpecialStr(QingDanName) != ComFunction.FormatSpecialStr(lstItemZBs[kv.Key].Mc))
                        {
                            ErrorType += "1,";
                            RightContent += "正确清单名称：" + lstItemZBs[kv.Key].Mc + "~";
                            ErrorContent += "错误清单名称：" + QingDanName + "~";
                        }
                    }

                    if (QingBiaoCfgDL.QingDanBTDwError)
                    {
                        if (ComFunction.FormatSpecialStr(Unit) != ComFunction.FormatSpecialStr(lstItemZBs[kv.Key].Unit))
                        {
                            ErrorType += "3,";
                            RightContent += "正确清单单位：" + lstItemZBs[kv.Key].Unit + "~";
                            ErrorContent += "错误清单单位：" + Unit + "~";
                        }
                    }

                    if (QingBiaoCfgDL.QingDanBTSlError)
                    {
                        // Numeric comparison, unlike the string comparison in the main check.
                        // GetQuantity is applied only to format the messages.
                        if (Quantity != lstItemZBs[kv.Key].Quantity)
                        {
                            ErrorType += "4,";
                            RightContent += "正确清单数量：" + ComFunction.GetQuantity(lstItemZBs[kv.Key].Quantity.ToString()) + "~";
                            ErrorContent += "错误清单数量：" + ComFunction.GetQuantity(Quantity.ToString()) + "~";
                        }
                    }

                    if (ErrorType != "")
                    {
                        // The error type and count come from the same GetErrorType split as the
                        // main check, but the adjustment stays 0.
                        InsertError_QingDanItem(ref dtError, BiaoDuanGuid, DanWeiGCNo, kv.Value.DanWeiGCName, DanWeiGuid, DanWeiName, QingDanNo, QingDanName, ErrorContent, RightContent, Convert.ToInt32(ComFunction.GetErrorType(ErrorType).Split('~')[1]), 0, "100", ComFunction.GetErrorType(ErrorType).Split('~')[0], kv.Value.Row_ID);
                    }
                }
            }

            if (QingBiaoCfgDL.QingDanBTCFError)
            {
                //重复清单
                PingBiao_TB_QingDanBTItem _PingBiao_TB_QingDanBTItem = new PingBiao_TB_QingDanBTItem(this);
                // Duplicates are found from a fresh load of this unit project's TB supplement
                // items for this tenderer, not from the cached lstTBBTs. GetRepeatQD reads what
                // that load stored on the instance.
                _PingBiao_TB_QingDanBTItem.GetItems(BiaoDuanGuid, DanWeiGCNo, DanWeiGuid);
                foreach (PingBiao_TB_QingDanBTItem _Item in _PingBiao_TB_QingDanBTItem.GetRepeatQD())
                {
                    InsertError_QingDanItem(ref dtError, BiaoDuanGuid, _Item.DanWeiGCNO, _Item.DanWeiGCName, _Item.DanWeiGuid, _Item.DanWeiName, _Item.Xh, _Item.Mc, "", "", 1, 0, "100", ComFunction.GetErrorType("18").Split('~')[0], _Item.Row_ID);
                }
            }

            ExecDBSaveTable_SqlBulkCopy(dtError, tableName, 500, fieldList);
        }

        /// <summary>
        /// 检查投标单位工程与招标单位工程数量是否一致
        /// </summary>
        /// <param name="BiaoDuanGuid"></param>
        /// <param name="DanWeiGuid"></param>
        /// <param name="DanWeiName"></param>
        /// <param name="DanWeiGCNo"></param>
        /// <param name="DanWeiGCName"></param>
        protected virtual void CheckDanWeiGC(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName, string DanWeiGCNo, string DanWeiGCName)
        {
            // Runs once per DanWeiGuid on this instance, whichever unit project triggered it.
            if (ischecked.Contains(DanWeiGuid))
            {
                return;
            }
            ischecked.Add(DanWeiGuid);

            //返回招标单位工程
            DataView dvZhaoBiao = SelectDWGC(BiaoDuanGuid, "ZB001");


            //返回投标单位工程
            DataView dvTouBiao = SelectDWGC(BiaoDuanGuid, DanWeiGuid);


            //错误对象
            DataTable dtError = BeginInsert(tableName, fieldList);

            // Matching consumes TB rows: each ZB unit project removes one TB row with the same
            // number, so whatever remains is extra. Example: ZB {A,B} against TB {A,A,C} gives "B
            // missing", then "A" and "C" extra.
            foreach (DataRowView drv in dvZhaoBiao)
            {
                // The filter narrows the TB view to rows with this number; dvTouBiao[0] is the
                // first such row.
                dvTouBiao.RowFilter = "DanweiGCNo='" + drv["DanweiGCNo"] + "'";
                if (dvTouBiao.Count == 0)
                {
                    InsertError_QingDanItem(ref dtError, BiaoDuanGuid, drv["DanweiGCNo"].ToString(), drv["DanWeiGCName"].ToString(), DanWeiGuid, DanWeiName, "", "", "", drv["DanWeiGCName"].ToString(), 1, 0, "801", "缺单位工程", 0);
                }
                else
                {
                    // The row is removed from the underlying table, not just hidden, so a later ZB
                    // row with the same number cannot match it again.
                    dvTouBiao.Table.Rows.Remove(dvTouBiao[0].Row);
                }
            }
            // Commits the removals so that, once the filter is cleared, only the unmatched rows
            // are listed.
            dvTouBiao.Table.AcceptChanges();

            //剩下的则为投标单位工程比招标单位工程多的部分
            dvTouBiao.RowFilter = "";
            foreach (DataRowView drv in dvTouBiao)
            {
                InsertError_QingDanItem(ref dtError, BiaoDuanGuid, drv["DanWeiGCNO"].ToString(), drv["DanWeiGCName"].ToString(), DanWeiGuid, DanWeiName, "", "", drv["DanWeiGCName"].ToString(), "", 1, 0, "901", "多单位工程", 0);
            }
            // Saves the unit-project differences as their own batch.
            ExecDBSaveTable_SqlBulkCopy(dtError, tableName, 500, fieldList);
        }

        /// <summary>
        /// 检查投标单项工程与招标单项工程数量是否一致
        /// </summary>
        /// <param name="BiaoDuanGuid"></param>
        /// <param name="DanWeiGuid"></param>
        /// <param name="DanWeiName"></param>
        /// <param name="DanWeiGCNo"></param>
        /// <param name="DanWeiGCName"></param>
        protected virtual void CheckDanXiangGC(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName, string DanWeiGCNo, string DanWeiGCName)
        {
            // The "DXGC" suffix keeps this key distinct from CheckDanWeiGC's plain DanWeiGuid key
            // in the shared collection.
            if (ischecked.Contains(DanWeiGuid + "DXGC"))
            {
                return;
            }
            ischecked.Add(DanWeiGuid + "DXGC");

            //返回招标单位工程
            DataView dvZhaoBiao = SelectZhaoBiaoDWGC(BiaoDuanGuid, "1");

            //返回投标单位工程
            DataView dvTouBiao = SelectDXGC(BiaoDuanGuid, DanWeiGuid);

            //错误对象
            DataTable dtError = BeginInsert(tableName, fieldList);

            // Same consume-and-report-leftovers matching as CheckDanWeiGC, but over the rows
            // returned by SelectZhaoBiaoDWGC and SelectDXGC.
            foreach (DataRowView drv in dvZhaoBiao)
            {
                dvTouBiao.RowFilter = "DanweiGCNo='" + drv["DanweiGCNo"] + "'";
                if (dvTouBiao.Count == 0)
                {
                    InsertError_QingDanItem(ref dtError, BiaoDuanGuid, drv["DanweiGCNo"].ToString(), drv["DanWeiGCName"].ToString(), DanWeiGuid, DanWeiName, "", "", "", drv["DanWeiGCName"].ToString(), 1, 0, "801", "缺单项工程", 0);
                }
                else
                {
                    // Removing the matched row leaves only unmatched TB rows for the pass after
                    // the filter is cleared.
                    dvTouBiao.Table.Rows.Remove(dvTouBiao[0].Row);
                }
            }
            dvTouBiao.Table.AcceptChanges();

            //剩下的则为投标单位工程比招标单位工程多的部分
            dvTouBiao.RowFilter = "";
            foreach (DataRowView drv in dvTouBiao)
            {
                InsertError_QingDanItem(ref dtError, BiaoDuanGuid, drv["DanWeiGCNO"].ToString(), drv["DanWeiGCName"].ToString(), DanWeiGuid, DanWeiName, "", "", drv["DanWeiGCName"].ToString(), "", 1, 0, "901", "多单项工程", 0);
            }
            ExecDBSaveTable_SqlBulkCopy(dtError, tableName, 500, fieldList);
        }

        /// <summary>
        /// 单位工程的单项工程要与招标控制价保持一致
        /// </summary>
        /// <param name="BiaoDuanGuid"></param>
        /// <param name="DanWeiGuid"></param>
        /// <param name="DanWeiName"></param>
        /// <param name="DanWeiGCNo"></param>
        /// <param name="DanWeiGCName"></param>
        protected virtual void CheckDanWeiGC_ParentNo(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName, string DanWeiGCNo, string DanWeiGCName)
        {
            // Suffixed key, so this check's once-per-tenderer guard is independent of the other
            // two.
            if (ischecked.Contains(DanWeiGuid + "DanWeiGC_ParentNo"))
            {
                return;
            }
            ischecked.Add(DanWeiGuid + "DanWeiGC_ParentNo");

            //返回招标单位工程
            DataView dvZhaoBiao = SelectDWGC(BiaoDuanGuid, "ZB001");


            //返回投标单位工程
            DataView dvTouBiao = SelectDWGC(BiaoDuanGuid, DanWeiGuid);

            //错误对象
            DataTable dtError = BeginInsert(tableName, fieldList);

            // Walks the TB unit projects and compares each one's Parent_No with that of the ZB row
            // carrying the same number.
            foreach (DataRowView drv in dvTouBiao)
            {
                // GetDvValue returns "" when no ZB row matches. A TB row with a non-empty
                // Parent_No is then reported, while one whose Parent_No reads as "" is not.
                string value = GetDvValue(dvZhaoBiao, "DanWeiGCNO='" + drv["DanWeiGCNO"] + "'", "Parent_No");

                if (drv["Parent_No"].ToString() != value)
                {
                    // Reported as an extra with a message built from the unit project name.
                    InsertError_QingDanItem(ref dtError, BiaoDuanGuid, drv["DanWeiGCNO"].ToString(), drv["DanWeiGCName"].ToString(), DanWeiGuid, DanWeiName, "", "", drv["DanWeiGCName"].ToString(), "", 1, 0, "901", drv["DanWeiGCName"].ToString() + "的单项工程不正确", 0);
                }
            }
            ExecDBSaveTable_SqlBulkCopy(dtError, tableName, 500, fieldList);
        }


        /// <summary>
        /// Reads one field from the first row matching RowFilter, or "" when none match.
        /// </summary>
        protected string GetDvValue(DataView dv, string RowFilter, string Field)
        {
            // The filter stays set on the view after return, so callers reusing it see the
            // narrowed rows.
            dv.RowFilter = RowFilter;
            if (dv.Count == 0)
                return "";
            return dv[0][Field].ToString();
        }


        /// <summary>
        /// 获取调整金额
        /// </summary>
        /// <param name="QingDanNo"></param>
        /// <param name="DanWeiGCNo"></param>
        /// <param name="DanWeiGuid"></param>
        /// <param name="TiaoZhengType"></param>
        /// <param name="ErrorType"></param>
        /// <param name="BiaoDuanGuid"></param>
        /// <param name="lstZB"></param>
        /// <param name="lstTB"></param>
        /// <returns></returns>
        protected virtual decimal GetTiaoZhengJE(string QingDanNo, string DanWeiGCNo, string DanWeiGuid, string TiaoZhengType, string ErrorType, string BiaoDuanGuid, Dictionary<string, PingBiao_ZB_QingDanItem> lstZB, Dictionary<string, PingBiao_TB_QingDanItem> lstTB)
        {
            // All three start at 0, so a key absent from a dictionary contributes zero price or
            // quantity.
            decimal ZongHeUnitPrice = 0;//综合单价
            decimal ZhaoBiaoQty = 0;//招标清单数量
            decimal TouBiaoQty = 0;//投标清单数量
            // The TB unit price takes precedence; the ZB price is used only when the item is
            // missing from TB.
            if (lstTB.ContainsKey(QingDanNo))
            {
                ZongHeUnitPrice = lstTB[QingDanNo].ZongHeUnitPrice;
            }
            else if (lstZB.ContainsKey(QingDanNo))
            {
                ZongHeUnitPrice = lstZB[QingDanNo].ZongheUnitPrice;
            }
            if (lstZB.ContainsKey(QingDanNo))
            {
                ZhaoBiaoQty = lstZB[QingDanNo].Quantity;
            }
            if (lstTB.ContainsKey(QingDanNo))
            {
                TouBiaoQty = lstTB[QingDanNo].Quantity;
            }
            // Branches on TiaoZhengType. Types "801" and "901" and some "100" error types yield an
            // amount; the other listed codes and any unknown code return 0.
            if (TiaoZhengType == "801")
            {
                // Missing item: ZB quantity at the chosen unit price.
                return ZongHeUnitPrice * ZhaoBiaoQty;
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
                // Extra item: a negative amount equal to the TB quantity at the TB unit price.
                return -ZongHeUnitPrice * TouBiaoQty;
            }
            else if (TiaoZhengType == "902")
            {
                return 0;
            }
            else if (TiaoZhengType == "100")
            {
                // For the listed error types the amount is price times the quantity gap. Example:
                // price 50, ZB quantity 10, TB quantity 8 gives 50 × 2 = 100; a TB quantity of 12
                // gives -100.
                if (ErrorType == "1" || ErrorType == "3" || ErrorType == "4" || ErrorType == "7" || ErrorType == "10" || ErrorType == "12" || ErrorType == "13" || ErrorType == "16")
                    return ZongHeUnitPrice * (ZhaoBiaoQty - TouBiaoQty);
                else
                    return 0;
            }
            else
            {
                return 0;
            }
        }


        /// <summary>
        /// 符合性检查重置
        /// </summary>
        public virtual void PingBiao_QingDanItemAccordCheck_Reset()
        {
            // Deletes every error row for the current BiaoDuanGuid. Quotes in the GUID are doubled
            // first by EscapeSqlValue.
            string DelTotal = "delete from " + tableName + " where BiaoDuanGuid='" + EscapeSqlValue(BiaoDuanGuid) + "'";
            ExecuteNonQuery(DelTotal);
        }

        /// <summary>
        /// 清报表数据及中间数据重置
        /// </summary>
        public override void QingBiao_Reset()
        {
            // Same delete as PingBiao_QingDanItemAccordCheck_Reset, run through the base class's
            // reset entry point.
            string DelTotal = "delete from " + tableName + " where BiaoDuanGuid='" + EscapeSqlValue(BiaoDuanGuid) + "'";
            ExecuteNonQuery(DelTotal);
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeSqlValue(string value)
        {
            // Doubles each single quote so the value can sit inside a quoted SQL literal; null
            // passes through as null.
            return value == null ? null : value.Replace("'", "''");
        }



        /// <summary>
        /// 插入错误清单
        /// </summary>
        /// <param name="dtError"></param>
        /// <param name="BiaoDuanGuid"></param>
        /// <param name="DanWeiGCNo"></param>
        /// <param name="DanWeiGCName"></param>
        /// <param name="DanWeiGuid"></param>
        /// <param name="DanWeiName"></param>
        /// <param name="QingDanNo"></param>
        /// <param name="QingDanName"></param>
        /// <param name="ErrorContent"></param>
        /// <param name="RightContent"></param>
        /// <param name="ErrorNum"></param>
        /// <param name="TiaoZhengTotal"></param>
        /// <param name="TiaoZhengType"></param>
        /// <param name="ErrorType"></param>
        /// <param name="RowID_QingDanItem"></param>
        protected void InsertError_QingDanItem(ref DataTable dtError, string BiaoDuanGuid, string DanWeiGCNo, string DanWeiGCName, string DanWeiGuid, string DanWeiName, string QingDanNo, string QingDanName, string ErrorContent, string RightContent, int ErrorNum, decimal TiaoZhengTotal, string TiaoZhengType, string ErrorType, int RowID_QingDanItem)
        {
            // The values are positional and must follow fieldList order. Each row gets a new GUID,
            // ISTiaoZheng is fixed at "1" and TiaoZhengRemark is left empty.
            object[] oj = new object[] {
                                        Guid.NewGuid().ToString()
                                       , BiaoDuanGuid
                                       , DanWeiGCNo
                                       , DanWeiGCName
                                       , DanWeiGuid
                                       , DanWeiName
                                       , QingDanNo
                                       , QingDanName
                                       , ErrorContent
                                       , RightContent
                                       , ErrorNum
                                       , TiaoZhengTotal
                                       , "1"
                                       , TiaoZhengType
                                       , ""
                                       , ErrorType
                                       , RowID_QingDanItem
                                       };
            dtError.Rows.Add(oj);
        }

        /// <summary>
        /// 获取调整方式
        /// </summary>
        /// <param name="ErrorType"></param>
        /// <returns></returns>
        public DataView GetErrorType(string ErrorType)
        {
            DataView dvTypeName = null;

            // Convert.ToInt16 throws if ErrorType is not a 16-bit integer string. The query
            // selects code items whose ItemValue starts with "8", "9", or "1" for any other
            // number.
            switch (Convert.ToInt16(ErrorType))
            {
                case 8:
                    // Oracle uses substr and the other database substring; the queries are
                    // otherwise the same.
                    if (IsOracle())
                    {
                        dvTypeName = ExecuteDataView("select * from VIEW_CodeMain_CodeItems where codename='符合性检查_调整方式' and substr(ItemValue,1,1)='8'");
                    }
                    else
                    {
                        dvTypeName = ExecuteDataView("select * from VIEW_CodeMain_CodeItems where codename='符合性检查_调整方式' and substring(ItemValue,1,1)='8'");
                    }
                    break;
                case 9:
                    if (IsOracle())
                    {
                        dvTypeName = ExecuteDataView("select * from VIEW_CodeMain_CodeItems where codename='符合性检查_调整方式' and substr(ItemValue,1,1)='9'");
                    }
                    else
                    {
                        dvTypeName = ExecuteDataView("select * from VIEW_CodeMain_CodeItems where codename='符合性检查_调整方式' and substring(ItemValue,1,1)='9'");
                    }
                    break;
                default:
                    if (IsOracle())
                    {
                        dvTypeName = ExecuteDataView("select * from VIEW_CodeMain_CodeItems where codename='符合性检查_调整方式' and substr(ItemValue,1,1)='1'");
                    }
                    else
                    {
                        dvTypeName = ExecuteDataView("select * from VIEW_CodeMain_CodeItems where codename='符合性检查_调整方式' and substring(ItemValue,1,1)='1'");
                    }
                    break;
            }
            // Returns the view from whichever query ran.
            return dvTypeName;
        }

    }
}
