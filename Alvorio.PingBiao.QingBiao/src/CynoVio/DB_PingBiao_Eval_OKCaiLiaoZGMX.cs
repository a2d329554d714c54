/*
 * Compares the items a bidder lists for each unit project (the TB side) against the items required
 * for that unit project (the ZB side) for three kinds of item: tentative-price materials, measure
 * items and supplier-provided materials. Each of the three classes extends QingBiaoBase. Its one-
 * and three-argument CheckItem overrides fill lookup dictionaries before handing control to the
 * base class, and its five-argument override does the comparison for one unit project number. That
 * comparison adds one row per finding to a DataTable from BeginInsert and then bulk-saves the
 * table in batches of 500. Switches on QingBiaoCfgTL turn each individual check on or off.
 */
using System;
using System.Collections;
using System.Data;
using Alvorio.PingBiao.QingBiao.Entity;
using System.Collections.Generic;

namespace Alvorio.PingBiao.QingBiao.CynoVio {
	/// <summary>
	/// Checks tentative-price materials and writes its findings to PingBiao_Eval_OtherAccordCheck,
	/// which it shares with DB_PingBiao_Eval_OKFbrgyclMx.
	/// </summary>
	public class DB_PingBiao_Eval_OKCaiLiaoZGMX : QingBiaoBase {
		/// <summary>
		/// Outer key is the unit project number (DanWeiGCNo) and inner key is the item key, which
		/// is matched against the same key in lstTBs.
		/// </summary>
		public Dictionary<string, Dictionary<string, PingBiao_ZB_CaiLiaoZGMX>> lstZBs = null; //缓存招标清单
		public Dictionary<string, Dictionary<string, PingBiao_TB_CaiLiaoZGMX>> lstTBs = null; //缓存投标清单
		#region 材料暂估表 PingBiao_ZB_CaiLiaoZGMX  新方法
		/// <summary>
		/// Filled by StartCheck for the whole bid section, with one more dictionary level than
		/// lstTBs.
		/// </summary>
		private Dictionary<string, Dictionary<string, Dictionary<string, PingBiao_TB_CaiLiaoZGMX>>> tblsts = null;//存放投标数据
		private Dictionary<string, Dictionary<string, PingBiao_ZB_CaiLiaoZGMX>> zblsts = null;			   //存放招标数据
		#endregion
		/// <summary>
		/// 资源价格表数据
		/// </summary>
		private Dictionary<string, Dictionary<string, Hashtable>> ResourcePriceInfo = null;
		#region ===========================================================
		protected string tableName = "";
		protected string fieldList = "";
		public DB_PingBiao_Eval_OKCaiLiaoZGMX() {
			tableName = "PingBiao_Eval_OtherAccordCheck";
			// The order of these 17 columns must match the object array built in
			// InsertError_OtherItem, because rows are added by position.
			fieldList = "RowGuid,BiaoDuanGuid,DanWeiGCNo,DanWeiGCName,DanWeiGuid,DanWeiName,XH,ItemName,ErrorContent,RightContent,ErrorNum,TiaoZhengTotal,TiaoZhengType,ISTiaoZheng,TiaoZhengRemark,ErrorDescription,ErrorType";
		}

