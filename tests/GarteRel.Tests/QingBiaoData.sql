-- 清标测试数据：标段 B1，投标单位 T1，单位工程 U1；招标（ZB）与投标（TB）在数量、单价、合计、费率、暂列金额、计日工数量上不同
INSERT INTO PingBiao_KaibiaoTouBiao(BiaoDuanGuid,DanWeiGuid,DanWeiName,AnBiaoNo,IsCanYuPb,IsFeiBiao,ISNextPass,Row_ID,TouBiaoTotal)
  VALUES('B1','T1','投标单位一','A1','1','0','1',1,1000);
INSERT INTO PingBiao_ZB_DanWeiGC(BiaoDuanGuid,DanWeiGuid,GCType,DanWeiGCNo,DanWeiGCName,Parent_No)
  VALUES('B1','ZB001','2','U1','土建','D1'),('B1','ZB001','1','D1','一标段',''),('B1','T1','2','U1','土建','D1'),('B1','T1','1','D1','一标段','');
-- 清单：招标数量 100，投标数量 90、综合单价 10；投标合价 950 与 10*90 不符；投标缺招标的挖一般土方（5 m3，招标单价 20）
INSERT INTO PingBiao_ZB_QingDanItem(BiaoDuanGuid,DanWeiGCNo,DanWeiGCName,QingDanNO,QingDanName,XiangMuTZ,Unit,Quantity,ZongheUnitPrice,ZongheTotalPrice,QingDanType,Zgj)
  VALUES('B1','U1','土建','010101001001','平整场地','一类土','m2',100,0,0,'1',0),('B1','U1','土建','010101002001','挖一般土方','','m3',5,20,100,'1',0);
INSERT INTO PingBiao_TB_QingDanItem(BiaoDuanGuid,DanWeiGuid,DanWeiName,DanWeiGCNo,DanWeiGCName,QingDanNO,QingDanName,XiangMuTZ,Unit,Quantity,
  ZongHeUnitPrice,ZongHeTotalPrice,QingDanType,Zgj,Quantity_OK,ZongHeUnitPrice_OK,ZongHeTotalPrice_OK,
  LaborUnitPrice_OK,MaterialUnitPrice_OK,MachineUnitPrice_OK,OverheadUnitPrice_OK,Profit_OK,zgj_OK)
  VALUES('B1','T1','投标单位一','U1','土建','010101001001','平整场地','一类土','m2',90,10,950,1,0,90,10,950,2,2,2,2,2,0);
