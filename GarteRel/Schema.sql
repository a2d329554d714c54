-- 清标数据库结构（SQLite）。类型须写成大写的 TEXT/INTEGER/REAL/BLOB：QingBiaoBase.ExecuteDataView 按 GetDataTypeName() 区分大小写地映射列类型。
-- VIEW_CodeMain_CodeItems 在原系统中是视图，这里建成普通表。
CREATE TABLE Frame_Config (ConfigName TEXT, ConfigValue TEXT);
CREATE TABLE JSGC_PB_EcoFile (BiaoDuanGuid TEXT, DanWeiGCName TEXT, DanWeiGCNo TEXT, DanWeiGuid TEXT, RcjhzMXContent BLOB, RowGuid TEXT);
CREATE TABLE PingBiao_Eval_BiaoJiaBJB (BiaoDuanGuid TEXT);
CREATE TABLE PingBiao_Eval_GuiFeiList (biaoduanguid TEXT, GuiFeiId INTEGER, GuifeiLb TEXT, GuifeiName TEXT, GuifeiType TEXT);
CREATE TABLE PingBiao_Eval_GuiFeiProjectSet (BelongXiaQuCode TEXT, BiaoDuanGuid TEXT, DanWeiGcName TEXT, DanWeiGcNO TEXT, Guifei1 REAL, Guifei10 REAL, Guifei11 REAL, Guifei12 REAL, Guifei13 REAL, Guifei14 REAL, Guifei15 REAL, Guifei16 REAL, Guifei17 REAL, Guifei18 REAL, Guifei19 REAL, Guifei2 REAL, Guifei20 REAL, Guifei21 REAL, Guifei3 REAL, Guifei4 REAL, Guifei5 REAL, Guifei6 REAL, Guifei7 REAL, Guifei8 REAL, Guifei9 REAL, OperateDate TEXT, OperateUserName TEXT, Row_ID INTEGER, RowGuid TEXT, YearFlag TEXT);
CREATE TABLE PingBiao_Eval_MathErrors (BiaoDuanGuid TEXT, CalTotalPrice REAL, DanWeiGCName TEXT, DanWeiGCNO TEXT, DanWeiGuid TEXT, DanWeiName TEXT, ErrorDW TEXT, ErrorType TEXT, Formula TEXT, ISTiaoZheng TEXT, LaborUnitPrice REAL, MachineUnitPrice REAL, MaterialUnitPrice REAL, Name TEXT, OverheadUnitPrice REAL, Profit REAL, Quantity REAL, RowGuid TEXT, TiaoZhengPrice REAL, TotalPrice REAL, TSXX TEXT, Unit TEXT, UnitPrice REAL);
CREATE TABLE PingBiao_Eval_MeasureAccordCheck (BiaoDuanGuid TEXT, DanWeiGCName TEXT, DanWeiGCNo TEXT, DanWeiGuid TEXT, DanWeiName TEXT, ErrorContent TEXT, ErrorDescription TEXT, ErrorNum INTEGER, ErrorType TEXT, ISTiaoZheng TEXT, MeasureItemName TEXT, RightContent TEXT, RowGuid TEXT, RowID_QingDanItem INTEGER, TiaoZhengRemark TEXT, TiaoZhengTotal REAL, TiaoZhengType TEXT, XH TEXT);
CREATE TABLE PingBiao_Eval_OtherAccordCheck (BiaoDuanGuid TEXT, DanWeiGCName TEXT, DanWeiGCNo TEXT, DanWeiGuid TEXT, DanWeiName TEXT, ErrorContent TEXT, ErrorDescription TEXT, ErrorNum INTEGER, ErrorType TEXT, ISTiaoZheng TEXT, ItemName TEXT, RightContent TEXT, RowGuid TEXT, TiaoZhengRemark TEXT, TiaoZhengTotal REAL, TiaoZhengType TEXT, XH TEXT);
CREATE TABLE PingBiao_Eval_QingDanAccordCheck (BiaoDuanGuid TEXT, DanWeiGCName TEXT, DanWeiGCNo TEXT, DanWeiGuid TEXT, DanWeiName TEXT, ErrorContent TEXT, ErrorNum INTEGER, ErrorType TEXT, ISTiaoZheng TEXT, QingDanName TEXT, QingDanNO TEXT, RightContent TEXT, RowGuid TEXT, RowID_QingDanItem INTEGER, TiaoZhengRemark TEXT, TiaoZhengTotal REAL, TiaoZhengType TEXT);
CREATE TABLE PingBiao_Eval_QuFeiCheck (BiaoDuanGuid TEXT, CalPrice REAL, DanWeiGCName TEXT, DanWeiGCNo TEXT, DanWeiGuid TEXT, DanWeiName TEXT, FeiLv REAL, FeiYongPrice REAL, FeiyongxLb TEXT, GuiDingFl REAL, IsOK TEXT, QuFeiJS REAL, QuFeiName TEXT, RowGuid TEXT, TiaoZhengPrice REAL, TouBiaoPriced REAL);
CREATE TABLE PingBiao_KaibiaoTouBiao (AnBiaoNo TEXT, BiaoDuanGuid TEXT, DanWeiGuid TEXT, DanWeiName TEXT, IsCanYuPb TEXT, IsFeiBiao TEXT, ISNextPass TEXT, Row_ID INTEGER, TouBiaoTotal REAL);
CREATE TABLE PingBiao_Parameter (BiaoDuanGuid TEXT, PBJCalcType TEXT, Zgj REAL, Zlje REAL);
CREATE TABLE PingBiao_TB_CaiLiaoZGMX (BelongXiaQuCode TEXT, BiaoDuanGuid TEXT, Bz TEXT, Clbh TEXT, DanWeiGCName TEXT, DanWeiGCNO TEXT, DanWeiGuid TEXT, DanWeiName TEXT, Dj REAL, Dj_OK REAL, DuoQueX TEXT, Dw TEXT, Dw_OK TEXT, GCType TEXT, Ggxh TEXT, Ggxh_OK TEXT, Hj REAL, Hj_OK REAL, ISBiaoDi TEXT, ISMathErrCheckTZ TEXT, ISValidCheckTZ TEXT, Mc TEXT, Mc_OK TEXT, OperateDate TEXT, OperateUserName TEXT, RcjId TEXT, Row_ID INTEGER, RowGuid TEXT, Sl REAL, sl_OK REAL, Xh TEXT, YearFlag TEXT);
CREATE TABLE PingBiao_TB_Csxm1Mx (BelongXiaQuCode TEXT, BiaoDuanGuid TEXT, DanWeiGCName TEXT, DANWEIGCNO TEXT, DanWeiGuid TEXT, DanWeiName TEXT, DuoQueX TEXT, Fl REAL, fl_OK REAL, GCType TEXT, ISBiaoDi TEXT, ISMathErrCheckTZ TEXT, ISValidCheckTZ TEXT, Je REAL, Je_OK REAL, Js REAL, js_OK REAL, Jsjc TEXT, Mc TEXT, Mc_OK TEXT, OperateDate TEXT, OperateUserName TEXT, Row_ID INTEGER, RowGuid TEXT, Xh TEXT, Xmlb TEXT, YearFlag TEXT);
CREATE TABLE PingBiao_TB_FbrgyclMx (BelongXiaQuCode TEXT, BiaoDuanGuid TEXT, Bz TEXT, Clbh TEXT, DanWeiGCName TEXT, DanWeiGCNO TEXT, DanWeiGuid TEXT, DanWeiName TEXT, Dj REAL, Dj_OK REAL, DuoQueX TEXT, Dw TEXT, Dw_OK TEXT, GCType TEXT, Ggxh TEXT, Ggxh_OK TEXT, Hj REAL, hj_OK REAL, Is_Error_TZ TEXT, ISBiaoDi TEXT, ISValidCheckTZ TEXT, Mc TEXT, Mc_OK TEXT, OperateDate TEXT, OperateUserName TEXT, RcjId TEXT, Row_ID INTEGER, RowGuid TEXT, Sl REAL, sl_OK REAL, Xh TEXT, YearFlag TEXT);
CREATE TABLE PingBiao_TB_FeiYongWJ (BelongXiaQuCode TEXT, BiaoDuanGuid TEXT, CostCode TEXT, DanWeiGCName TEXT, DANWEIGCNO TEXT, DanWeiGuid TEXT, DanWeiName TEXT, FeiLv REAL, FeiYongName TEXT, FeiYongXType TEXT, JsJc TEXT, OperateDate TEXT, OperateUserName TEXT, OrderNum TEXT, QuFeiJS REAL, Row_ID INTEGER, RowGuid TEXT, TotalPrice REAL, YearFlag TEXT);
CREATE TABLE PingBiao_TB_FywjMx (BiaoDuanGuid TEXT, DanWeiGCNo TEXT, DanWeiGuid TEXT, fyxlb TEXT, Je_OK REAL, Parent_No TEXT, zgj_OK REAL);
CREATE TABLE PingBiao_TB_JiRiGBT (BiaoDuanGuid TEXT, DanWeiGCNo TEXT, DanWeiGuid TEXT, je_OK REAL);
CREATE TABLE PingBiao_TB_JiRiGMX (BelongXiaQuCode TEXT, BiaoDuanGuid TEXT, DanWeiGCName TEXT, DanWeiGCNO TEXT, DanWeiGuid TEXT, DanWeiName TEXT, DuoQueX TEXT, Dw TEXT, GCType TEXT, ISBiaoDi TEXT, ISMathErrCheckTZ TEXT, ISValidCheckTZ TEXT, Lb TEXT, Mc TEXT, Mc_OK TEXT, OperateDate TEXT, OperateUserName TEXT, Row_ID INTEGER, RowGuid TEXT, Xh TEXT, YearFlag TEXT, ZdSl REAL, ZdSl_OK REAL, Zhdj REAL, Zhdj_OK REAL, Zhhj REAL, Zhhj_OK REAL);
CREATE TABLE PingBiao_TB_MeasureItem (BelongXiaQuCode TEXT, BiaoDuanGuid TEXT, DanWeiGCName TEXT, DANWEIGCNO TEXT, DanWeiGuid TEXT, DanWeiName TEXT, DuoQueX TEXT, Fcf REAL, FeiLv REAL, Gcnr TEXT, GCType TEXT, ISBiaoDi TEXT, ISMathErrCheckTZ TEXT, ISValidCheckTZ TEXT, Jsgz TEXT, LaborUnitPrice REAL, LaborUnitPrice_OK REAL, MachineUnitPrice REAL, MachineUnitPrice_OK REAL, MaterialUnitPrice REAL, MaterialUnitPrice_OK REAL, MeasureItemID TEXT, MeasureItemName TEXT, MeasureItemName_OK TEXT, MeasureItemType TEXT, OperateDate TEXT, OperateUserName TEXT, OrderNum TEXT, OverheadUnitPrice REAL, OverheadUnitPrice_OK REAL, Profit REAL, Profit_OK REAL, Quantity REAL, Quantity_OK REAL, QuFeiJS REAL, RiskUnitPrice REAL, Row_ID INTEGER, RowGuid TEXT, Unit TEXT, Xmtz TEXT, YearFlag TEXT, Zcf REAL, Zgj REAL, zgj_OK REAL, Zgr REAL, ZongHeTotalPrice REAL, ZongHeTotalPrice_OK REAL, ZongHeUnitPrice REAL, ZongHeUnitPrice_OK REAL);
CREATE TABLE PingBiao_TB_OtherItem (BelongXiaQuCode TEXT, BiaoDuanGuid TEXT, DanWeiGCName TEXT, DanWeiGCNo TEXT, DanWeiGuid TEXT, DanWeiName TEXT, DW TEXT, GCType TEXT, ISBiaoDi TEXT, ISValidCheckTZ TEXT, OperateDate TEXT, OperateUserName TEXT, OrderNum TEXT, OtherItemName TEXT, OtherItemType TEXT, OtherItemType_MX TEXT, Remark TEXT, Row_ID INTEGER, RowGuid TEXT, TotalPrice REAL, TotalPrice_OK REAL, YearFlag TEXT);
CREATE TABLE PingBiao_TB_QdCSData (BeiZhu TEXT, BelongXiaQuCode TEXT, BiaoDuanGuid TEXT, BookMarkName TEXT, CanShuData TEXT, CanShuName TEXT, CanShuNeedQB TEXT, CanShuNumber INTEGER, DanWeiGcName TEXT, DanWeiGcNo TEXT, DanWeiGuid TEXT, DanWeiName TEXT, OperateDate TEXT, OperateUserName TEXT, Row_ID INTEGER, RowGuid TEXT, YearFlag TEXT);
CREATE TABLE PingBiao_TB_QdFb (BiaoDuanGuid TEXT, Bz TEXT, DanWeiGCName TEXT, DanWeiGCNO TEXT, DanWeiGuid TEXT, DanWeiName TEXT, Je REAL, lb TEXT, Mc TEXT, Quantity REAL, Row_ID INTEGER, Unit TEXT, Xh TEXT, ZGJ REAL, ZongheTotalPrice REAL, ZongheUnitPrice REAL);
CREATE TABLE PingBiao_TB_QingDanItem (BelongXiaQuCode TEXT, BiaoDuanGuid TEXT, DanWeiGCName TEXT, DanWeiGCNO TEXT, DanWeiGuid TEXT, DanWeiName TEXT, DuoQueX TEXT, Fcf REAL, Gcnr TEXT, IS_Accord_TZ TEXT, js TEXT, Jsgz TEXT, LaborUnitPrice REAL, LaborUnitPrice_OK REAL, MachineUnitPrice REAL, MachineUnitPrice_OK REAL, MaterialUnitPrice REAL, MaterialUnitPrice_OK REAL, OperateDate TEXT, OperateUserName TEXT, OverheadUnitPrice REAL, OverheadUnitPrice_OK REAL, Parent_Qdbm TEXT DEFAULT '', Profit REAL, Profit_OK REAL, QingDanName TEXT, QingDanName_OK TEXT, QingDanNO TEXT, QingDanType INTEGER, Quantity REAL, Quantity_OK REAL, Remark TEXT, RiskUnitPrice REAL, Row_ID INTEGER, RowGuid TEXT, Unit TEXT, Unit_OK TEXT, Xh TEXT, XiangMuTZ TEXT, XiangMuTZ_OK TEXT, YearFlag TEXT, Zcf REAL, Zgj REAL, zgj_OK REAL, Zgr REAL, ZongHeTotalPrice REAL, ZongHeTotalPrice_OK REAL, ZongHeUnitPrice REAL, ZongHeUnitPrice_OK REAL);
CREATE TABLE PingBiao_TB_ZanLieJEMX (BelongXiaQuCode TEXT, BiaoDuanGuid TEXT, Bz TEXT, DanWeiGCName TEXT, DanWeiGCNO TEXT, DanWeiGuid TEXT, DanWeiName TEXT, DuoQueX TEXT, Dw TEXT, Dw_OK TEXT, GCType TEXT, ISBiaoDi TEXT, ISValidCheckTZ TEXT, Mc TEXT, Mc_OK TEXT, OperateDate TEXT, OperateUserName TEXT, Row_ID INTEGER, RowGuid TEXT, Xh TEXT, YearFlag TEXT, ZdJe REAL, ZdJe_OK REAL);
CREATE TABLE PingBiao_TB_ZhuanYeGCZGJMX (BelongXiaQuCode TEXT, BiaoDuanGuid TEXT, Bz TEXT, DanWeiGCName TEXT, DanWeiGCNO TEXT, DanWeiGuid TEXT, DanWeiName TEXT, DuoQueX TEXT, Gcnr TEXT, Gcnr_OK TEXT, GCType TEXT, ISBiaoDi TEXT, ISValidCheckTZ TEXT, Je REAL, Je_OK REAL, Mc TEXT, Mc_OK TEXT, OperateDate TEXT, OperateUserName TEXT, Row_ID INTEGER, RowGuid TEXT, Xh TEXT, YearFlag TEXT);
CREATE TABLE PingBiao_TB_ZongChengBFWFMX (BiaoDuanGuid TEXT, DanWeiGCNo TEXT, DanWeiGuid TEXT, je_OK REAL);
CREATE TABLE PingBiao_TBInfoMx (BiaoDuanGuid TEXT, BookMarkName TEXT, DanWeiGuid TEXT, MarkType TEXT, Markvalue TEXT);
CREATE TABLE PingBiao_TouBiao_DetailBaoJia (BiaoDuanGuid TEXT, DanWeiGCNo TEXT, DanWeiGuid TEXT, OrderNum INTEGER, QingDanTotal REAL, TouBiaoTotal REAL, zdjef REAL);
CREATE TABLE PingBiao_ZB_CaiLiaoZGMX (BelongXiaQuCode TEXT, BiaoDuanGuid TEXT, Bz TEXT, Clbh TEXT, DanWeiGCName TEXT, DanWeiGCNO TEXT, Dj REAL, Dw TEXT, GCType TEXT, Ggxh TEXT, Hj REAL, Mc TEXT, OperateDate TEXT, OperateUserName TEXT, RcjId TEXT, Row_ID INTEGER, RowGuid TEXT, Sl REAL, Xh TEXT, YearFlag TEXT);
CREATE TABLE PingBiao_ZB_DanWeiGC (BiaoDuanGuid TEXT, DanWeiGCName TEXT, DanWeiGCNo TEXT, DanWeiGuid TEXT, GCType TEXT, Parent_No TEXT);
CREATE TABLE PingBiao_ZB_JiaGongCL (BelongXiaQuCode TEXT, BiaoDuanGuid TEXT, Bz TEXT, Clbh TEXT, DanWeiGCName TEXT, DanWeiGCNO TEXT, Dj REAL, Dw TEXT, GCType TEXT, Ggxh TEXT, Hj REAL, Mc TEXT, OperateDate TEXT, OperateUserName TEXT, RcjId TEXT, Row_ID INTEGER, RowGuid TEXT, Sl REAL, Xh TEXT, YearFlag TEXT);
CREATE TABLE PingBiao_ZB_JiRiGMX (BelongXiaQuCode TEXT, BiaoDuanGuid TEXT, DanWeiGCName TEXT, DanWeiGCNO TEXT, Dw TEXT, GCType TEXT, Mc TEXT, OperateDate TEXT, OperateUserName TEXT, Row_ID INTEGER, RowGuid TEXT, Xh TEXT, YearFlag TEXT, ZdSl REAL, Zhdj REAL, Zhhj REAL);
CREATE TABLE PingBiao_ZB_MeasureItem (BelongXiaQuCode TEXT, BiaoDuanGuid TEXT, DanWeiGCName TEXT, DanWeiGcNO TEXT, GCType TEXT, MeasureItemID TEXT, MeasureItemName TEXT, MeasureItemType TEXT, OperateDate TEXT, OperateUserName TEXT, OrderNum TEXT, Quantity REAL, Row_ID INTEGER, RowGuid TEXT, Unit TEXT, Xmtz TEXT, YearFlag TEXT);
CREATE TABLE PingBiao_ZB_MeasureItem_Main (BelongXiaQuCode TEXT, BiaoDuanGuid TEXT, DanWeiGCName TEXT, DanWeiGcNO TEXT, Fl REAL, GCType TEXT, Jsjc TEXT, Mc TEXT, OperateDate TEXT, OperateUserName TEXT, Row_ID INTEGER, RowGuid TEXT, Xh TEXT, Xmlb TEXT, YearFlag TEXT);
CREATE TABLE PingBiao_ZB_OtherItem (BelongXiaQuCode TEXT, BiaoDuanGuid TEXT, DanWeiGCName TEXT, DANWEIGCNO TEXT, DanWeiGuid TEXT, DanWeiName TEXT, DW TEXT, GCType TEXT, OperateDate TEXT, OperateUserName TEXT, OrderNum TEXT, OtherItemName TEXT, OtherItemType TEXT, Remark TEXT, Row_ID INTEGER, RowGuid TEXT, TotalPrice REAL, YearFlag TEXT);
CREATE TABLE PingBiao_ZB_QdCSData (BeiZhu TEXT, BelongXiaQuCode TEXT, BiaoDuanGuid TEXT, BookMarkName TEXT, CanShuData TEXT, CanShuName TEXT, CanShuNeedQB TEXT, CanShuNumber INTEGER, DanWeiGcName TEXT, DanWeiGcNo TEXT, OperateDate TEXT, OperateUserName TEXT, Row_ID INTEGER, RowGuid TEXT, YearFlag TEXT);
CREATE TABLE PingBiao_ZB_QingDanItem (BelongXiaQuCode TEXT, BiaoDuanGuid TEXT, DanWeiGCName TEXT, DANWEIGCNO TEXT, OperateDate TEXT, OperateUserName TEXT, Parent_Qdbm TEXT DEFAULT '', QingDanName TEXT, QingDanNO TEXT, QingDanType TEXT, Quantity REAL, Remark TEXT, Row_ID INTEGER, RowGuid TEXT, Unit TEXT, XiangMuTZ TEXT, YearFlag TEXT, Zgj REAL, ZongheTotalPrice REAL, ZongheUnitPrice REAL);
CREATE TABLE PingBiao_ZB_QingDanItem_BiaoTi (BiaoDuanGuid TEXT, Bz TEXT, DanWeiGCName TEXT, DanWeiGCNO TEXT, Mc TEXT, QingDanNo TEXT, Quantity REAL, Row_ID INTEGER, Unit TEXT, Xh TEXT, ZongheTotalPrice REAL, ZongheUnitPrice REAL);
CREATE TABLE PingBiao_ZB_ZanLieJEMX (BelongXiaQuCode TEXT, BiaoDuanGuid TEXT, Bz TEXT, DanWeiGCName TEXT, DanWeiGCNO TEXT, Dw TEXT, GCType TEXT, Mc TEXT, OperateDate TEXT, OperateUserName TEXT, Row_ID INTEGER, RowGuid TEXT, Xh TEXT, YearFlag TEXT, ZdJe REAL);
CREATE TABLE PingBiao_ZB_ZhuanYeGCZGJ (BelongXiaQuCode TEXT, BiaoDuanGuid TEXT, Bz TEXT, DanWeiGCName TEXT, DanWeiGCNO TEXT, Gcnr TEXT, GCType TEXT, Je REAL, Mc TEXT, OperateDate TEXT, OperateUserName TEXT, Row_ID INTEGER, RowGuid TEXT, Xh TEXT, YearFlag TEXT);
CREATE TABLE VIEW_CodeMain_CodeItems (codename TEXT, ItemValue TEXT);

