/*
 * Checks one bidder's unit project against the tender bill by key lookup instead of walking
 * levels. Both item sets are dictionaries, taken from the lstZBs and lstTBs caches when they hold
 * the unit project and otherwise loaded through the entity classes. Tender keys missing from the
 * bidder set are missing items, and bidder keys missing from the tender set are extra items.
 * Matched pairs are compared on name, features, unit and quantity as the switches allow,
 * duplicates are added last, and all rows are saved once.
 */
using System;
using System.Data;
using System.Data.OracleClient;
using System.Collections.Generic;
using Alvorio.PingBiao.QingBiao.Entity;

namespace Alvorio.PingBiao.QingBiao.Eco_SL
{
    /// <summary>
    /// 清单一致性检查
    /// </summary>
    public class DB_PingBiao_Eval_QingDanAccordCheck : Alvorio.PingBiao.QingBiao.Eco.DB_PingBiao_Eval_QingDanAccordCheck
    {
        /// <summary>
        /// 开始检查
        /// </summary>
        /// <param name="BiaoDuanGuid"></param>
        /// <param name="DanWeiGuid"></param>
        /// <param name="DanWeiName"></param>
        protected override void CheckItem(string BiaoDuanGuid,
            string DanWeiGuid,
            string DanWeiName,
            string DanWeiGCNo,
            string DanWeiGCName
            )
        {
            //创建新数据表，为批量插入更新做准备
            DataTable dtNew = BeginInsert(tableName, fieldList);
            // The tender cache is looked up by unit project number, which skips the query when the
            // number is present.
            Dictionary<string, PingBiao_ZB_QingDanItem> zbQDItems = null;
            //招标清单项目
            if (lstZBs != null && lstZBs.ContainsKey(DanWeiGCNo))
            {
                zbQDItems = lstZBs[DanWeiGCNo];
            }
            else
            {
                zbQDItems = new PingBiao_ZB_QingDanItem(this).GetItems(BiaoDuanGuid,DanWeiGCNo);
            }
            //投标清单项目
            Dictionary<string, PingBiao_TB_QingDanItem> tbQDItems = null;
            // The bidder cache is keyed only by unit project number, so a cached entry is used as
            // is for whatever DanWeiGuid is passed.
            if (lstTBs != null && lstTBs.ContainsKey(DanWeiGCNo))
            {
                tbQDItems = lstTBs[DanWeiGCNo];
            }
            else
            {
                tbQDItems = new PingBiao_TB_QingDanItem(this).GetItems(BiaoDuanGuid, DanWeiGCNo, DanWeiGuid);
            }

            if (QingBiaoCfg.QueQingDan)///漏项检查
            {
                foreach (KeyValuePair<string, PingBiao_ZB_QingDanItem> pair in zbQDItems)
                {
                    // Items are matched by dictionary key. A missing item records the tender name
                    // as right content, the code pair "801"/"8", the amount from GetTiaoZhengJE,
                    // and 0 where other rows pass a bidder Row_ID.
                    if (!tbQDItems.ContainsKey(pair.Key))
                    {
                        InsertError_QingDanItem(ref dtNew, BiaoDuanGuid, pair.Value.DANWEIGCNO, pair.Value.DanWeiGCName, DanWeiGuid, DanWeiName, pair.Value.QingDanNO,
                            pair.Value.QingDanName,
                            "",
                            pair.Value.QingDanName,
                            1,
                            GetTiaoZhengJE(pair.Value.QingDanNO, DanWeiGCNo, DanWeiGuid, "801", "8", BiaoDuanGuid, zbQDItems, tbQDItems),
                            "801", "8", 0
                        );
                    }
                }
            }

            // Each bidder item is either extra or compared field by field with the tender item
            // under the same key.
            foreach (KeyValuePair<string, PingBiao_TB_QingDanItem> pair in tbQDItems) 
            {
                string tmpqingdanno = pair.Value.QingDanNO;
                string tmpqingdanmc = pair.Value.QingDanName;
                string tmpqingdantz = pair.Value.XiangMuTZ;
                string tmpqingdandw = pair.Value.Unit;
                string tmpqingdansl = ComFunction.GetQuantity(pair.Value.Quantity.ToString());
                string strError = "";
                string erroNeirong = "";
                string ZhengquNeirong = "";
                #region 多项检查
                if (!zbQDItems.ContainsKey(pair.Key))
                {
                    //多清单检查
                    if(QingBiaoCfg.DuoQingDan)
                    {
                        // Extra items are reported only when DuoQingDan is set, with the code pair
                        // "901"/"9" and the bidder's Row_ID.
                        InsertError_QingDanItem(ref dtNew, BiaoDuanGuid, pair.Value.DanWeiGCNO, pair.Value.DanWeiGCName, DanWeiGuid, DanWeiName, tmpqingdanno, tmpqingdanmc,
                            tmpqingdanmc,
                            "",
                            1,
                            GetTiaoZhengJE(tmpqingdanno, DanWeiGCNo,DanWeiGuid, "901", "9", BiaoDuanGuid, zbQDItems, tbQDItems),
                            "901", "9",pair.Value.Row_ID);
                    }
                }
                    //匹配到清单
                else
                {
                    // The name and feature checks need both their IsCheckQingDan switch equal to
                    // "1" and their config flag; the unit and quantity checks need only their
                    // flag.
                    if (IsCheckQingDanMC == "1" //勾选清单名称
                        &&QingBiaoCfg.QingDanMcError)
                    {
                        if (ComFunction.FormatSpecialStr(tmpqingdanmc) != ComFunction.FormatSpecialStr(zbQDItems[pair.Key].QingDanName))
                        {
                            strError += "1,";
                            ZhengquNeirong += "正确清单名称：" + zbQDItems[pair.Key].QingDanName + "~";
                            erroNeirong += "错误清单名称：" + tmpqingdanmc + "~";
                        }
                    }
                    if (IsCheckQingDanTZ == "1" && QingBiaoCfg.QingDanXMTZError)//勾选项目特征
                    {
                        if (ComFunction.FormatSpecialStr(tmpqingdantz) != ComFunction.FormatSpecialStr(zbQDItems[pair.Key].XiangMuTZ))
                        {
                            strError += "2,";
                            ZhengquNeirong += "正确项目特征：" + zbQDItems[pair.Key].XiangMuTZ + "~";
                            erroNeirong += "错误项目特征：" + tmpqingdantz + "~";
                        }
                    }
                    if (QingBiaoCfg.QingDanDwError)//清单单位
                    {
                        if (ComFunction.FormatSpecialStr(tmpqingdandw) != ComFunction.FormatSpecialStr(zbQDItems[pair.Key].Unit))
                        {
                            strError += "3,";
                            ZhengquNeirong += "正确清单单位：" + zbQDItems[pair.Key].Unit + "~";
                            erroNeirong += "错误清单单位：" + tmpqingdandw + "~";
                        }
                    }
                    if(QingBiaoCfg.QingDanSlError)//清单数量
                    {
                        // Both quantities go through GetQuantity and are compared as strings, so
                        // they are formatted the same way first.
                        if (tmpqingdansl != ComFunction.GetQuantity(zbQDItems[pair.Key].Quantity.ToString()))
                        {
                            strError += "4,";
                            ZhengquNeirong += "正确清单数量：" + ComFunction.GetQuantity(zbQDItems[pair.Key].Quantity.ToString()) + "~";
                            erroNeirong += "错误清单数量：" + tmpqingdansl + "~";
                        }
                    }

                    // Example: a different feature and unit give strError "2,3,". Part 1 of
                    // GetErrorType's result must parse as an integer for Convert.ToInt32, and part
                    // 0 is passed both to GetTiaoZhengJE and as the type, with "100" as the fixed
                    // code.
                    if (strError != "")
                    {
                        InsertError_QingDanItem(ref dtNew, BiaoDuanGuid, DanWeiGCNo, pair.Value.DanWeiGCName, DanWeiGuid, DanWeiName, tmpqingdanno, tmpqingdanmc, erroNeirong, ZhengquNeirong,
                            Convert.ToInt32(ComFunction.GetErrorType(strError).Split(new char[] { '~' })[1]), GetTiaoZhengJE(tmpqingdanno, DanWeiGCNo,DanWeiGuid, "100", ComFunction.GetErrorType(strError).Split(new char[] { '~' })[0], BiaoDuanGuid, zbQDItems, tbQDItems),
                             "100", ComFunction.GetErrorType(strError).Split(new char[] { '~' })[0],pair.Value.Row_ID);
                    }
                }
                #endregion
            }

            //重复清单项检查，如果招标和投标重复项不参与检查则不需要特殊处理
            if (QingBiaoCfg.QingDanCFError)
            {
                // Each duplicate takes its unit project and bidder fields from the repeated item
                // itself, with an amount of 0 and the type from GetErrorType("18").
                PingBiao_TB_QingDanItem qdtb = new PingBiao_TB_QingDanItem(this);
                qdtb.GetItems(BiaoDuanGuid, DanWeiGCNo, DanWeiGuid);
                var repeatQDS = qdtb.GetRepeatQD();
                foreach (PingBiao_TB_QingDanItem item in repeatQDS)
                {
                    InsertError_QingDanItem(ref dtNew, BiaoDuanGuid, item.DanWeiGCNO, item.DanWeiGCName, item.DanWeiGuid, item.DanWeiName, item.QingDanNO, item.QingDanName,
                        "",
                       "",
                        1,0,
                        "100", ComFunction.GetErrorType("18").Split(new char[] { '~' })[0],item.Row_ID
                    );
                } 
            }
            //保存
            ExecDBSaveTable_SqlBulkCopy(dtNew, tableName, 500, fieldList);
        }
    }
}
