-- 两个投标单位的清标测试数据：标段 B1，单位工程 U3，投标单位 T2（甲）、T3（乙）
INSERT INTO PingBiao_KaibiaoTouBiao(BiaoDuanGuid,DanWeiGuid,DanWeiName,IsCanYuPb,IsFeiBiao,ISNextPass,Row_ID)
  VALUES('B1','T2','甲建设公司','1','0','1',2),('B1','T3','乙建设公司','1','0','1',3);
INSERT INTO PingBiao_ZB_DanWeiGC(BiaoDuanGuid,DanWeiGuid,GCType,DanWeiGCNo,DanWeiGCName)
  VALUES('B1','ZB001','2','U3','土建'),('B1','T2','2','U3','土建'),('B1','T3','2','U3','土建');
-- 招标清单三条，砖基础下有一条子目
INSERT INTO PingBiao_ZB_QingDanItem(BiaoDuanGuid,DanWeiGCNo,DanWeiGCName,QingDanNO,QingDanName,XiangMuTZ,Unit,Quantity,Parent_Qdbm) VALUES
  ('B1','U3','土建','010101001001','平整场地','一类土','m2',100,''),('B1','U3','土建','010401001001','砖基础','M5','m3',50,''),
  ('B1','U3','土建','010501001001','垫层','C15','m3',20,''),('B1','U3','土建','01040100100101','防潮层','','m2',5,'010401001001');
-- 甲：数量 90、单位 m2、多 2 项 01B001、缺子目；乙：砖基础数量 45，其余与招标相同
INSERT INTO PingBiao_TB_QingDanItem(BiaoDuanGuid,DanWeiGuid,DanWeiName,DanWeiGCNo,DanWeiGCName,QingDanNO,QingDanName,XiangMuTZ,Unit,Quantity,Quantity_OK,ZongHeUnitPrice,ZongHeUnitPrice_OK,Parent_Qdbm,Row_ID) VALUES
  ('B1','T2','甲建设公司','U3','土建','010101001001','平整场地','一类土','m2',90,90,10,10,'',1),
  ('B1','T2','甲建设公司','U3','土建','010401001001','砖基础','M5','m3',50,50,300,300,'',2),
  ('B1','T2','甲建设公司','U3','土建','010501001001','垫层','C15','m2',20,20,400,400,'',3),
  ('B1','T2','甲建设公司','U3','土建','01B001','补充项','','项',2,2,50,50,'',4),
  ('B1','T3','乙建设公司','U3','土建','010101001001','平整场地','一类土','m2',100,100,12,12,'',1),
  ('B1','T3','乙建设公司','U3','土建','010401001001','砖基础','M5','m3',45,45,280,280,'',2),
  ('B1','T3','乙建设公司','U3','土建','010501001001','垫层','C15','m3',20,20,380,380,'',3),
  ('B1','T3','乙建设公司','U3','土建','01040100100101','防潮层','','m2',5,5,20,20,'010401001001',4);
-- 其他项目：甲的暂列金额 1800（招标 2000），乙的专业工程暂估价 4500（招标 5000）
INSERT INTO PingBiao_ZB_OtherItem(BiaoDuanGuid,DanWeiGCNo,DanWeiGCName,OrderNum,OtherItemName,OtherItemType,TotalPrice,Row_ID)
  VALUES('B1','U3','土建','1','暂列金额','1',2000,1),('B1','U3','土建','2.2','专业工程暂估价','2.2',5000,2);
INSERT INTO PingBiao_TB_OtherItem(BiaoDuanGuid,DanWeiGuid,DanWeiGCNo,DanWeiGCName,OrderNum,OtherItemName,OtherItemType,TotalPrice,TotalPrice_OK,Row_ID) VALUES
  ('B1','T2','U3','土建','1','暂列金额','1',1800,1800,1),('B1','T2','U3','土建','2.2','专业工程暂估价','2.2',5000,5000,2),
  ('B1','T3','U3','土建','1','暂列金额','1',2000,2000,1),('B1','T3','U3','土建','2.2','专业工程暂估价','2.2',4500,4500,2);