-- 导入模板（GalneNix.ExcelImport）：Convert_TableInfo 每行一个可导入的表，Convert_TableHeader 为其表头，
-- FieldName 为该列导入的字段（逗号分隔），FFField 为接收行类别 FF 的字段；Convert_PDFFile 保存 PDF 方式导入的文件。
CREATE TABLE Convert_TableInfo (TableGuid TEXT, TableName TEXT, SaveDateTable TEXT, "Where" TEXT, StartField INTEGER, ListText TEXT, ListLb TEXT, FFField TEXT);
CREATE TABLE Convert_TableHeader (TableGuid TEXT, Row INTEGER, Col INTEGER, CellName TEXT, ShowLength INTEGER, CellOrderNum INTEGER, FieldAlign TEXT, RowSpan INTEGER, ColSpan INTEGER, FieldName TEXT);
CREATE TABLE Convert_PDFFile (RowGuid TEXT, TableGuid TEXT, SaveDateTable TEXT, BiaoDuanGuid TEXT, DanWeiGuid TEXT, DanWeiGCNo TEXT, DanWeiGCName TEXT, PDFContent BLOB);
INSERT INTO Convert_TableInfo VALUES
('ZB_QD','分部分项工程量清单（招标）','PingBiao_ZB_QingDanItem','',2,'有效,无效','1,-1','QingDanType'),
('TB_QD','分部分项工程量清单计价表','PingBiao_TB_QingDanItem','',2,'有效,无效','1,-1','QingDanType'),
('ZB_CS1','措施项目清单一（招标）','PingBiao_ZB_MeasureItem_Main','',2,'有效,无效','1,-1',''),
('TB_CS1','措施项目清单计价表一','PingBiao_TB_Csxm1Mx','',2,'有效,无效','1,-1',''),
('ZB_CS2','措施项目清单二（招标）','PingBiao_ZB_MeasureItem','',2,'有效,无效','1,-1',''),
('TB_CS2','措施项目清单计价表二','PingBiao_TB_MeasureItem','',2,'有效,无效','1,-1',''),
('ZB_QT','其他项目清单（招标）','PingBiao_ZB_OtherItem','',2,'暂列金额,暂估价,材料暂估价,专业工程暂估价,计日工,总承包服务费,索赔与现场签证,无效','1,2,2.1,2.2,3,4,0,-1','OtherItemType'),
('TB_QT','其他项目清单计价表','PingBiao_TB_OtherItem','',2,'暂列金额,暂估价,材料暂估价,专业工程暂估价,计日工,总承包服务费,索赔与现场签证,无效','1,2,2.1,2.2,3,4,0,-1','OtherItemType'),
('ZB_ZL','暂列金额明细表（招标）','PingBiao_ZB_ZanLieJEMX','',2,'有效,无效','1,-1',''),
('TB_ZL','暂列金额明细表','PingBiao_TB_ZanLieJEMX','',2,'有效,无效','1,-1',''),
('ZB_CL','材料暂估单价表（招标）','PingBiao_ZB_CaiLiaoZGMX','',2,'有效,无效','1,-1',''),
('TB_CL','材料暂估单价表','PingBiao_TB_CaiLiaoZGMX','',2,'有效,无效','1,-1',''),
('ZB_ZY','专业工程暂估价表（招标）','PingBiao_ZB_ZhuanYeGCZGJ','',2,'有效,无效','1,-1',''),
('TB_ZY','专业工程暂估价表','PingBiao_TB_ZhuanYeGCZGJMX','',2,'有效,无效','1,-1',''),
('ZB_JRG','计日工表（招标）','PingBiao_ZB_JiRiGMX','',2,'人工,材料,施工机械,人工标题,材料标题,施工机械标题,其他类别,材料小计,施工机械小计,人工小计,合计,无效','1,2,3,4,5,6,7,8,9,11,13,-1',''),
('TB_JRG','计日工表','PingBiao_TB_JiRiGMX','',2,'人工,材料,施工机械,人工标题,材料标题,施工机械标题,其他类别,材料小计,施工机械小计,人工小计,合计,无效','1,2,3,4,5,6,7,8,9,11,13,-1','Lb'),
('ZB_JG','发包人供应材料表（招标）','PingBiao_ZB_JiaGongCL','',2,'有效,无效','1,-1',''),
('TB_JG','发包人供应材料表','PingBiao_TB_FbrgyclMx','',2,'有效,无效','0,-1',''),
('TB_FY','单位工程费汇总表','PingBiao_TB_FywjMx','',2,'分部分项,措施项目,其他项目,规费,税金,合计,其他,无效','1,2,3,4,5,6,8,-1','fyxlb'),
('TB_GF','规费、税金项目清单计价表','PingBiao_TB_FeiYongWj','',2,'有效,无效','1,-1',''),
('TB_SM','编制说明','PingBiao_TB_BianZhiShuoMing','',0,'','','');
INSERT INTO Convert_TableHeader VALUES
('ZB_QD',1,1,'序号',70,1,'0',1,1,''),
('ZB_QD',1,2,'项目编码',70,2,'0',1,1,'QingDanNO'),
('ZB_QD',1,3,'项目名称',120,3,'0',1,1,'QingDanName'),
('ZB_QD',1,4,'项目特征',120,4,'0',1,1,'XiangMuTZ'),
('ZB_QD',1,5,'计量单位',70,5,'2',1,1,'Unit'),
('ZB_QD',1,6,'工程量',70,6,'2',1,1,'Quantity'),
('TB_QD',1,1,'序号',70,1,'0',1,1,'Xh'),
('TB_QD',1,2,'项目编码',70,2,'0',1,1,'QingDanNO'),
('TB_QD',1,3,'项目名称',120,3,'0',1,1,'QingDanName'),
('TB_QD',1,4,'项目特征',120,4,'0',1,1,'XiangMuTZ'),
('TB_QD',1,5,'计量单位',70,5,'2',1,1,'Unit'),
('TB_QD',1,6,'工程量',70,6,'2',1,1,'Quantity,Quantity_OK'),
('TB_QD',1,7,'综合单价',70,7,'2',1,1,'ZongHeUnitPrice,ZongHeUnitPrice_OK'),
('TB_QD',1,8,'合价',70,8,'2',1,1,'ZongHeTotalPrice,ZongHeTotalPrice_OK'),
('TB_QD',1,9,'暂估价',70,9,'2',1,1,'Zgj,zgj_OK'),
('TB_QD',1,10,'人工费',70,10,'2',1,1,'LaborUnitPrice,LaborUnitPrice_OK'),
('TB_QD',1,11,'材料费',70,11,'2',1,1,'MaterialUnitPrice,MaterialUnitPrice_OK'),
('TB_QD',1,12,'机械费',70,12,'2',1,1,'MachineUnitPrice,MachineUnitPrice_OK'),
('TB_QD',1,13,'管理费',70,13,'2',1,1,'OverheadUnitPrice,OverheadUnitPrice_OK'),
('TB_QD',1,14,'利润',70,14,'2',1,1,'Profit,Profit_OK'),
('ZB_CS1',1,1,'序号',70,1,'0',1,1,'Xh'),
('ZB_CS1',1,2,'项目名称',120,2,'0',1,1,'Mc'),
('ZB_CS1',1,3,'计算基础',70,3,'0',1,1,'Jsjc'),
('ZB_CS1',1,4,'费率',70,4,'2',1,1,'Fl'),
('TB_CS1',1,1,'序号',70,1,'0',1,1,'Xh'),
('TB_CS1',1,2,'项目名称',120,2,'0',1,1,'Mc,Mc_OK'),
('TB_CS1',1,3,'计算基础',70,3,'0',1,1,'Jsjc'),
('TB_CS1',1,4,'费率',70,4,'2',1,1,'Fl,fl_OK'),
('TB_CS1',1,5,'金额',70,5,'2',1,1,'Je,Je_OK'),
('ZB_CS2',1,1,'序号',70,1,'0',1,1,'OrderNum'),
('ZB_CS2',1,2,'项目编码',70,2,'0',1,1,'MeasureItemID'),
('ZB_CS2',1,3,'项目名称',120,3,'0',1,1,'MeasureItemName'),
('ZB_CS2',1,4,'项目特征',120,4,'0',1,1,'Xmtz'),
('ZB_CS2',1,5,'计量单位',70,5,'2',1,1,'Unit'),
('ZB_CS2',1,6,'工程量',70,6,'2',1,1,'Quantity'),
('TB_CS2',1,1,'序号',70,1,'0',1,1,'OrderNum'),
('TB_CS2',1,2,'项目编码',70,2,'0',1,1,'MeasureItemID'),
('TB_CS2',1,3,'项目名称',120,3,'0',1,1,'MeasureItemName,MeasureItemName_OK'),
('TB_CS2',1,4,'项目特征',120,4,'0',1,1,'Xmtz'),
('TB_CS2',1,5,'计量单位',70,5,'2',1,1,'Unit'),
('TB_CS2',1,6,'工程量',70,6,'2',1,1,'Quantity,Quantity_OK'),
('TB_CS2',1,7,'综合单价',70,7,'2',1,1,'ZongHeUnitPrice,ZongHeUnitPrice_OK'),
('TB_CS2',1,8,'合价',70,8,'2',1,1,'ZongHeTotalPrice,ZongHeTotalPrice_OK'),
('TB_CS2',1,9,'人工费',70,9,'2',1,1,'LaborUnitPrice,LaborUnitPrice_OK'),
('TB_CS2',1,10,'材料费',70,10,'2',1,1,'MaterialUnitPrice,MaterialUnitPrice_OK'),
('TB_CS2',1,11,'机械费',70,11,'2',1,1,'MachineUnitPrice,MachineUnitPrice_OK'),
('TB_CS2',1,12,'管理费',70,12,'2',1,1,'OverheadUnitPrice,OverheadUnitPrice_OK'),
('TB_CS2',1,13,'利润',70,13,'2',1,1,'Profit,Profit_OK'),
('ZB_QT',1,1,'序号',70,1,'0',1,1,'OrderNum'),
('ZB_QT',1,2,'项目名称',120,2,'0',1,1,'OtherItemName'),
('ZB_QT',1,3,'金额',70,3,'2',1,1,'TotalPrice'),
('TB_QT',1,1,'序号',70,1,'0',1,1,'OrderNum'),
('TB_QT',1,2,'项目名称',120,2,'0',1,1,'OtherItemName'),
('TB_QT',1,3,'金额',70,3,'2',1,1,'TotalPrice,TotalPrice_OK'),
('ZB_ZL',1,1,'序号',70,1,'0',1,1,'Xh'),
('ZB_ZL',1,2,'项目名称',120,2,'0',1,1,'Mc'),
('ZB_ZL',1,3,'计量单位',70,3,'2',1,1,'Dw'),
('ZB_ZL',1,4,'暂定金额',70,4,'2',1,1,'ZdJe'),
('TB_ZL',1,1,'序号',70,1,'0',1,1,'Xh'),
('TB_ZL',1,2,'项目名称',120,2,'0',1,1,'Mc,Mc_OK'),
('TB_ZL',1,3,'计量单位',70,3,'2',1,1,'Dw,Dw_OK'),
('TB_ZL',1,4,'暂定金额',70,4,'2',1,1,'ZdJe,ZdJe_OK'),
('ZB_CL',1,1,'序号',70,1,'0',1,1,'Xh'),
('ZB_CL',1,2,'材料编码',70,2,'0',1,1,'Clbh'),
('ZB_CL',1,3,'材料名称',120,3,'0',1,1,'Mc'),
('ZB_CL',1,4,'规格型号',70,4,'0',1,1,'Ggxh'),
('ZB_CL',1,5,'计量单位',70,5,'2',1,1,'Dw'),
('ZB_CL',1,6,'数量',70,6,'2',1,1,'Sl'),
('ZB_CL',1,7,'单价',70,7,'2',1,1,'Dj'),
('ZB_CL',1,8,'合价',70,8,'2',1,1,'Hj'),
('TB_CL',1,1,'序号',70,1,'0',1,1,'Xh'),
('TB_CL',1,2,'材料编码',70,2,'0',1,1,'Clbh'),
('TB_CL',1,3,'材料名称',120,3,'0',1,1,'Mc,Mc_OK'),
('TB_CL',1,4,'规格型号',70,4,'0',1,1,'Ggxh,Ggxh_OK'),
('TB_CL',1,5,'计量单位',70,5,'2',1,1,'Dw,Dw_OK'),
('TB_CL',1,6,'数量',70,6,'2',1,1,'Sl,sl_OK'),
('TB_CL',1,7,'单价',70,7,'2',1,1,'Dj,Dj_OK'),
('TB_CL',1,8,'合价',70,8,'2',1,1,'Hj,Hj_OK'),
('ZB_ZY',1,1,'序号',70,1,'0',1,1,'Xh'),
('ZB_ZY',1,2,'工程名称',70,2,'0',1,1,'Mc'),
('ZB_ZY',1,3,'工程内容',120,3,'0',1,1,'Gcnr'),
('ZB_ZY',1,4,'金额',70,4,'2',1,1,'Je'),
('TB_ZY',1,1,'序号',70,1,'0',1,1,'Xh'),
('TB_ZY',1,2,'工程名称',70,2,'0',1,1,'Mc,Mc_OK'),
('TB_ZY',1,3,'工程内容',120,3,'0',1,1,'Gcnr,Gcnr_OK'),
('TB_ZY',1,4,'金额',70,4,'2',1,1,'Je,Je_OK'),
('ZB_JRG',1,2,'编号',70,2,'0',1,1,'Xh'),
('ZB_JRG',1,1,'项目名称',120,1,'0',1,1,'Mc'),
('ZB_JRG',1,3,'单位',70,3,'0',1,1,'Dw'),
('ZB_JRG',1,4,'暂定数量',70,4,'2',1,1,'ZdSl'),
('ZB_JRG',1,5,'综合单价',70,5,'2',1,1,'Zhdj'),
('ZB_JRG',1,6,'合价',70,6,'2',1,1,'Zhhj'),
('TB_JRG',1,2,'编号',70,2,'0',1,1,'Xh'),
('TB_JRG',1,1,'项目名称',120,1,'0',1,1,'Mc,Mc_OK'),
('TB_JRG',1,3,'单位',70,3,'0',1,1,'Dw'),
('TB_JRG',1,4,'暂定数量',70,4,'2',1,1,'ZdSl,ZdSl_OK'),
('TB_JRG',1,5,'综合单价',70,5,'2',1,1,'Zhdj,Zhdj_OK'),
('TB_JRG',1,6,'合价',70,6,'2',1,1,'Zhhj,Zhhj_OK'),
('ZB_JG',1,1,'序号',70,1,'0',1,1,'Xh'),
('ZB_JG',1,2,'材料编码',70,2,'0',1,1,'Clbh'),
('ZB_JG',1,3,'材料名称',120,3,'0',1,1,'Mc'),
('ZB_JG',1,4,'规格型号',70,4,'0',1,1,'Ggxh'),
('ZB_JG',1,5,'单位',70,5,'0',1,1,'Dw'),
('ZB_JG',1,6,'数量',70,6,'2',1,1,'Sl'),
('ZB_JG',1,7,'单价',70,7,'2',1,1,'Dj'),
('ZB_JG',1,8,'合价',70,8,'2',1,1,'Hj'),
('TB_JG',1,1,'序号',70,1,'0',1,1,'Xh'),
('TB_JG',1,2,'材料编码',70,2,'0',1,1,'Clbh'),
('TB_JG',1,3,'材料名称',120,3,'0',1,1,'Mc,Mc_OK'),
('TB_JG',1,4,'规格型号',70,4,'0',1,1,'Ggxh,Ggxh_OK'),
('TB_JG',1,5,'单位',70,5,'0',1,1,'Dw,Dw_OK'),
('TB_JG',1,6,'数量',70,6,'2',1,1,'Sl,sl_OK'),
('TB_JG',1,7,'单价',70,7,'2',1,1,'Dj,Dj_OK'),
('TB_JG',1,8,'合价',70,8,'2',1,1,'Hj,hj_OK'),
('TB_FY',1,1,'序号',70,1,'0',1,1,''),
('TB_FY',1,2,'汇总内容',120,2,'0',1,1,''),
('TB_FY',1,3,'金额',70,3,'2',1,1,'Je_OK'),
('TB_FY',1,4,'其中暂估价',70,4,'2',1,1,'zgj_OK'),
('TB_GF',1,1,'序号',70,1,'0',1,1,'OrderNum'),
('TB_GF',1,2,'费用代号',70,2,'0',1,1,'FeiYongXType'),
('TB_GF',1,3,'项目名称',120,3,'0',1,1,'FeiYongName'),
('TB_GF',1,4,'计算基础',70,4,'0',1,1,'JsJc'),
('TB_GF',1,5,'计算基数',70,5,'2',1,1,'QuFeiJS'),
('TB_GF',1,6,'费率',70,6,'2',1,1,'FeiLv'),
('TB_GF',1,7,'金额',70,7,'2',1,1,'TotalPrice');
