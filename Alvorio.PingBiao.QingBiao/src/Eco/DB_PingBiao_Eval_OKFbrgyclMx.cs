/*
 * Checks each unit project of one DanWeiGuid by comparing its PingBiao_TB_FbrgyclMx entries with
 * the section's PingBiao_ZB_JiaGongCL entries, and records missing, extra, mismatched and repeated
 * items in PingBiao_Eval_OtherAccordCheck. The section-wide CheckItem loads lstZBs, and the
 * per-DanWeiGuid overload loads lstTBs and creates a new error table. The per-unit-project
 * override clears that table, runs the checks switched on in QingBiaoCfg, and bulk-saves any rows.
 * A unit project missing from either cache becomes an empty dictionary, so it produces no rows
 * instead of triggering a query.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;
using System.Collections.Generic;
using Alvorio.PingBiao.QingBiao.Entity;
namespace Alvorio.PingBiao.QingBiao.Eco
{
    public class DB_PingBiao_Eval_OKFbrgyclMx : QingBiaoBase
    {
        /// <summary>
        /// ZB entries for the section, keyed by DanWeiGCNo and then by the item key that is matched
        /// against the inner keys of lstTBs.
        /// </summary>
        public Dictionary<string, Dictionary<string, Alvorio.PingBiao.QingBiao.Entity.PingBiao_ZB_JiaGongCL>> lstZBs = null;
        /// <summary>
        /// 存的投标的
        /// </summary>
        public Dictionary<string, Dictionary<string, Alvorio.PingBiao.QingBiao.Entity.PingBiao_TB_FbrgyclMx>> lstTBs = null;
        /// <summary>
        /// Reused across the unit projects of one DanWeiGuid and cleared at the start of each one,
        /// so rows already saved are not copied again.
        /// </summary>
        protected DataTable dtError_OtherItem;
        protected string tableName = "";
        protected string fieldList = "";
        public DB_PingBiao_Eval_OKFbrgyclMx()
        {
            // fieldList fixes the column order that InsertError_OtherItem's value array must
            // follow.
            this.tableName = "PingBiao_Eval_OtherAccordCheck";
            this.fieldList = "RowGuid,BiaoDuanGuid,DanWeiGCNo,DanWeiGCName,DanWeiGuid,DanWeiName,XH,ItemName,ErrorContent,RightContent,ErrorNum,TiaoZhengTotal,TiaoZhengType,ISTiaoZheng,TiaoZhengRemark,ErrorDescription,ErrorType";
        }
        /// <summary>
        /// 清单符合性检查分所有单项
        /// </summary>
        /// <param name="BiaoDuanGuid"></param>
        public override void CheckItem(string BiaoDuanGuid)
        {
            // Loads the ZB entries once for the whole section before the base loop.
            lstZBs = new Alvorio.PingBiao.QingBiao.Entity.PingBiao_ZB_JiaGongCL(this).GetItems(BiaoDuanGuid);
            //循环检查
            base.CheckItem(BiaoDuanGuid);
        }
        /// <summary>
        /// 清单符合性检查单位检查
        /// </summary>
        /// <param name="BiaoDuanGuid"></param>
        /// <param name="DanWeiGuid"></param>
        /// <param name="DanWeiName"></param>
        public override void CheckItem(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName)
        {
            // ZB entries are loaded only if the section-wide overload was skipped; TB entries and
            // the error table are renewed for every DanWeiGuid.
            if (lstZBs == null)
            {
                lstZBs = new Alvorio.PingBiao.QingBiao.Entity.PingBiao_ZB_JiaGongCL(this).GetItems(BiaoDuanGuid);
            }
            lstTBs = new Alvorio.PingBiao.QingBiao.Entity.PingBiao_TB_FbrgyclMx(this).GetItems(BiaoDuanGuid, DanWeiGuid); ;
            dtError_OtherItem = this.BeginInsert(tableName, fieldList);
            //循环检查
            base.CheckItem(BiaoDuanGuid, DanWeiGuid, DanWeiName);
        }
        /// <summary>
        /// 循环检查单位工程
        /// </summary>
        /// <param name="BiaoDuanGuid"></param>
        /// <param name="DanWeiGuid"></param>
        /// <param name="DanWeiName"></param>
        /// <param name="DanWeiGCNo"></param>
        /// <param name="DanWeiGCName"></param>
        protected override void CheckItem(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName, string DanWeiGCNo, string DanWeiGCName)
        {
            // Creates the table if the per-DanWeiGuid overload never ran; otherwise Clear removes
            // the previous unit project's rows and keeps the columns.
            if (dtError_OtherItem == null)
            {
                dtError_OtherItem = this.BeginInsert(tableName, fieldList);
            }
            else
            {
                dtError_OtherItem.Clear();
            }
            Dictionary<string, Alvorio.PingBiao.QingBiao.Entity.PingBiao_ZB_JiaGongCL> dic_ZBJiaGongs = null;
            if (lstZBs == null)
            {
                lstZBs = new Alvorio.PingBiao.QingBiao.Entity.PingBiao_ZB_JiaGongCL(this).GetItems(BiaoDuanGuid);
            }
            // Falls back to an empty dictionary rather than a per-unit-project query.
            if (lstZBs.ContainsKey(DanWeiGCNo))
            {
                dic_ZBJiaGongs = lstZBs[DanWeiGCNo];
            }
            else
            {
                dic_ZBJiaGongs = new Dictionary<string, PingBiao_ZB_JiaGongCL>();
            }
            Dictionary<string, Alvorio.PingBiao.QingBiao.Entity.PingBiao_TB_FbrgyclMx> dic_TBJiaGongs = null;
            if (lstTBs == null)
            {
                lstTBs = new Alvorio.PingBiao.QingBiao.Entity.PingBiao_TB_FbrgyclMx(this).GetItems(BiaoDuanGuid, DanWeiGuid); ;
            }
            if (lstTBs.ContainsKey(DanWeiGCNo))
            {
                dic_TBJiaGongs = lstTBs[DanWeiGCNo];
            }
            else
            {
                dic_TBJiaGongs = new Dictionary<string, PingBiao_TB_FbrgyclMx>();
            }
            //判断是否缺项目
            if (QingBiaoCfg.JgclQueXiang)
            {
                // A ZB key with no TB counterpart gets a row with empty ErrorContent, the ZB name
                // as RightContent, and RowID 0.
                foreach (KeyValuePair<string, Alvorio.PingBiao.QingBiao.Entity.PingBiao_ZB_JiaGongCL> kp in dic_ZBJiaGongs)
                {
                    if (!dic_TBJiaGongs.ContainsKey(kp.Key))
                    {
                        this.InsertError_OtherItem(ref dtError_OtherItem, BiaoDuanGuid, kp.Value.DanWeiGCNO, kp.Value.DanWeiGCName, DanWeiGuid, DanWeiName, kp.Value.Clbh, kp.Value.Mc, "", kp.Value.Mc, 1, 0, "000", "甲供材料", "甲供材料缺项目", 0);
                    }
                }
            }
            // These are declared outside the loop, so each one is reset at the top of every pass;
            // otherwise text from one entry would carry into the next.
            string ClBH, ClMC, ClGGXH, ClDW;
            decimal ClDJ;
            string ErrorContent = "";
            string RightContent = "";
            string WrongContent = "";
            ClBH = "";
            ClMC = "";
            ClGGXH = "";
            ClDW = "";
            ClDJ = 0;
            foreach (KeyValuePair<string, Alvorio.PingBiao.QingBiao.Entity.PingBiao_TB_FbrgyclMx> kp in dic_TBJiaGongs)
            {
                string Xh = (kp.Value).Xh;
                ClBH = kp.Value.Clbh;
                string RcjId = Convert.ToString(kp.Value.RcjId);
                ClMC = kp.Value.Mc;
                ClGGXH = kp.Value.Ggxh;
                ClDW = kp.Value.Dw;
                ClDJ = Convert.ToDecimal(kp.Value.Dj);
                ErrorContent = "";
                RightContent = "";
                WrongContent = "";
                // An extra TB key is recorded and skipped when this switch is on. When it is off,
                // the next test still skips the entry because there is no ZB entry to compare it
                // with.
                if (QingBiaoCfg.JgclDuoXiang && !dic_ZBJiaGongs.ContainsKey(kp.Key))
                {
                    this.InsertError_OtherItem(ref dtError_OtherItem, BiaoDuanGuid, kp.Value.DanWeiGCNO, kp.Value.DanWeiGCName, DanWeiGuid, DanWeiName, ClBH, ClMC, kp.Value.Mc, "", 1, 0, "000", "甲供材料", "甲供材料多项目", kp.Value.Row_ID);
                    continue;
                }
                if (!dic_ZBJiaGongs.ContainsKey(kp.Key))
                {
                    continue;
                }
                // Mc, Ggxh and Dw are compared after FormatSpecialStr on both sides. Each mismatch
                // adds a label to ErrorContent and a '~'-terminated text to RightContent and
                // WrongContent.
                if (QingBiaoCfg.JgclMcError
                    && ComFunction.FormatSpecialStr(ClMC) != ComFunction.FormatSpecialStr(dic_ZBJiaGongs[kp.Key].Mc))
                {
                    ErrorContent += "名称错误,\r\n";
                    RightContent = RightContent + "正确名称：" + dic_ZBJiaGongs[kp.Key].Mc + "~";
                    WrongContent = WrongContent + "错误名称：" + ClMC + "~";
                }
                if (QingBiaoCfg.JgclGGXHError
                    && ComFunction.FormatSpecialStr(ClGGXH) != ComFunction.FormatSpecialStr(dic_ZBJiaGongs[kp.Key].Ggxh))
                {
                    ErrorContent += "规格型号错误,\r\n";
                    RightContent = RightContent + "正确规格型号：" + dic_ZBJiaGongs[kp.Key].Ggxh + "~";
                    WrongContent = WrongContent + "错误规格型号：" + ClGGXH + "~";
                }
                if (QingBiaoCfg.JgclDWError
                    && ComFunction.FormatSpecialStr(ClDW) != ComFunction.FormatSpecialStr(dic_ZBJiaGongs[kp.Key].Dw))
                {
                    ErrorContent += "单位错误,\r\n";
                    RightContent = RightContent + "正确单位：" + dic_ZBJiaGongs[kp.Key].Dw + "~";
                    WrongContent = WrongContent + "错误单位：" + ClDW + "~";
                }
                // Prices are compared as the two-decimal strings from FormatXiaoShuCount.
                if (QingBiaoCfg.JgclDJError
                    && ComFunction.FormatXiaoShuCount(ClDJ, 2) != ComFunction.FormatXiaoShuCount(dic_ZBJiaGongs[kp.Key].Dj, 2))
                {
                    ErrorContent += "单价错误,\r\n";
                    RightContent = RightContent + "正确单价：" + ComFunction.FormatXiaoShuCount(Convert.ToDecimal(dic_ZBJiaGongs[kp.Key].Dj), 2) + "~";
                    WrongContent = WrongContent + "错误单价：" + ComFunction.FormatXiaoShuCount(ClDJ, 2) + "~";
                }
                // 3 is the length of ",\r\n". For example, a name mismatch plus a price mismatch
                // leaves "名称错误,\r\n单价错误", and Split(',') on that gives the ErrorNum of 2.
                if (ErrorContent.EndsWith(",\r\n"))
                {
                    ErrorContent = ErrorContent.Substring(0, ErrorContent.Length - 3);
                }
                if (!string.IsNullOrEmpty(ErrorContent))
                {
                    ErrorContent = "甲供材料" + ErrorContent;
                }
                // Every mismatch found for one TB entry is stored in a single row.
                if (ErrorContent != "")
                {
                    this.InsertError_OtherItem(ref dtError_OtherItem, BiaoDuanGuid, kp.Value.DanWeiGCNO, kp.Value.DanWeiGCName, DanWeiGuid, DanWeiName, ClBH, ClMC, WrongContent, RightContent, ErrorContent.Split(',').Length, 0, "000", "甲供材料", ErrorContent, kp.Value.Row_ID);
                    continue;
                }
            }
            //检查重复的
            if (QingBiaoCfg.JgclCFError)
            {
                // GetRepeatQD is called on the same instance after GetItems has loaded this unit
                // project's TB entries; the GetItems return value is not kept.
                Alvorio.PingBiao.QingBiao.Entity.PingBiao_TB_FbrgyclMx bll_JiaGongQD = new Alvorio.PingBiao.QingBiao.Entity.PingBiao_TB_FbrgyclMx(this);
                bll_JiaGongQD.GetItems(BiaoDuanGuid, DanWeiGCNo, DanWeiGuid);
                var lst_JiaGongQD = bll_JiaGongQD.GetRepeatQD();
                foreach (Alvorio.PingBiao.QingBiao.Entity.PingBiao_TB_FbrgyclMx JiaGong in lst_JiaGongQD)
                {
                    // Repeat rows take the unit fields from the entity and pass "100" where the
                    // other checks pass "000".
                    this.InsertError_OtherItem(ref dtError_OtherItem, BiaoDuanGuid, JiaGong.DanWeiGCNO, JiaGong.DanWeiGCName, JiaGong.DanWeiGuid, JiaGong.DanWeiName, JiaGong.Clbh, JiaGong.Mc, "", "", 1, 0, "100", "甲供材料", "甲供材料重复", JiaGong.Row_ID);
                }
            }
            // Nothing is written when no finding was added for this unit project.
            if (dtError_OtherItem.Rows.Count > 0)
            {
                this.ExecDBSaveTable_SqlBulkCopy(dtError_OtherItem, this.tableName, 500, this.fieldList);
            }
        }
        public void InsertError_OtherItem(ref DataTable dtError, string BiaoDuanGuid, string DanWeiGCNo, string DanWeiGCName, string DanWeiGuid, string DanWeiName, string XH, string ItemName, string ErrorContent, string RightContent, int ErrorNum, decimal TiaoZhengTotal, string TiaoZhengType, string ErrorDescription, string ErrorType, int RowID_QingDanItem)
        {
            // Rows.Add is positional, so this order matches fieldList, with ISTiaoZheng after
            // TiaoZhengType, ISTiaoZheng fixed to "0" and an empty TiaoZhengRemark.
            object[] values = new object[]{
					Guid.NewGuid().ToString(), //RowGuid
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
