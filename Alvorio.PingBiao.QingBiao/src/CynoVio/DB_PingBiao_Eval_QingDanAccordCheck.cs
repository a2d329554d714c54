/*
 * Checks one bidder's bill-of-quantities items against the tender's items for a bid section, and
 * writes each mismatch as a row in PingBiao_Eval_QingDanAccordCheck. The two public CheckItem
 * overloads load dictionaries of tender (ZB) and bid (TB) items, grouped by unit project number,
 * and then hand off to the base class. The protected overload works on one unit project at a time.
 * It uses the cached dictionaries when they hold that project and queries it directly otherwise.
 * It then records missing items, extra items, field mismatches and repeated items, each gated by a
 * QingBiaoCfgTL flag, prices them through GetTiaoZhengJE, and bulk-saves the rows. The reset
 * methods delete the stored rows for the current BiaoDuanGuid.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Collections.Generic;
using Alvorio.PingBiao.QingBiao.Entity;
using Alvorio.PingBiao.QingBiao;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace Alvorio.PingBiao.QingBiao.CynoVio
{
    /// <summary>
    /// Holds the item caches across calls, so the public CheckItem overloads must run before the
    /// protected one can use cached data; without them it falls back to per-project queries.
    /// </summary>
    public class DB_PingBiao_Eval_QingDanAccordCheck : QingBiaoBase
    {
        /// <summary>
        /// Tender items for the whole section: outer key is the unit project number (DanWeiGCNo),
        /// inner key is the item key matched against bid items.
        /// </summary>
        protected Dictionary<string, Dictionary<string, PingBiao_ZB_QingDanItem>> lstZBs;
        /// <summary>
        /// Bid items for the current bidder, keyed the same way as lstZBs so the inner keys can be
        /// compared directly.
        /// </summary>
        protected Dictionary<string, Dictionary<string, PingBiao_TB_QingDanItem>> lstTBs;

        /// <summary>
        /// Destination table for the bulk copy and for the reset deletes.
        /// </summary>
        protected string tableName = "";
        /// <summary>
        /// DataTable.Rows.Add fills columns by position, so the argument order in
        /// InsertError_QingDanItem must follow this list's column order.
        /// </summary>
        protected string fieldList = "";

        /// <summary>
        /// When set to "1", enables the item-name comparison; together with
        /// QingBiaoCfgTL.QingDanMcError both must allow it.
        /// </summary>
        protected string IsCheckQingDanMC = "1";
        /// <summary>
        /// When set to "1", enables the project-feature (XiangMuTZ) comparison, on top of
        /// QingBiaoCfgTL.QingDanXMTZError.
        /// </summary>
        protected string IsCheckQingDanTZ = "1";

        public DB_PingBiao_Eval_QingDanAccordCheck()
        {
            tableName = "PingBiao_Eval_QingDanAccordCheck";
            fieldList = "RowGuid,BiaoDuanGuid,DanWeiGCNo,DanWeiGCName,DanWeiGuid,DanWeiName,QingDanNO,QingDanName,ErrorContent,RightContent,ErrorNum,TiaoZhengTotal,ISTiaoZheng,TiaoZhengType,TiaoZhengRemark,ErrorType,RowID_QingDanItem";
        }

        public override void CheckItem(string BiaoDuanGuid)
        {
            // Reloads the tender items for the whole section on every call, replacing any cache
            // left by an earlier section.
            lstZBs = new PingBiao_ZB_QingDanItem(this).GetItems(BiaoDuanGuid);
            base.CheckItem(BiaoDuanGuid);
        }

        public override void CheckItem(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName)
        {
            // Loads the tender items only if no earlier call cached them, so checking several
            // bidders in one section costs a single tender query.
            if (lstZBs == null)
            {
                lstZBs = new PingBiao_ZB_QingDanItem(this).GetItems(BiaoDuanGuid);
            }

            // Bid items are reloaded on every call because each call is for a different bidder.
            lstTBs = new PingBiao_TB_QingDanItem(this).GetItems(BiaoDuanGuid, DanWeiGuid);
            base.CheckItem(BiaoDuanGuid, DanWeiGuid, DanWeiName);
        }

        protected override void CheckItem(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName, string DanWeiGCNo, string DanWeiGCName)
        {
            // Collects every error row for this unit project so they can be written in a single
            // bulk copy at the end.
            DataTable dt = BeginInsert(tableName, fieldList);

            /*              
            * 801：缺少清单 
            * 802：无缺少清单（工程量选择不统一）
            * 803：无缺少清单（部分缺少工程量值）
            *
            * 901：多项清单
            * 902：无多项清单（工程量选择不统一）
            *
            * 100：不符合项按错误类型调整：
            *		1：清单工程量计算错误
            *		2：计量单位错
            *		3：工程量小计错误（工程数量、综合单价变更）
            *		4：综合单价错误（综合单价变更）
            *		5：工程数量计量单位不符合计算规则（工程量变更）
            *		6：工程数量错（工程量变更）
            *		7：由4和5组成，工程量变更和综合单价变更			
            *		8：由2和6组成，工程量变更
            *		9：由2和4组成，综合单价变更
            *		10：由2，4和6组成，工程量和综合单价变更
            *		11：由1和5组成，综合单价变更
            *		12：由1和6组成，工程量变更
            *		13：由1，5和6组成，工程量变更
            *		14：由1和4组成，综合单价变更
            *		15：由1，4和5组成，工程量变更和综合单价变更
            *		16：由1，4和6组成，工程量变更和综合单价变更
            *		17：由1，4，5和6组成，工程量变更和综合单价变更
            *		18：清单重复
            */

            Dictionary<string, PingBiao_ZB_QingDanItem> lstZB = null;
            // Uses the cached tender items when the cache holds this unit project; otherwise
            // queries only this project's items.
            if (lstZBs != null && lstZBs.ContainsKey(DanWeiGCNo))
            {
                lstZB = lstZBs[DanWeiGCNo];
            }
            else
            {
                lstZB = new PingBiao_ZB_QingDanItem(this).GetItems(BiaoDuanGuid, DanWeiGCNo);
            }

            Dictionary<string, PingBiao_TB_QingDanItem> lstTB = null;
            // Same fallback for the bid items; the direct query is limited to this project and
            // bidder.
            if (lstTBs != null && lstTBs.ContainsKey(DanWeiGCNo))
            {
                lstTB = lstTBs[DanWeiGCNo];
            }
            else
            {
                lstTB = new PingBiao_TB_QingDanItem(this).GetItems(BiaoDuanGuid, DanWeiGCNo, DanWeiGuid);
            }

            // 缺少清单
            if (QingBiaoCfgTL.QueQingDan)
            {
                // A tender item whose key is absent from the bid is missing. It gets ErrorNum 1,
                // type 801/8 and row ID 0 because there is no bid row. Its amount is the tender
                // unit price times the tender quantity.
                foreach (KeyValuePair<string, PingBiao_ZB_QingDanItem> itemZB in lstZB)
                {
                    if (lstTB.ContainsKey(itemZB.Key))
                    {
                        continue;
                    }

                    InsertError_QingDanItem(ref dt, BiaoDuanGuid, itemZB.Value.DANWEIGCNO, itemZB.Value.DanWeiGCName, DanWeiGuid, DanWeiName, itemZB.Value.QingDanNO, itemZB.Value.QingDanName, "", itemZB.Value.QingDanName, 1, GetTiaoZhengJE(itemZB.Value.QingDanNO, DanWeiGCNo, DanWeiGuid, "801", "8", BiaoDuanGuid, lstZB, lstTB), "801", "8", 0);
                }
            }

            // Each bid item is either matched against its tender item or treated as an extra item.
            foreach (KeyValuePair<string, PingBiao_TB_QingDanItem> itemTB in lstTB)
            {
                string sTBqindanno = itemTB.Value.QingDanNO;
                string sTBqindanname = itemTB.Value.QingDanName;
                string sTBxiangmutz = itemTB.Value.XiangMuTZ;
                string sTBunit = itemTB.Value.Unit;
                // Both quantities go through GetQuantity and are compared as the resulting
                // strings, so the check depends on how that function trims the decimals.
                string sTBquantity = ComFunction.GetQuantity(itemTB.Value.Quantity.ToString());//控制工程数量最后的小数

                // ErrorType builds up comma-terminated codes such as "1,3,", while the content
                // strings build up "~"-terminated fragments, so one bid item yields one combined
                // row.
                string ErrorType = "";
                string ErrorContent = "";
                string RightContent = "";

                if (lstZB.ContainsKey(itemTB.Key))
                {
                    // 清单名称
                    if (IsCheckQingDanMC == "1")
                    {
                        // Both names pass through FormatSpecialStr before comparing, so
                        // differences that function removes are not reported.
                        if (QingBiaoCfgTL.QingDanMcError && ComFunction.FormatSpecialStr(sTBqindanname) != ComFunction.FormatSpecialStr(lstZB[itemTB.Key].QingDanName))
                        {
                            ErrorType += "1" + ",";
                            RightContent += "正确清单名称：" + lstZB[itemTB.Key].QingDanName + "~";
                            ErrorContent += "错误清单名称：" + sTBqindanname + "~";
                        }
                    }

                    // 项目特征
                    if (IsCheckQingDanTZ == "1")
                    {
                        // Feature text gets the same normalised comparison; a mismatch adds code
                        // 2.
                        if (QingBiaoCfgTL.QingDanXMTZError &&
                            ComFunction.FormatSpecialStr(sTBxiangmutz) != ComFunction.FormatSpecialStr(lstZB[itemTB.Key].XiangMuTZ))
                        {
                            ErrorType += "2" + ",";
                            RightContent += "正确项目特征：" + lstZB[itemTB.Key].XiangMuTZ + "~";
                            ErrorContent += "错误项目特征：" + sTBxiangmutz + "~";
                        }
                    }

                    // 单位
                    if (QingBiaoCfgTL.QingDanDwError && ComFunction.FormatSpecialStr(sTBunit) != ComFunction.FormatSpecialStr(lstZB[itemTB.Key].Unit))
                    {
                        ErrorType += "3" + ",";
                        RightContent += "正确清单单位：" + lstZB[itemTB.Key].Unit + "~";
                        ErrorContent += "错误清单单位：" + sTBunit + "~";
                    }
                    // Quantity mismatch adds code 4. The right and wrong contents show both
                    // quantities after GetQuantity.
                    if (QingBiaoCfgTL.QingDanSlError)
                    {
                        //工程量
                        if (sTBquantity != ComFunction.GetQuantity(lstZB[itemTB.Key].Quantity.ToString()))
                        {
                            ErrorType += "4" + ",";
                            RightContent += "正确清单数量：" + ComFunction.GetQuantity(lstZB[itemTB.Key].Quantity.ToString()) + "~";
                            ErrorContent += "错误清单数量：" + sTBquantity + "~";
                        }
                    }
                }
                else
                {
                    // A bid item with no tender counterpart is extra (901/9) and is priced
                    // negative; continue skips the mismatch row. If DuoQingDan is off,
                    // ErrorContent stays empty and nothing is recorded for it.
                    if (QingBiaoCfgTL.DuoQingDan)
                    {
                        InsertError_QingDanItem(ref dt, BiaoDuanGuid, itemTB.Value.DanWeiGCNO, itemTB.Value.DanWeiGCName, DanWeiGuid, DanWeiName, sTBqindanno, sTBqindanname, sTBqindanname, "", 1, GetTiaoZhengJE(sTBqindanno, DanWeiGCNo, DanWeiGuid, "901", "9", BiaoDuanGuid, lstZB, lstTB), "901", "9", itemTB.Value.Row_ID);
                        continue;
                    }
                }

                // A row is written only if at least one comparison failed.
                if (ErrorContent != "")
                {
                    // GetErrorType turns the code list into a "~"-separated string. Part [0] is
                    // stored as ErrorType and drives the amount, and part [1] is parsed as
                    // ErrorNum, so that part must be an integer or Convert.ToInt32 throws.
                    InsertError_QingDanItem(ref dt,
                                            BiaoDuanGuid,
                                            DanWeiGCNo, itemTB.Value.DanWeiGCName, DanWeiGuid, DanWeiName,
                                            sTBqindanno,
                                            sTBqindanname, ErrorContent, RightContent,
                                            Convert.ToInt32(ComFunction.GetErrorType(ErrorType).Split('~')[1]),
                                            GetTiaoZhengJE(sTBqindanno, DanWeiGCNo, DanWeiGuid, "100",
                                            ComFunction.GetErrorType(ErrorType).Split('~')[0], BiaoDuanGuid, lstZB, lstTB),
                                            "100",
                                            ComFunction.GetErrorType(ErrorType).Split('~')[0],
                                            itemTB.Value.Row_ID);

                }
            }

            // 重复清单
            if (QingBiaoCfgTL.QingDanCFError)
            {
                // Uses a separate loader whose GetItems call fills the state that GetRepeatQD
                // reads; the returned dictionary is not used here.
                PingBiao_TB_QingDanItem objTB = (new PingBiao_TB_QingDanItem(this));
                objTB.GetItems(BiaoDuanGuid, DanWeiGCNo, DanWeiGuid);
                foreach (PingBiao_TB_QingDanItem itemTB in objTB.GetRepeatQD())
                {
                    // Repeated items get amount 0 and type 100, with the error type taken from
                    // code "18".
                    InsertError_QingDanItem(ref dt, BiaoDuanGuid, itemTB.DanWeiGCNO, itemTB.DanWeiGCName, itemTB.DanWeiGuid, itemTB.DanWeiName, itemTB.QingDanNO, itemTB.QingDanName, "", "", 1, 0, "100", ComFunction.GetErrorType("18").Split('~')[0], itemTB.Row_ID);
                }
            }

            // Writes all collected rows in batches of 500.
            ExecDBSaveTable_SqlBulkCopy(dt, tableName, 500, fieldList);
        }

        /// <summary>
        /// Prices an adjustment. The unit price comes from the bid item if present, else from the
        /// tender item, and a quantity is 0 when its side lacks the item. For 801 with price 12.5
        /// and tender quantity 4, the result is 50. For 901 with price 10 and bid quantity 3, it is
        /// -30.
        /// </summary>
        protected virtual decimal GetTiaoZhengJE(string QingDanNo, string DanWeiGCNo, string DanWeiGuid, string TiaoZhengType, string ErrorType, string BiaoDuanGuid, Dictionary<string, PingBiao_ZB_QingDanItem> lstZB, Dictionary<string, PingBiao_TB_QingDanItem> lstTB)
        {
            /*              
            * 801：缺少清单 
            * 802：无缺少清单（工程量选择不统一）
            * 803：无缺少清单（部分缺少工程量值）
            *
            * 901：多项清单
            * 902：无多项清单（工程量选择不统一）
            *
            * 100：不符合项按错误类型调整：
            *		1：清单工程量计算错误
            *		2：计量单位错
            *		3：工程量小计错误（工程数量、综合单价变更）
            *		4：综合单价错误（综合单价变更）
            *		5：工程数量计量单位不符合计算规则（工程量变更）
            *		6：工程数量错（工程量变更）
            *		7：由4和5组成，工程量变更和综合单价变更			
            *		8：由2和6组成，工程量变更
            *		9：由2和4组成，综合单价变更
            *		10：由2，4和6组成，工程量和综合单价变更
            *		11：由1和5组成，综合单价变更
            *		12：由1和6组成，工程量变更
            *		13：由1，5和6组成，工程量变更
            *		14：由1和4组成，综合单价变更
            *		15：由1，4和5组成，工程量变更和综合单价变更
            *		16：由1，4和6组成，工程量变更和综合单价变更
            *		17：由1，4，5和6组成，工程量变更和综合单价变更
            *		18：清单重复
            */
            decimal ZongHeUnitPrice = 0;
            decimal ZBQuantity = 0;
            decimal TBQuantity = 0;
            // Bid price is preferred, so a bidder's own price is used for both extra items and
            // mismatches.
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
                ZBQuantity = lstZB[QingDanNo].Quantity;
            }

            if (lstTB.ContainsKey(QingDanNo))
            {
                TBQuantity = lstTB[QingDanNo].Quantity;
            }

            // Missing item: adds back the tender's value for the item the bid left out.
            if (TiaoZhengType == "801")
            {
                return ZongHeUnitPrice * ZBQuantity;
            }

            // 802, 803 and 902 carry no amount.
            if (TiaoZhengType == "802")
            {
                return 0;
            }

            if (TiaoZhengType == "803")
            {
                return 0;
            }

            // Extra item: removes the bid's value, so the result is negative.
            if (TiaoZhengType == "901")
            {
                return -ZongHeUnitPrice * TBQuantity;
            }

            if (TiaoZhengType == "902")
            {
                return 0;
            }

            if (TiaoZhengType == "100")
            {
                // Only these error types change the amount. With price 20, tender quantity 5 and
                // bid quantity 7, the result is 20*(5-7) = -40. Any other type gives 0.
                if (ErrorType == "1" || ErrorType == "3" || ErrorType == "4" || ErrorType == "7" || ErrorType == "10" ||
                    ErrorType == "12" || ErrorType == "13" || ErrorType == "16")
                {
                    return ZongHeUnitPrice * (ZBQuantity - TBQuantity);
                }
                else
                {
                    return 0;
                }
            }

            // Any unrecognised TiaoZhengType yields 0.
            return 0;
        }

        /// <summary>
        /// Deletes this check's rows for the base class's BiaoDuanGuid. Null becomes empty and
        /// single quotes are doubled before the value is placed in the SQL string.
        /// </summary>
        public virtual void PingBiao_QingDanItemAccordCheck_Reset()
        {
            ExecuteNonQuery("delete from PingBiao_Eval_QingDanAccordCheck where BiaoDuanGuid='" + (BiaoDuanGuid ?? "").Replace("'", "''") + "'");
        }

        /// <summary>
        /// Runs the same delete as PingBiao_QingDanItemAccordCheck_Reset when the base reset flow
        /// is used.
        /// </summary>
        public override void QingBiao_Reset()
        {
            ExecuteNonQuery("delete from PingBiao_Eval_QingDanAccordCheck where BiaoDuanGuid='" + (BiaoDuanGuid ?? "").Replace("'", "''") + "'");
        }

        /// <summary>
        /// Appends one error row. The DataTable is passed by reference but only rows are added to
        /// it.
        /// </summary>
        protected void InsertError_QingDanItem(ref DataTable dtError,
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
            // The values follow fieldList order. RowGuid is a fresh GUID, ISTiaoZheng is always
            // "1" and TiaoZhengRemark is always empty.
            dtError.Rows.Add
                (
                    Guid.NewGuid().ToString(),
                    BiaoDuanGuid,
                    DanWeiGCNo, DanWeiGCName, DanWeiGuid, DanWeiName,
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
                );
        }

        /// <summary>
        /// Returns the code items of the adjustment-method code list whose ItemValue starts with
        /// "8" for input 8, "9" for input 9, and "1" for any other number. Non-numeric input makes
        /// Convert.ToInt16 throw.
        /// </summary>
        public DataView GetErrorType(string ErrorType)
        {
            DataView dv;

            switch (Convert.ToInt16(ErrorType))
            {

                case 8:
                    {
                        // SQL Server uses substring and Oracle uses substr; otherwise the queries
                        // are the same.
                        if (!IsOracle())
                        {
                            dv = ExecuteDataView("select * from VIEW_CodeMain_CodeItems where codename='符合性检查_调整方式' and substring(ItemValue,1,1)='8'");
                        }
                        else
                        {
                            dv = ExecuteDataView("select * from VIEW_CodeMain_CodeItems where codename='符合性检查_调整方式' and substr(ItemValue,1,1)='8'");
                        }
                        break;
                    }
                case 9:
                    {
                        if (!IsOracle())
                        {
                            dv = ExecuteDataView("select * from VIEW_CodeMain_CodeItems where codename='符合性检查_调整方式' and substring(ItemValue,1,1)='9'");
                        }
                        else
                        {
                            dv = ExecuteDataView("select * from VIEW_CodeMain_CodeItems where codename='符合性检查_调整方式' and substr(ItemValue,1,1)='9'");
                        }
                        break;
                    }
                default:
                    {
                        if (!IsOracle())
                        {
                            dv = ExecuteDataView("select * from VIEW_CodeMain_CodeItems where codename='符合性检查_调整方式' and substring(ItemValue,1,1)='1'");
                        }
                        else
                        {
                            dv = ExecuteDataView("select * from VIEW_CodeMain_CodeItems where codename='符合性检查_调整方式' and substr(ItemValue,1,1)='1'");
                        }
                        break;
                    }
            }

            // Every branch assigns dv, so it is always set here.
            return dv;

        }
    }
}