		/// <summary>
		/// Loads the ZB items for the whole bid section once, so that the per-unit-project checks
		/// can look them up instead of querying.
		/// </summary>
		public override void CheckItem(string BiaoDuanGuid) {
			this.lstZBs = new PingBiao_ZB_CaiLiaoZGMX(this).GetItems(BiaoDuanGuid);
			base.CheckItem(BiaoDuanGuid);
		}
		/// <summary>
		/// 单位工程循环方法
		/// </summary>
		/// <param name="BiaoDuanGuid"></param>
		/// <param name="DWGCGuid"></param>
		/// <param name="DWGCMC"></param>
		public override void CheckItem(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName) {
			// Covers callers that enter at this level without going through the one-argument
			// overload first.
			if (this.lstZBs == null) {
				this.lstZBs = new PingBiao_ZB_CaiLiaoZGMX(this).GetItems(BiaoDuanGuid);
			}
			// Reloaded on every call because it depends on DanWeiGuid; it replaces whatever the
			// previous DanWeiGuid left.
			lstTBs = new PingBiao_TB_CaiLiaoZGMX(this).GetItems(BiaoDuanGuid, DanWeiGuid);
			base.CheckItem(BiaoDuanGuid, DanWeiGuid, DanWeiName);
		}
		/// <summary>
		/// 投标清单暂估材料
		/// </summary>
		public void StartCheck() {
			// Uses the inherited BiaoDuanGuid member rather than a parameter, so that member must
			// already be set.
			GetAllCanYuChuBuPSDanWei(BiaoDuanGuid);
			SelectDWGC(BiaoDuanGuid, "ZB001");
			ResourcePriceInfo = Load_ResourceCaiLiaoPrice(BiaoDuanGuid);
			#region 暂估材料
            tblsts = new PingBiao_TB_CaiLiaoZGMX(this).GetItems(BiaoDuanGuid);
			this.zblsts = new PingBiao_ZB_CaiLiaoZGMX(this).GetItems(BiaoDuanGuid);
			#endregion
		}
		/// <summary>
		/// 算法：先之后先后，再compare
		/// 注意：程序只一次调用预存到数据库中
		/// </summary>
		/// <param name="BiaoDuanGuid"></param>
		/// <param name="DanWeiGuid"></param>
		/// <param name="DanWeiName"></param>
		/// <param name="DanWeiGCGuid"></param>
		/// <param name="DanWeiGCName"></param>
		protected override void CheckItem(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName, string DanWeiGCNo, string DanWeiGCName) {
			if (ResourcePriceInfo == null) {
				ResourcePriceInfo = Load_ResourceCaiLiaoPrice(BiaoDuanGuid);
			}
			// Every finding below is added to this table, and the table is written only once, at
			// the end of the method.
			DataTable dtError = BeginInsert(tableName, fieldList);
			Dictionary<string, PingBiao_ZB_CaiLiaoZGMX> lstZB = null;
			// Falls back to a query for this unit project alone when the cache is empty or has no
			// entry for DanWeiGCNo.
			if (lstZBs != null && lstZBs.ContainsKey(DanWeiGCNo)) {
				lstZB = lstZBs[DanWeiGCNo];
			} else {
				lstZB = new PingBiao_ZB_CaiLiaoZGMX(this).GetItems(BiaoDuanGuid, DanWeiGCNo);
			}
			Dictionary<string, PingBiao_TB_CaiLiaoZGMX> lstTB = null;
			if (lstTBs != null && lstTBs.ContainsKey(DanWeiGCNo)) {
				lstTB = lstTBs[DanWeiGCNo];
			} else {
				lstTB = new PingBiao_TB_CaiLiaoZGMX(this).GetItems(BiaoDuanGuid, DanWeiGCNo, DanWeiGuid);
			}
			// Missing-item check: each ZB key absent from the TB side gives one row with an empty
			// ErrorContent, the ZB name as RightContent, ErrorNum 1 and item row id 0.
			if (QingBiaoCfgTL.ZgclQueXiang) {
				foreach (var item in lstZB) {
					if (!lstTB.ContainsKey(item.Key)) {
						InsertError_OtherItem(ref dtError, BiaoDuanGuid, item.Value.DanWeiGCNO, item.Value.DanWeiGCName, DanWeiGuid, DanWeiName, item.Value.Clbh, item.Value.Mc, "", item.Value.Mc, 1, 0, "000", "暂估材料", "缺项目", 0);
					}
				}
			}
			foreach (var item in lstTB) {
				string xh = item.Value.Xh;
				string clbh = item.Value.Clbh;
				string rcjid = item.Value.RcjId;
				string mc = item.Value.Mc;
				string ggxh = item.Value.Ggxh;
				string dw = item.Value.Dw;
				decimal dj = item.Value.Dj;
				string strErrorType = "";
				string strErrorContent = "";
				string strRightContent = "";
				// A TB item with no ZB counterpart never reaches the field checks, because of the
				// continue, even when ZgclDuoXiang is off and no row is written.
				if (!lstZB.ContainsKey(item.Key)) {
					if (QingBiaoCfgTL.ZgclDuoXiang) InsertError_OtherItem(ref dtError, BiaoDuanGuid, item.Value.DanWeiGCNO, item.Value.DanWeiGCName, DanWeiGuid, DanWeiName, item.Value.Clbh, item.Value.Mc, "", "", 1, 0, "000", "暂估材料", "多项目", item.Value.Row_ID);
					continue;
				}
				// Both sides pass through ComFunction.FormatSpecialStr before the comparison, so
				// only differences that survive that formatting count.
				if (QingBiaoCfgTL.ZgclMcError && ComFunction.FormatSpecialStr(mc) != ComFunction.FormatSpecialStr(lstZB[item.Key].Mc)) {
					strErrorType += "名称,<br/>";
					strRightContent += "正确措施项目名称：" + lstZB[item.Key].Mc + "~";
					strErrorContent += "错误措施项目名称：" + mc + "~";
				}
				if (QingBiaoCfgTL.ZgclGEXHError && ComFunction.FormatSpecialStr(ggxh) != ComFunction.FormatSpecialStr(lstZB[item.Key].Ggxh)) {
					strErrorType += "规格型号,<br/>";
					strRightContent += "正确规格型号：" + lstZB[item.Key].Ggxh + "~";
					strErrorContent += "错误规格型号：" + ggxh + "~";
				}
				if (QingBiaoCfgTL.ZgclDWError && ComFunction.FormatSpecialStr(dw) != ComFunction.FormatSpecialStr(lstZB[item.Key].Dw)) {
					strErrorType += "单位,<br/>";
					strRightContent += "正确单位：" + lstZB[item.Key].Dw + "~";
					strErrorContent += "错误单位：" + dw + "~";
				}
				// Unit prices are compared as their two-decimal formatted strings, and those same
				// strings are what is shown in the content texts.
				if (QingBiaoCfgTL.ZgclDJError && ComFunction.FormatXiaoShuCount(dj, 2) != ComFunction.FormatXiaoShuCount(lstZB[item.Key].Dj, 2)) {

					strErrorType += "单价,<br/>";
					strRightContent += "正确单价：" + ComFunction.FormatXiaoShuCount(Convert.ToDecimal(lstZB[item.Key].Dj), 2) + "~";
					strErrorContent += "错误单价：" + ComFunction.FormatXiaoShuCount(dj, 2) + "~";
				}
				// Removes the trailing 6-character separator. Example: a name and a unit mismatch
				// give "名称,<br/>单位,<br/>", which becomes "名称,<br/>单位"; Split(',') then yields 2
				// parts, so ErrorNum is 2.
				if (strErrorType.EndsWith(",<br/>")) {
					strErrorType = strErrorType.Substring(0, strErrorType.Length - 6);
				}
				if (strErrorType != "") {
					InsertError_OtherItem(ref dtError, BiaoDuanGuid, item.Value.DanWeiGCNO, item.Value.DanWeiGCName, DanWeiGuid, DanWeiName, item.Value.Clbh, item.Value.Mc, strErrorContent, strRightContent, strErrorType.Split(',').Length, 0, "000", "暂估材料", strErrorType, item.Value.Row_ID);
				}
			}
			// GetItems is called on the same instance before GetRepeatQD, and its return value is
			// discarded, so the repeat list comes from state kept by that instance.
			if (QingBiaoCfgTL.ZgclCFError) {
				var svr = new PingBiao_TB_CaiLiaoZGMX(this);
				svr.GetItems(BiaoDuanGuid, DanWeiGCNo, DanWeiGuid);
				var repeat = svr.GetRepeatQD();
				// Repeat rows take DanWeiGuid and DanWeiName from the repeated item itself rather
				// than from the method parameters.
				foreach (var item in repeat)
					InsertError_OtherItem(ref dtError, BiaoDuanGuid, item.DanWeiGCNO, item.DanWeiGCName, item.DanWeiGuid, item.DanWeiName, item.Clbh, item.Mc, "", "", 1, 0, "100", "暂估材料", "22", item.Row_ID);
			}
			// Writes all collected rows in batches of 500 using the same column list the table was
			// shaped with.
			ExecDBSaveTable_SqlBulkCopy(dtError, this.tableName, 500, fieldList);
		}
		#endregion
		#region 材料汇总表方法

