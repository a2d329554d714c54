/*
 * Checks each unit project of one DanWeiGuid by comparing its PingBiao_TB_CaiLiaoZGMX entries with
 * the section's PingBiao_ZB_CaiLiaoZGMX entries, and writes one row per finding into
 * PingBiao_Eval_OtherAccordCheck. CheckItem(BiaoDuanGuid) caches the ZB entries for the whole
 * section in lstZBs. The three-argument CheckItem caches the TB entries for one DanWeiGuid in
 * lstTBs. The five-argument override then reads both caches, adds rows through
 * InsertError_OtherItem and bulk-saves them. Each check runs only when its QingBiaoCfg switch is
 * on; StartCheck fills a separate set of section-wide collections.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;
using Alvorio.PingBiao.QingBiao.Entity;
namespace Alvorio.PingBiao.QingBiao.Eco
{
    public class DB_PingBiao_Eval_OKCaiLiaoZGMX : QingBiaoBase
    {
        /// <summary>
        /// ZB entries for the section, keyed first by DanWeiGCNo and then by the item key that is
        /// matched against the inner keys of lstTBs.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, Alvorio.PingBiao.QingBiao.Entity.PingBiao_ZB_CaiLiaoZGMX>> lstZBs = null;
        /// <summary>
        /// TB entries for the DanWeiGuid last passed to the three-argument CheckItem, with the same
        /// two-level keys; each call replaces the previous set.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, Alvorio.PingBiao.QingBiao.Entity.PingBiao_TB_CaiLiaoZGMX>> lstTBs = null;
        /// <summary>
        /// Section-wide TB entries loaded by StartCheck, nested one dictionary level deeper than
        /// lstTBs.
        /// </summary>
        System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, Alvorio.PingBiao.QingBiao.Entity.PingBiao_TB_CaiLiaoZGMX>>> tblsts = null;
        System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, PingBiao_ZB_CaiLiaoZGMX>> zblsts = null;
        System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, System.Collections.Hashtable>> ResourcePriceInfo;
        protected string tableName = "";
        protected string fieldList = "";
        public DB_PingBiao_Eval_OKCaiLiaoZGMX()
        {
            // Findings go to the shared PingBiao_Eval_OtherAccordCheck table, and fieldList fixes
            // the column order that InsertError_OtherItem's value array follows.
            this.tableName = "PingBiao_Eval_OtherAccordCheck";
            this.fieldList = "RowGuid,BiaoDuanGuid,DanWeiGCNo,DanWeiGCName,DanWeiGuid,DanWeiName,XH,ItemName,ErrorContent,RightContent,ErrorNum,TiaoZhengTotal,TiaoZhengType,ISTiaoZheng,TiaoZhengRemark,ErrorDescription,ErrorType";
        }
        public override void CheckItem(string BiaoDuanGuid)
        {
            // Loads the ZB entries once for the whole section before the base loop, so the
            // per-DanWeiGuid overload finds lstZBs already set.
            lstZBs = new Alvorio.PingBiao.QingBiao.Entity.PingBiao_ZB_CaiLiaoZGMX(this).GetItems(BiaoDuanGuid);
            base.CheckItem(BiaoDuanGuid);
        }
        public override void CheckItem(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName)
        {
            // ZB entries are loaded here only if the section-wide overload did not run first,
            // while TB entries are reloaded for every DanWeiGuid.
            if (lstZBs == null)
            {
                lstZBs = new Alvorio.PingBiao.QingBiao.Entity.PingBiao_ZB_CaiLiaoZGMX(this).GetItems(BiaoDuanGuid);
            }
            lstTBs = new Alvorio.PingBiao.QingBiao.Entity.PingBiao_TB_CaiLiaoZGMX(this).GetItems(BiaoDuanGuid, DanWeiGuid);
            base.CheckItem(BiaoDuanGuid, DanWeiGuid, DanWeiName);
        }
        public void StartCheck()
        {
            // Reads the BiaoDuanGuid already held on the instance, so the section must be set
            // before this is called; the two base calls run before the loads that use the same
            // section.
            this.GetAllCanYuChuBuPSDanWei(BiaoDuanGuid);
            this.SelectDWGC(BiaoDuanGuid, "ZB001");
            ResourcePriceInfo = Load_ResourceCaiLiaoPrice(BiaoDuanGuid);
            tblsts = new Alvorio.PingBiao.QingBiao.Entity.PingBiao_TB_CaiLiaoZGMX(this).GetItems(BiaoDuanGuid);
            zblsts = new Alvorio.PingBiao.QingBiao.Entity.PingBiao_ZB_CaiLiaoZGMX(this).GetItems(BiaoDuanGuid);
        }
        protected override void CheckItem(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName, string DanWeiGCNo, string DanWeiGCName)
        {
            // A fresh error table is built for every unit project, so rows from one call are never
            // saved again by the next.
            DataTable dtError_CaiLiaoItem = BeginInsert(this.tableName, this.fieldList);
            System.Collections.Generic.Dictionary<string, Alvorio.PingBiao.QingBiao.Entity.PingBiao_ZB_CaiLiaoZGMX> dic_ZBCaiLiaos = null;
            // Uses the cached ZB dictionary for this unit project when one exists; otherwise it
            // queries only this unit project, so the check still works if lstZBs was never loaded.
            if (lstZBs != null && lstZBs.ContainsKey(DanWeiGCNo))
            {
                dic_ZBCaiLiaos = lstZBs[DanWeiGCNo];
            }
            else
            {
                dic_ZBCaiLiaos = new Alvorio.PingBiao.QingBiao.Entity.PingBiao_ZB_CaiLiaoZGMX(this).GetItems(BiaoDuanGuid, DanWeiGCNo); ;
            }
            System.Collections.Generic.Dictionary<string, Alvorio.PingBiao.QingBiao.Entity.PingBiao_TB_CaiLiaoZGMX> dic_TBCaiLiaos = null;
            // The TB side follows the same rule, falling back to a query narrowed to this unit
            // project and DanWeiGuid.
            if (lstTBs != null && lstTBs.ContainsKey(DanWeiGCNo))
            {
                dic_TBCaiLiaos = lstTBs[DanWeiGCNo];
            }
            else
            {
                dic_TBCaiLiaos = new Alvorio.PingBiao.QingBiao.Entity.PingBiao_TB_CaiLiaoZGMX(this).GetItems(BiaoDuanGuid, DanWeiGCNo, DanWeiGuid);
            }
            if (QingBiaoCfg.ZgclQueXiang)
            {
                // Missing item: a ZB key with no TB counterpart. ErrorContent is left empty,
                // RightContent carries the ZB name, and RowID 0 is passed because no TB row
                // exists.
                foreach (System.Collections.Generic.KeyValuePair<string, Alvorio.PingBiao.QingBiao.Entity.PingBiao_ZB_CaiLiaoZGMX> kp in dic_ZBCaiLiaos)
                {
                    if (!dic_TBCaiLiaos.ContainsKey(kp.Key))
                    {
                        this.InsertError_OtherItem(ref dtError_CaiLiaoItem, BiaoDuanGuid, kp.Value.DanWeiGCNO, kp.Value.DanWeiGCName, DanWeiGuid, DanWeiName, kp.Value.Clbh, kp.Value.Mc, "", kp.Value.Mc, 1, (decimal)0, "000", "暂估材料", "暂估材料缺项目", 0);
                    }
                }
            }
            foreach (System.Collections.Generic.KeyValuePair<string, Alvorio.PingBiao.QingBiao.Entity.PingBiao_TB_CaiLiaoZGMX> kp in dic_TBCaiLiaos)
            {
                string Xh = (kp.Value).Xh;
                string ClBH = (kp.Value).Clbh;
                string RcjID = Convert.ToString((kp.Value).RcjId);
                string ClMC = (kp.Value).Mc;
                string ClGGXH = (kp.Value).Ggxh;
                string ClDW = (kp.Value).Dw;
                decimal ClDJ = (kp.Value).Dj;
                string ErrorContent = "";
                string RightContent = "";
                string WrongContent = "";
                // Extra item: a TB key absent from ZB is recorded with the TB name as
                // ErrorContent. When this switch is off, the next test still skips the entry
                // because there is nothing to compare it with.
                if (QingBiaoCfg.ZgclDuoXiang && !dic_ZBCaiLiaos.ContainsKey(kp.Key))
                {
                    InsertError_OtherItem(ref dtError_CaiLiaoItem, BiaoDuanGuid, kp.Value.DanWeiGCNO, kp.Value.DanWeiGCName, DanWeiGuid, DanWeiName, kp.Value.Clbh, kp.Value.Mc, kp.Value.Mc, "", 1, (decimal)0, "000", "暂估材料", "暂估材料多项目", kp.Value.Row_ID);
                    continue;
                }
                if (!dic_ZBCaiLiaos.ContainsKey(kp.Key))
                {
                    continue;
                }
                // Mc, Ggxh and Dw are each compared after ComFunction.FormatSpecialStr on both
                // sides, so only differences that survive that formatting are flagged. Each
                // mismatch appends a label to ErrorContent and a '~'-terminated text to both
                // RightContent and WrongContent.
                if (QingBiaoCfg.ZgclMcError
                    && ComFunction.FormatSpecialStr(ClMC) != ComFunction.FormatSpecialStr(dic_ZBCaiLiaos[kp.Key].Mc))
                {
                    ErrorContent += "名称错误,<br/>";
                    RightContent = RightContent + "正确名称：" + dic_ZBCaiLiaos[kp.Key].Mc + "~";
                    WrongContent = WrongContent + "错误名称：" + ClMC + "~";
                }
                if (QingBiaoCfg.ZgclGEXHError
                    && ComFunction.FormatSpecialStr(ClGGXH) != ComFunction.FormatSpecialStr(dic_ZBCaiLiaos[kp.Key].Ggxh))
                {
                    ErrorContent += "规格型号错误,<br/>";
                    RightContent = RightContent + "正确规格型号：" + dic_ZBCaiLiaos[kp.Key].Ggxh + "~";
                    WrongContent = WrongContent + "错误规格型号：" + ClGGXH + "~";
                }
                if (QingBiaoCfg.ZgclDWError
                    && ComFunction.FormatSpecialStr(ClDW) != ComFunction.FormatSpecialStr(dic_ZBCaiLiaos[kp.Key].Dw))
                {
                    ErrorContent += "单位错误,<br/>";
                    RightContent = RightContent + "正确单位：" + dic_ZBCaiLiaos[kp.Key].Dw + "~";
                    WrongContent = WrongContent + "错误单位：" + ClDW + "~";
                }
                // Prices are compared as the two-decimal strings returned by FormatXiaoShuCount,
                // not as raw decimals.
                if (QingBiaoCfg.ZgclDJError
                    && ComFunction.FormatXiaoShuCount(ClDJ, 2) != ComFunction.FormatXiaoShuCount(dic_ZBCaiLiaos[kp.Key].Dj, 2))
                {
                    ErrorContent += "单价错误,<br/>";
                    RightContent = RightContent + "正确单价：" + ComFunction.FormatXiaoShuCount(Convert.ToDecimal(dic_ZBCaiLiaos[kp.Key].Dj), 2) + "~";
                    WrongContent = WrongContent + "错误单价：" + ComFunction.FormatXiaoShuCount(ClDJ, 2) + "~";
                }
                // 6 is the length of ",<br/>". Trimming it keeps the comma count exact: a name
                // mismatch plus a unit mismatch gives "名称错误,<br/>单位错误", and Split(',') on that
                // yields 2, which becomes ErrorNum.
                if (ErrorContent.EndsWith(",<br/>"))
                {
                    ErrorContent = ErrorContent.Substring(0, ErrorContent.Length - 6);
                }
                if (!string.IsNullOrEmpty(ErrorContent))
                {
                    ErrorContent = "暂估材料" + ErrorContent;
                }
                // One row per TB entry holds every mismatch found for it; entries with no enabled
                // mismatch add nothing.
                if (ErrorContent != "")
                {
                    InsertError_OtherItem(ref dtError_CaiLiaoItem, BiaoDuanGuid, kp.Value.DanWeiGCNO, kp.Value.DanWeiGCName, DanWeiGuid, DanWeiName, kp.Value.Clbh, kp.Value.Mc, WrongContent, RightContent, ErrorContent.Split(',').Length, (decimal)0, "000", "暂估材料", ErrorContent, kp.Value.Row_ID);
                    continue;
                }
            }
            //检查重复的
            if (QingBiaoCfg.ZgclCFError)
            {
                // GetRepeatQD is called on the same instance after GetItems has loaded this unit
                // project's TB entries; the GetItems return value itself is not kept.
                Alvorio.PingBiao.QingBiao.Entity.PingBiao_TB_CaiLiaoZGMX bll_caiLiaoQD = new Alvorio.PingBiao.QingBiao.Entity.PingBiao_TB_CaiLiaoZGMX(this);
                bll_caiLiaoQD.GetItems(BiaoDuanGuid, DanWeiGCNo, DanWeiGuid);
                var lst_caiLiaoQD = bll_caiLiaoQD.GetRepeatQD();
                foreach (Alvorio.PingBiao.QingBiao.Entity.PingBiao_TB_CaiLiaoZGMX caiLiao in lst_caiLiaoQD)
                {
                    // Repeat rows take the unit fields from the entity rather than from the method
                    // arguments, and pass "100" where the other checks pass "000".
                    this.InsertError_OtherItem(ref dtError_CaiLiaoItem, BiaoDuanGuid, caiLiao.DanWeiGCNO, caiLiao.DanWeiGCName, caiLiao.DanWeiGuid, caiLiao.DanWeiName, caiLiao.Clbh, caiLiao.Mc, "", "", 1, (decimal)0, "100", "暂估材料", "暂估材料重复", caiLiao.Row_ID);
                }
            }
            // Bulk-saves in batches of 500 and is called even when no row was added.
            ExecDBSaveTable_SqlBulkCopy(dtError_CaiLiaoItem, tableName, 500, fieldList);
        }
        /// <summary>
        /// Rows.Add fills the columns by position, so this array follows the fieldList order set in
        /// the constructor, with ISTiaoZheng fixed to "0" and TiaoZhengRemark left empty.
        /// </summary>
        public void InsertError_OtherItem(ref DataTable dtError, string BiaoDuanGuid, string DanWeiGCNo, string DanWeiGCName, string DanWeiGuid, string DanWeiName, string XH, string ItemName, string ErrorContent, string RightContent, int ErrorNum, decimal TiaoZhengTotal, string TiaoZhengType, string ErrorDescription, string ErrorType, int RowID_QingDanItem)
        {
            object[] values = new object[]{
					System.Guid.NewGuid().ToString(), //RowGuid
					BiaoDuanGuid,//BiaoDuanGuid
					DanWeiGCNo, //DanWeiGCNo
					DanWeiGCName, //DanWeiGCName
					DanWeiGuid,//DanWeiGuid
					DanWeiName, //DanWeiName
					XH, //XH
					ItemName, //ItemName
					ErrorContent, //ErrorContent
					RightContent, //RightContent
					ErrorNum, //ErrorNum
					TiaoZhengTotal,//TiaoZhengTotal
					TiaoZhengType, //TiaoZhengType
					"0", //ISTiaoZheng
					"", //TiaoZhengRemark
					ErrorDescription, //ErrorDescription
					ErrorType//ErrorType
			};
            dtError.Rows.Add(values);
        }
    }
}