-- 费用汇总：分部分项 900（清单合计 950）；工程总造价 1800 与两个单项工程 1000、800
INSERT INTO PingBiao_TB_FywjMx(BiaoDuanGuid,DanWeiGuid,DanWeiGCNo,fyxlb,Je_OK,zgj_OK) VALUES('B1','T1','U1','1',900,0),('B1','T1','U1','6',900,0);
INSERT INTO PingBiao_TouBiao_DetailBaoJia(BiaoDuanGuid,DanWeiGuid,DanWeiGCNo,OrderNum,TouBiaoTotal) VALUES('B1','T1','',0,1800),('B1','T1','D1',1,1000),('B1','T1','D2',1,800);
INSERT INTO PingBiao_TB_QdFb(BiaoDuanGuid,DanWeiGuid,DanWeiGCNO,lb,Xh,Mc,Je,Row_ID) VALUES('B1','T1','U1','1','1','第100章合计',950,1);
-- 其他项目：招标 100，投标 90
INSERT INTO PingBiao_ZB_OtherItem(BiaoDuanGuid,DanWeiGCNo,DanWeiGCName,OrderNum,OtherItemName,OtherItemType,TotalPrice,Row_ID) VALUES('B1','U1','土建','1','暂列金额','1',100,1);
INSERT INTO PingBiao_TB_OtherItem(BiaoDuanGuid,DanWeiGuid,DanWeiGCNo,DanWeiGCName,OrderNum,OtherItemName,OtherItemType,TotalPrice,TotalPrice_OK,Row_ID) VALUES('B1','T1','U1','土建','1','暂列金额','1',90,90,1);
-- 规费：1000*3% = 30，投标 40
INSERT INTO PingBiao_Eval_GuiFeiList(biaoduanguid,GuifeiId,GuifeiName,GuifeiType,GuifeiLb) VALUES(NULL,1,'社会保障费','1','GF1');
INSERT INTO PingBiao_TB_FeiYongWJ(BiaoDuanGuid,DanWeiGuid,DanWeiGCNO,FeiYongXType,QuFeiJS,FeiLv,TotalPrice) VALUES('B1','T1','U1','GF1',1000,3,40);
-- 措施项目：招标有、投标缺
INSERT INTO PingBiao_ZB_MeasureItem_Main(BiaoDuanGuid,DANWEIGCNO,DanWeiGCName,Xh,Mc,GCType) VALUES('B1','U1','土建','1','安全文明施工费','2');
INSERT INTO PingBiao_ZB_MeasureItem(BiaoDuanGuid,DANWEIGCNO,DanWeiGCName,OrderNum,MeasureItemName,Unit,Quantity,MeasureItemType) VALUES('B1','U1','土建','1','脚手架','项',1,'1');
-- 暂列金额明细：招标 100，投标 80
INSERT INTO PingBiao_ZB_ZanLieJEMX(BiaoDuanGuid,DanWeiGCNo,DanWeiGCName,Xh,Mc,Dw,ZdJe) VALUES('B1','U1','土建','1','暂列金额','项',100);
INSERT INTO PingBiao_TB_ZanLieJEMX(BiaoDuanGuid,DanWeiGuid,DanWeiGCNo,DanWeiGCName,Xh,Mc,Mc_OK,Dw,Dw_OK,ZdJe,ZdJe_OK) VALUES('B1','T1','U1','土建','1','暂列金额','暂列金额','项','项',80,80);
-- 计日工：招标数量 10，投标 8；投标合价 750 已改正为 800
INSERT INTO PingBiao_ZB_JiRiGMX(BiaoDuanGuid,DanWeiGCNo,DanWeiGCName,Xh,Mc,Dw,ZdSl,Zhdj,Zhhj) VALUES('B1','U1','土建','1','普工','工日',10,0,0);
INSERT INTO PingBiao_TB_JiRiGMX(BiaoDuanGuid,DanWeiGuid,DanWeiGCNo,DanWeiGCName,Xh,Mc,Mc_OK,Dw,ZdSl,ZdSl_OK,Zhdj,Zhdj_OK,Zhhj,Zhhj_OK) VALUES('B1','T1','U1','土建','1','普工','普工','工日',8,8,100,100,750,800);
-- 专业工程暂估价、材料暂估价、发包人供应材料：只有招标
INSERT INTO PingBiao_ZB_ZhuanYeGCZGJ(BiaoDuanGuid,DanWeiGCNo,DanWeiGCName,Xh,Mc,Gcnr,Je) VALUES('B1','U1','土建','1','幕墙','幕墙工程',50);
INSERT INTO PingBiao_ZB_CaiLiaoZGMX(BiaoDuanGuid,DanWeiGCNO,DanWeiGCName,Xh,Clbh,RcjId,Mc,Ggxh,Dw,Sl,Dj,Hj) VALUES('B1','U1','土建','1','C001','R1','钢筋','HRB400','t',1,4000,4000);
INSERT INTO PingBiao_ZB_JiaGongCL(BiaoDuanGuid,DanWeiGCNO,DanWeiGCName,Xh,Clbh,RcjId,Mc,Ggxh,Dw,Sl,Dj,Hj) VALUES('B1','U1','土建','1','J001','R2','水泥','42.5','t',1,400,400);
-- 投标函报价 990 与开标价 1000 不符
INSERT INTO PingBiao_TBInfoMx(BiaoDuanGuid,DanWeiGuid,BookMarkName,MarkType,Markvalue) VALUES('B1','T1','投标总价','Tbzj','990');