		/// <summary>
		/// Maps the arguments onto the 17 columns in fieldList order. Each row gets a new Guid,
		/// ISTiaoZheng is fixed at "0" and TiaoZhengRemark at "". RowID_QingDanItem has no column
		/// in this layout.
		/// </summary>
		public void InsertError_OtherItem(ref DataTable dtError, string BiaoDuanGuid, string DanWeiGCNo, string DanWeiGCName, string DanWeiGuid, string DanWeiName, string XH, string ItemName, string ErrorContent,
			 string RightContent, int ErrorNum, decimal TiaoZhengTotal, string TiaoZhengType, string ErrorDescription, string ErrorType, int RowID_QingDanItem) {
			object[] obj_ErrorItem = new object[]{
				System.Guid.NewGuid().ToString(),
				BiaoDuanGuid,
				DanWeiGCNo,
				DanWeiGCName,
				DanWeiGuid,
				DanWeiName,
				XH,
				ItemName,
				ErrorContent,
				RightContent ,
				ErrorNum,
				TiaoZhengTotal,
				TiaoZhengType,
				"0",
				"" ,
				ErrorDescription,
				ErrorType
            };
			dtError.Rows.Add(obj_ErrorItem);
		}
		#endregion
	}
	#region 措施项目1
	/// <summary>
	/// Checks measure items against PingBiao_ZB_MeasureItem_Main and writes its findings to
	/// PingBiao_Eval_MeasureAccordCheck.
	/// </summary>
	public class DB_PingBiao_Eval_OKCsxm1Mx : QingBiaoBase {
		public Dictionary<string, Dictionary<string, PingBiao_ZB_MeasureItem_Main>> lstZBs = null; //缓存招标清单
		public Dictionary<string, Dictionary<string, PingBiao_TB_Csxm1Mx>> lstTBs = null; //缓存投标清单
		#region ===========================================================
		protected string tableName = "";
		protected string fieldList = "";
		public DB_PingBiao_Eval_OKCsxm1Mx() {
			tableName = "PingBiao_Eval_MeasureAccordCheck";
			// These 18 columns put ISTiaoZheng before TiaoZhengType and end with
			// RowID_QingDanItem; InsertError_Csxm1Item builds its array in exactly this order.
			fieldList = "RowGuid,BiaoDuanGuid,DanWeiGCNo,DanWeiGCName,DanWeiGuid,DanWeiName,XH,MeasureItemName,ErrorContent,RightContent,ErrorNum,TiaoZhengTotal,ISTiaoZheng,TiaoZhengType,TiaoZhengRemark,ErrorDescription,ErrorType,RowID_QingDanItem";
		}

		public override void CheckItem(string BiaoDuanGuid) {
			this.lstZBs = new PingBiao_ZB_MeasureItem_Main(this).GetItems(BiaoDuanGuid);
			base.CheckItem(BiaoDuanGuid);
		}
		/// <summary>
		/// 单位工程循环方法
		/// </summary>
		/// <param name="BiaoDuanGuid"></param>
		/// <param name="DWGCGuid"></param>
		/// <param name="DWGCMC"></param>
		public override void CheckItem(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName) {
			if (this.lstZBs == null) {
				this.lstZBs = new PingBiao_ZB_MeasureItem_Main(this).GetItems(BiaoDuanGuid);
			}
			lstTBs = new PingBiao_TB_Csxm1Mx(this).GetItems(BiaoDuanGuid, DanWeiGuid);
			base.CheckItem(BiaoDuanGuid, DanWeiGuid, DanWeiName);
		}
		/// <summary>
		/// 算法：先之后先后，再compare
		/// 注意：程序只一次调用预存到数据库中
		/// </summary>
		/// <param name="BiaoDuanGuid"></param>
		/// <param name="DanWeiGuid"></param>
		/// <param name="DanWeiName"></param>
		/// <param name="DanWeiGCGuid"></param>
		/// <param name="DanWeiGCName"></param>
		protected override void CheckItem(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName, string DanWeiGCNo, string DanWeiGCName) {
			DataTable dtError = BeginInsert(tableName, fieldList);
			// Both sides are queried for this unit project on every call rather than read from
			// lstZBs and lstTBs.
			Dictionary<string, PingBiao_ZB_MeasureItem_Main> lstZB = new PingBiao_ZB_MeasureItem_Main(this).GetItems(BiaoDuanGuid, DanWeiGCNo);
			Dictionary<string, PingBiao_TB_Csxm1Mx> lstTB = new PingBiao_TB_Csxm1Mx(this).GetItems(BiaoDuanGuid, DanWeiGCNo, DanWeiGuid);
			// For a missing measure item, TiaoZhengTotal comes from GetTiaoZhengJE with type
			// "801", which is the largest je any bidder has for that xh in this unit project.
			if (QingBiaoCfgTL.QueCsxm1) {
				foreach (var item in lstZB) {
					if (!lstTB.ContainsKey(item.Key)) {
						InsertError_Csxm1Item(ref dtError, BiaoDuanGuid,
							item.Value.DanWeiGcNO, item.Value.DanWeiGCName, DanWeiGuid, DanWeiName,
							item.Value.Xh, item.Value.Mc, "", item.Value.Mc, 1,
							GetTiaoZhengJE(item.Value.Xh, DanWeiGCNo, DanWeiGuid, "801", "8")
							, "801", "措施项目一", "8", 0);
					}
				}
			}
			// Only the name is compared for measure items present on both sides.
			if (QingBiaoCfgTL.Csxm1MCError) {
				foreach (var item in lstTB) {
					if (lstZB.ContainsKey(item.Key)) {
						string xh = item.Value.Xh;
						string mc = item.Value.Mc;

						string strErrorType = "";
						string strErrorContent = "";
						string strRightContent = "";

						if (ComFunction.FormatSpecialStr(mc) != ComFunction.FormatSpecialStr(lstZB[item.Key].Mc)) {
							strErrorType += "1,";
							strRightContent += "正确措施项目名称：" + lstZB[item.Key].Mc + "~";
							strErrorContent += "错误措施项目名称：" + mc + "~";
						}
						if (strErrorType != "") {
							// ComFunction.GetErrorType returns text split on '~': part 0 becomes
							// ErrorType and part 1, parsed as an integer, becomes ErrorNum. It is
							// called twice with the same input.
							InsertError_Csxm1Item(ref dtError, BiaoDuanGuid,
								item.Value.DANWEIGCNO, item.Value.DanWeiGCName, DanWeiGuid, DanWeiName,
								xh, mc, strErrorContent, strRightContent,
								Convert.ToInt32(ComFunction.GetErrorType(strErrorType).Split('~')[1]),
								0, "100", "措施项目一",
								ComFunction.GetErrorType(strErrorType).Split('~')[0], item.Value.Row_ID);
						}
					}
				}
			}
			if (QingBiaoCfgTL.Csxm1CFError) {
				var svr = new PingBiao_TB_Csxm1Mx(this);
				svr.GetItems(BiaoDuanGuid, DanWeiGCNo, DanWeiGuid);
				var repeat = svr.GetRepeatQD();
				foreach (var item in repeat)
					InsertError_Csxm1Item(ref dtError, BiaoDuanGuid, item.DANWEIGCNO, item.DanWeiGCName, item.DanWeiGuid, item.DanWeiName, item.Xh,
						item.Mc, "", "", 1, 0, "100", "措施项目一", "19", item.Row_ID);
			}
			ExecDBSaveTable_SqlBulkCopy(dtError, this.tableName, 500, fieldList);
		}
		/// <summary>
		/// Only types "801" and "901" query the database; every other type, known or not, returns
		/// 0. The bid section filter uses this.BiaoDuanGuid, not a parameter, and an empty query
		/// result gives 0.
		/// </summary>
		protected virtual decimal GetTiaoZhengJE(string XH, string DanWeiGCNo, string DanWeiGuid, string TiaoZhengType, string ErrorType) {
			decimal rtn = 0;
			if (TiaoZhengType == "801") {
				// There is no DanWeiGuid filter here, so max(je) spans every DanWeiGuid for this
				// xh and unit project.
				string je = this.ExecuteToString("select max(je) from PingBiao_TB_Csxm1Mx where xh='" + SqlText(XH) + "' and BiaoDuanGuid='" + SqlText(this.BiaoDuanGuid) + "' and DanWeiGCNo='" + SqlText(DanWeiGCNo) + "'");
				if (je != "") rtn = Convert.ToDecimal(je);
				return rtn;
			}
			if (TiaoZhengType == "802") {
				return 0;
			}
			if (TiaoZhengType == "803") {
				return 0;
			}
			if (TiaoZhengType == "901") {
				// Reads the je for this DanWeiGuid alone and returns it negated; for example,
				// "1200.50" yields -1200.50.
				string je = this.ExecuteToString("select je from PingBiao_TB_Csxm1Mx where xh='" + SqlText(XH) + "' and BiaoDuanGuid='" + SqlText(this.BiaoDuanGuid) + "' and DanWeiGCNo='" + SqlText(DanWeiGCNo) + "' and DanWeiGuid='" + SqlText(DanWeiGuid) + "'");
				if (je != "") rtn = Convert.ToDecimal(je);
				return -rtn;
			}
			if (TiaoZhengType == "902") {
				return 0;
			}
			return 0;
		}
		#endregion
		/// <summary>
		/// Turns null into "" and doubles each single quote, so O'Neil becomes O''Neil before it is
		/// concatenated into SQL text.
		/// </summary>
		private static string SqlText(string value) {
			return value == null ? "" : value.Replace("'", "''");
		}
		protected void InsertError_Csxm1Item(ref DataTable dtError, string BiaoDuanGuid, string DanWeiGCNo, string DanWeiGCName, string DanWeiGuid, string DanWeiName, string XH,
			string MeasureItemName, string ErrorContent, string RightContent, int ErrorNum, decimal TiaoZhengTotal, string TiaoZhengType, string ErrorDescription, string ErrorType, int RowID_QingDanItem) {
			// Position matters: "0" fills ISTiaoZheng before TiaoZhengType, and RowID_QingDanItem
			// is the 18th value.
			object[] obj_ErrorItem = new object[]{
				System.Guid.NewGuid().ToString(),
			BiaoDuanGuid,
			DanWeiGCNo,
			DanWeiGCName,
			DanWeiGuid,
			DanWeiName,
			XH,
			MeasureItemName,
			ErrorContent,
			RightContent ,
			ErrorNum,
			TiaoZhengTotal,
			"0",
			TiaoZhengType,
			"" ,
			ErrorDescription,
			ErrorType,
			RowID_QingDanItem
		};
			dtError.Rows.Add(obj_ErrorItem);
		}
		public void PingBiao_MeasureItemAccordCheck_Reset() {
			// Deletes every measure-check row of the current bid section, which is the same
			// statement that QingBiao_Reset runs.
			ExecuteNonQuery("delete from PingBiao_Eval_MeasureAccordCheck where BiaoDuanGuid='" + SqlText(BiaoDuanGuid) + "'");
		}
		public override void QingBiao_Reset() {
			ExecuteNonQuery("delete from PingBiao_Eval_MeasureAccordCheck where BiaoDuanGuid='" + SqlText(BiaoDuanGuid) + "'");
		}
	}
	#endregion
	#region 甲方发包人供应材料
	/// <summary>
	/// Checks supplier-provided materials against PingBiao_ZB_JiaGongCL and writes its findings to
	/// PingBiao_Eval_OtherAccordCheck with the same column layout as the material checker.
	/// </summary>
	public class DB_PingBiao_Eval_OKFbrgyclMx : QingBiaoBase {
		public Dictionary<string, Dictionary<string, PingBiao_ZB_JiaGongCL>> lstZBs = null; //缓存招标清单
		public Dictionary<string, Dictionary<string, PingBiao_TB_FbrgyclMx>> lstTBs = null; //缓存投标清单
		#region ===========================================================
		protected string tableName = "";
		protected string fieldList = "";
		public DB_PingBiao_Eval_OKFbrgyclMx() {
			tableName = "PingBiao_Eval_OtherAccordCheck";
			fieldList = "RowGuid,BiaoDuanGuid,DanWeiGCNo,DanWeiGCName,DanWeiGuid,DanWeiName,XH,ItemName,ErrorContent,RightContent,ErrorNum,TiaoZhengTotal,TiaoZhengType,ISTiaoZheng,TiaoZhengRemark,ErrorDescription,ErrorType";
		}
		public override void CheckItem(string BiaoDuanGuid) {
			lstZBs = new PingBiao_ZB_JiaGongCL(this).GetItems(BiaoDuanGuid);
			base.CheckItem(BiaoDuanGuid);
		}
		/// <summary>
		/// 单位工程循环方法
		/// </summary>
		/// <param name="BiaoDuanGuid"></param>
		/// <param name="DWGCGuid"></param>
		/// <param name="DWGCMC"></param>
		public override void CheckItem(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName) {
			if (lstZBs == null) {
				lstZBs = new PingBiao_ZB_JiaGongCL(this).GetItems(BiaoDuanGuid);
			}
			this.lstTBs = new PingBiao_TB_FbrgyclMx(this).GetItems(BiaoDuanGuid, DanWeiGuid);
			base.CheckItem(BiaoDuanGuid, DanWeiGuid, DanWeiName);
		}
		/// <summary>
		/// 算法：先之后先后，再compare
		/// 注意：程序只一次调用预存到数据库中
		/// </summary>
		/// <param name="BiaoDuanGuid"></param>
		/// <param name="DanWeiGuid"></param>
		/// <param name="DanWeiName"></param>
		/// <param name="DanWeiGCGuid"></param>
		/// <param name="DanWeiGCName"></param>
		protected override void CheckItem(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName, string DanWeiGCNo, string DanWeiGCName) {
			DataTable dtError = BeginInsert(tableName, fieldList);

			// Like the measure checker, this queries both sides per unit project and does not use
			// the cached dictionaries.
			Dictionary<string, PingBiao_TB_FbrgyclMx> lstTB = new PingBiao_TB_FbrgyclMx(this).GetItems(BiaoDuanGuid, DanWeiGCNo, DanWeiGuid);
			Dictionary<string, PingBiao_ZB_JiaGongCL> lstZB = new PingBiao_ZB_JiaGongCL(this).GetItems(BiaoDuanGuid, DanWeiGCNo);
			if (QingBiaoCfgTL.JgclQueXiang) {
				foreach (var item in lstZB) {
					if (!lstTB.ContainsKey(item.Key)) {
						InsertError_OtherItem(ref dtError, BiaoDuanGuid, item.Value.DanWeiGCNO, item.Value.DanWeiGCName, DanWeiGuid, DanWeiName, item.Value.Clbh, item.Value.Mc, "", item.Value.Mc, 1, 0, "000", "甲供材料", "缺项目", 0);
					}
				}
			}
			// Declared outside the loop; the three error strings are cleared at the start of every
			// iteration so findings do not carry over between items.
			string xh = string.Empty;
			string clbh = string.Empty;
			string rcjid = string.Empty;
			string mc = string.Empty;
			string ggxh = string.Empty;
			string dw = string.Empty;
			string strErrorType, strErrorContent, strRightContent;
			decimal dj = 0;
			strErrorType = "";
			strErrorContent = "";
			strRightContent = "";
			foreach (var item in lstTB) {
				xh = item.Value.Xh;
				clbh = item.Value.Clbh;
				rcjid = item.Value.RcjId;
				mc = item.Value.Mc;
				ggxh = item.Value.Ggxh;
				dw = item.Value.Dw;
				dj = Convert.ToDecimal(item.Value.Dj);
				strErrorType = "";
				strErrorContent = "";
				strRightContent = "";
				if (!lstZB.ContainsKey(item.Key)) {
					// Unlike the tentative-material check, the extra-item row here puts the TB
					// name into ErrorContent.
					if (QingBiaoCfgTL.JgclDuoXiang) InsertError_OtherItem(ref dtError, BiaoDuanGuid, item.Value.DanWeiGCNO, item.Value.DanWeiGCName, DanWeiGuid, DanWeiName, clbh, mc, item.Value.Mc, "", 1, 0, "000", "甲供材料", "多项目", item.Value.Row_ID);
					continue;
				}
				if (QingBiaoCfgTL.JgclMcError && ComFunction.FormatSpecialStr(mc) != ComFunction.FormatSpecialStr(lstZB[item.Key].Mc)) {
					// The separator is ",\r\n" here, not ",<br/>", so its trailing copy is 3
					// characters long.
					strErrorType += "名称,\r\n";
					strRightContent += "正确名称：" + lstZB[item.Key].Mc + "~";
					strErrorContent += "错误名称：" + mc + "~";
				}
				if (QingBiaoCfgTL.JgclGGXHError && ComFunction.FormatSpecialStr(ggxh) != ComFunction.FormatSpecialStr(lstZB[item.Key].Ggxh)) {
					strErrorType += "规格型号,\r\n";
					strRightContent += "正确规格型号：" + lstZB[item.Key].Ggxh + "~";
					strErrorContent += "错误规格型号：" + ggxh + "~";
				}
				if (QingBiaoCfgTL.JgclDWError && ComFunction.FormatSpecialStr(dw) != ComFunction.FormatSpecialStr(lstZB[item.Key].Dw)) {
					strErrorType += "单位,\r\n";
					strRightContent += "正确单位：" + lstZB[item.Key].Dw + "~";
					strErrorContent += "错误单位：" + dw + "~";
				}
				if (QingBiaoCfgTL.JgclDJError && ComFunction.FormatXiaoShuCount(dj, 2) != ComFunction.FormatXiaoShuCount(lstZB[item.Key].Dj, 2)) {

					strErrorType += "单价,\r\n";
					strRightContent += "正确单价：" + ComFunction.FormatXiaoShuCount(Convert.ToDecimal(lstZB[item.Key].Dj), 2) + "~";
					strErrorContent += "错误单价：" + ComFunction.FormatXiaoShuCount(dj, 2) + "~";
				}
				// Example: name and unit price mismatches give "名称,\r\n单价,\r\n", which is trimmed
				// to "名称,\r\n单价"; that splits into 2 parts, so ErrorNum is 2.
				if (strErrorType.EndsWith(",\r\n")) {
					strErrorType = strErrorType.Substring(0, strErrorType.Length - 3);
				}
				if (strErrorType != "") {
					InsertError_OtherItem(ref dtError, BiaoDuanGuid, item.Value.DanWeiGCNO, item.Value.DanWeiGCName, DanWeiGuid, DanWeiName, clbh, mc, strErrorContent, strRightContent, strErrorType.Split(',').Length, 0, "000", "甲供材料", strErrorType, item.Value.Row_ID);
				}
			}
			if (QingBiaoCfgTL.JgclCFError) {
				var svr = new PingBiao_TB_FbrgyclMx(this);
				svr.GetItems(BiaoDuanGuid, DanWeiGCNo, DanWeiGuid);
				var repeat = svr.GetRepeatQD();
				foreach (var item in repeat)
					InsertError_OtherItem(ref dtError, BiaoDuanGuid, item.DanWeiGCNO, item.DanWeiGCName, item.DanWeiGuid, item.DanWeiName, item.Clbh, item.Mc, "", "", 1, 0, "100", "甲供材料", "25", item.Row_ID);
			}
			ExecDBSaveTable_SqlBulkCopy(dtError, this.tableName, 500, fieldList);
		}
		#endregion
		/// <summary>
		/// Builds the same 17-value row layout as the material checker's InsertError_OtherItem,
		/// with ISTiaoZheng "0", TiaoZhengRemark "" and a new Guid for each row.
		/// </summary>
		public void InsertError_OtherItem(ref DataTable dtError, string BiaoDuanGuid, string DanWeiGCNo, string DanWeiGCName, string DanWeiGuid, string DanWeiName, string XH, string ItemName, string ErrorContent,
			 string RightContent, int ErrorNum, decimal TiaoZhengTotal, string TiaoZhengType, string ErrorDescription, string ErrorType, int RowID_QingDanItem) {
			object[] obj_ErrorItem = new object[]{
			System.Guid.NewGuid().ToString(),
			BiaoDuanGuid,
			DanWeiGCNo,
			DanWeiGCName,
			DanWeiGuid,
			DanWeiName,
			XH,
			ItemName,
			ErrorContent,
			RightContent ,
			ErrorNum,
			TiaoZhengTotal,
			TiaoZhengType,
			"0",
			"" ,
			ErrorDescription,
			ErrorType
        };
			dtError.Rows.Add(obj_ErrorItem);
		}
	}
	#endregion
}
