/*
 * Moves one bill between memory and the database. AddBill inserts a new header row into
 * Sc_MESBeginWorkBillMain, and ModifyBill updates that row and then calls DeleteRelation and
 * DeleteBillSub for the key. ShowBill loads the header into omodel and adds one object per detail
 * row to DetailColl, and CheckBill stamps the checker and check date on the header. Statements are
 * built as SQL text, with string values passed through SqlStr, and run on the inherited connection
 * oCn. AddBill and ModifyBill run after BeginTran, commit on success and roll back on any
 * exception, while ShowBill and CheckBill open no transaction.
 */
using System;
using System.Collections.Generic;    //添加List动态数组
using System.Data;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// Callers fill omodel before AddBill or ModifyBill, and ShowBill overwrites it with database
    /// values.
    /// </summary>
    public class ClsSc_MESBeginWorkBill : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// Header values. AddBill and ModifyBill write from it, and ShowBill fills it.
        /// </summary>
        public Model.ClsSc_MESBeginWorkBillMain omodel = new Model.ClsSc_MESBeginWorkBillMain();
        /// <summary>
        /// ShowBill adds one object to this list per row of Sc_MESBeginWorkBillSub for the bill.
        /// </summary>
        public List<Model.ClsSc_MESBeginWorkBillSub> DetailColl = new List<Model.ClsSc_MESBeginWorkBillSub>(); //定义主表对象实体明细对象集合
		//初始化
        public  ClsSc_MESBeginWorkBill()
        {
            // Only the first detail key is set, naming the single detail table. MvarItemKey names
            // the header table, and CheckBill uses it to choose the table to update.
            MvarItemKeySub = "Sc_MESBeginWorkBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Sc_MESBeginWorkBillMain";
        	MvarReportTitle = "开工单";
            // BillType and HBillSubType get the same code, and AddBill writes both into the new
            // header row.
            BillType = "3787";
            HBillSubType = "3787";
        }
        /// <summary>
        /// Runs only at finalization and only drops this instance's reference to the detail list.
        /// </summary>
        ~ClsSc_MESBeginWorkBill()
        {
        	DetailColl=null;
        }

        //转义SQL字符串中的单引号
        private static string SqlStr(string sValue)
        {
            // Doubling each single quote keeps the value inside a quoted SQL literal: it's becomes
            // it''s, which SQL Server reads back as it's. A null input gives an empty string, so
            // the column receives '' rather than NULL.
            return sValue == null ? "" : sValue.Replace("'", "''");
        }
        
        //修改单据	
        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            // The header update and the calls to DeleteRelation and DeleteBillSub for lngBillKey
            // all run after BeginTran. Any exception leads to RollBack before it is rethrown with
            // its message in sReturn.
            try
            {
                // The transaction starts before the UPDATE so the header change is covered by it.
                // In the UPDATE, numeric fields such as HPrintQty and HMaterID are concatenated
                // bare, while text and date fields are quoted. HUpDater is the current user and
                // HUpDateDate is the server's getdate(), and HMaker and HMakeDate are not in the
                // SET list, so they keep their stored values.
                oCn.BeginTran();
				//修改单头
				oCn.RunProc("UpDate Sc_MESBeginWorkBillMain set " 
                + "  HBillNo='" + SqlStr(omodel.HBillNo) + "'"
                + ",HDate='" + omodel.HDate + "'"
                + ",HYear='" + omodel.HYear + "'"
                + ",HPeriod='" + omodel.HPeriod + "'"
                + ",HBillStatus='" + omodel.HBillStatus + "'"
                + ",HRemark='" + SqlStr(omodel.HRemark) + "'"
                + ",HUpDater='" + SqlStr(ClsPub.CurUserName) + "'"
                + ",HUpDateDate=getdate()"
                + ",HPrintQty=" + omodel.HPrintQty
                + ",HICMOInterID=" + omodel.HICMOInterID
                + ",HICMOBillNo='" + SqlStr(omodel.HICMOBillNo) + "'"
                + ",HProcPlanInterID=" + omodel.HProcPlanInterID
                + ",HProcPlanEntryID=" + omodel.HProcPlanEntryID
                + ",HProcPlanBillNo='" + SqlStr(omodel.HProcPlanBillNo) + "'"
                + ",HProcExchInterID=" + omodel.HProcExchInterID
                + ",HProcExchEntryID=" + omodel.HProcExchEntryID
                + ",HProcExchBillNo='" + SqlStr(omodel.HProcExchBillNo) + "'"
                + ",HMaterID=" + omodel.HMaterID
                + ",HProcID=" + omodel.HProcID
                + ",HICMOQty=" + omodel.HICMOQty
                + ",HPlanQty=" + omodel.HPlanQty
                + ",HBeginWorkTime='" + omodel.HBeginWorkTime + "'"
                + ",HSourceID=" + omodel.HSourceID
                + ",HGroupID=" + omodel.HGroupID
                + ",HDeptID=" + omodel.HDeptID
                + ",HEmpID=" + omodel.HEmpID
                + ",HReportType='" + SqlStr(omodel.HReportType) + "'"
                + ",HBarCode='" + SqlStr(omodel.HBarCode) + "'"
                + ",HAddr='" + SqlStr(omodel.HAddr) + "'"
                + ",HBarCodeMaker='" + SqlStr(omodel.HBarCodeMaker) + "'"
                + ",HBarCodeMakeDate='" + omodel.HBarCodeMakeDate + "'"
                + " where HInterID=" + lngBillKey.ToString()
				);
	
                //删除关系 
                DeleteRelation(ref sReturn,  lngBillKey);
                //先删分录，再加上去（单个单据修改情况，批量时不能整批删，单个删除供修改使用）
                DeleteBillSub(lngBillKey);
                // The key is copied into omodel after the deletes, so the in-memory header carries
                // the HInterID of the row just updated, whatever value it held before.
                omodel.HInterID = lngBillKey;
                //子表内容
                foreach (Model.ClsSc_MESBeginWorkBillSub itemDetail in DetailColl )
                {
                    

                }
                // The message is set before Commit. If Commit throws, the catch overwrites sReturn
                // with the error and calls RollBack.
                sReturn = "修改单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception err)
            {
                sReturn = err.Message;
                // RollBack ends the open transaction before the exception leaves the method.
                oCn.RollBack();
                throw (err);
            }
        }

        //增加单据
        public override bool AddBill(ref string sReturn)
        {
            // AddBill gets a new HInterID first, then inserts one header row inside a transaction
            // and commits it.
            try
            {
				// CreateBillID is called before BeginTran, so it is not covered by the transaction
				// opened below. Its status text goes into ClsPub.sExeReturnInfo, not sReturn.
				omodel.HInterID=ClsPub.CreateBillID(BillType, ref ClsPub.sExeReturnInfo);
                // The INSERT lists 33 columns and 33 values that must stay in the same order. The
                // sixth value, getdate(), fills HDate, and the seventh, the current user, fills
                // HMaker. HMakeDate, HBeginWorkTime and HBarCodeMakeDate also take getdate()
                // rather than values from omodel.
                oCn.BeginTran();

				//增加单头
				oCn.RunProc("Insert Into Sc_MESBeginWorkBillMain (HBillType,HBillSubType,HInterID,HBillNo,HBillStatus"
				+ ",HDate,HMaker,HMakeDate,HYear,HPeriod"
				+ ",HRemark,HICMOInterID,HICMOBillNo,HProcPlanInterID,HProcPlanEntryID"
				+ ",HProcPlanBillNo,HProcExchInterID,HProcExchEntryID,HProcExchBillNo,HMaterID"
				+ ",HProcID,HICMOQty,HPlanQty,HBeginWorkTime,HSourceID"
				+ ",HGroupID,HDeptID,HEmpID,HReportType,HBarCode,HAddr,HBarCodeMaker,HBarCodeMakeDate"
				+ ")  values('" + BillType + "'"
				+ ",'" + HBillSubType + "'"
				+ "," + omodel.HInterID
				+ ",'" + SqlStr(omodel.HBillNo) + "'"
				+ "," + omodel.HBillStatus
				+ ",getdate()"
				+ ",'"  + SqlStr(ClsPub.CurUserName)  + "'"
				+ ",getdate()"
				+ "," + omodel.HYear
				+ "," + omodel.HPeriod
				+ ",'" + SqlStr(omodel.HRemark) + "'"
				+ "," + omodel.HICMOInterID
				+ ",'" + SqlStr(omodel.HICMOBillNo) + "'"
				+ "," + omodel.HProcPlanInterID
				+ "," + omodel.HProcPlanEntryID
				+ ",'" + SqlStr(omodel.HProcPlanBillNo) + "'"
				+ "," + omodel.HProcExchInterID
				+ "," + omodel.HProcExchEntryID
				+ ",'" + SqlStr(omodel.HProcExchBillNo) + "'"
				+ "," + omodel.HMaterID
				+ "," + omodel.HProcID
				+ "," + omodel.HICMOQty
				+ "," + omodel.HPlanQty
				+ ",getdate()"
				+ "," + omodel.HSourceID
				+ "," + omodel.HGroupID
				+ "," + omodel.HDeptID
				+ "," + omodel.HEmpID
				+ ",'" + SqlStr(omodel.HReportType) + "'"
				+ ",'" + SqlStr(omodel.HBarCode) + "'"
				+ ",'" + SqlStr(omodel.HAddr) + "'"
				+ ",'" + SqlStr(omodel.HBarCodeMaker) + "'"
				+ ",getdate()"
				+ ") ");
                //子表内容
                foreach (Model.ClsSc_MESBeginWorkBillSub itemDetail in DetailColl )
                {

                }
                // The message is set only after the insert has run. A failing Commit still goes
                // through the catch and its RollBack.
                sReturn = "新增单据成功！";
                oCn.Commit();
                return true;

            }
            catch (Exception err)
            {
                sReturn = err.Message;
                oCn.RollBack();
                throw (err);
            }

        }
        
        //显示单据
        public override Boolean ShowBill(long lngBillKey, ref string sReturn)
		{
            // Reads the header row for lngBillKey into omodel, then adds one object per detail row
            // to DetailColl. When no header exists it returns false with a not-found message and
            // leaves omodel and DetailColl unchanged. Exceptions put their message in sReturn and
            // are rethrown.
            try
            {
                DataSet oDataSet;
                long lngCount;

                //读取单据的主表内容
                oDataSet = oCn.RunProcReturn("Select * from Sc_MESBeginWorkBillMain"
                           + " Where HInterID=" + lngBillKey.ToString(), "Sc_MESBeginWorkBillMain");
                if (oDataSet.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                //显示单据单头
                this.omodel.HInterID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HInterID"]);
                this.omodel.HBillNo = oDataSet.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                this.omodel.HDate = ClsPub.isDate(oDataSet.Tables[0].Rows[0]["HDate"]);
                this.omodel.HYear = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HYear"]);
                this.omodel.HPeriod = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HPeriod"]);

                this.omodel.HCheckItemNowID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HCheckItemNowID"]);
                this.omodel.HCheckItemNextID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HCheckItemNextID"]);
                this.omodel.HCheckFlowID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HCheckFlowID"]);
                this.omodel.HRemark = oDataSet.Tables[0].Rows[0]["HRemark"].ToString().Trim();

                this.omodel.HBillStatus = ClsPub.isInt(oDataSet.Tables[0].Rows[0]["HBillStatus"]);
                this.omodel.HBillType = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HBillType"]);
                this.omodel.HBillSubType = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HBillSubType"]);
                this.omodel.HMaker = oDataSet.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                this.omodel.HMakeDate = oDataSet.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                this.omodel.HUpDateDate = oDataSet.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                this.omodel.HUpDater = oDataSet.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                this.omodel.HBackDate = oDataSet.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                this.omodel.HBacker = oDataSet.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                this.omodel.HCheckDate = oDataSet.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                this.omodel.HChecker = oDataSet.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                this.omodel.HCloseDate = oDataSet.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                this.omodel.HCloseMan = oDataSet.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                this.omodel.HDeleteDate = oDataSet.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                this.omodel.HDeleteMan = oDataSet.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                this.omodel.HICMOInterID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HICMOInterID"]);
                this.omodel.HICMOBillNo = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HICMOBillNo"]);
                this.omodel.HProcPlanInterID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HProcPlanInterID"]);
                this.omodel.HProcPlanEntryID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HProcPlanEntryID"]);
                this.omodel.HProcPlanBillNo = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HProcPlanBillNo"]);
                this.omodel.HProcExchInterID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HProcExchInterID"]);
                this.omodel.HProcExchEntryID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HProcExchEntryID"]);
                this.omodel.HProcExchBillNo = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HProcExchBillNo"]);
                this.omodel.HMaterID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HMaterID"]);
                this.omodel.HProcID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HProcID"]);
                // The two quantities are read through isLong, like the ID fields around them.
                this.omodel.HICMOQty = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HICMOQty"]);
                this.omodel.HPlanQty = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HPlanQty"]);
                this.omodel.HBeginWorkTime = ClsPub.isDate(oDataSet.Tables[0].Rows[0]["HBeginWorkTime"]);
                this.omodel.HSourceID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HSourceID"]);
                this.omodel.HGroupID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HGroupID"]);
                this.omodel.HDeptID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HDeptID"]);
                this.omodel.HEmpID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HEmpID"]);
                this.omodel.HReportType = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HReportType"]);
                this.omodel.HBarCode = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HBarCode"]);
                this.omodel.HAddr = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HAddr"]);
                this.omodel.HBarCodeMaker = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HBarCodeMaker"]);
                this.omodel.HBarCodeMakeDate = ClsPub.isDate(oDataSet.Tables[0].Rows[0]["HBarCodeMakeDate"]);
        

                //显示表体内容
                oDataSet = oCn.RunProcReturn("Select * from Sc_MESBeginWorkBillSub"
                    + " Where HInterID="
                    + lngBillKey.ToString() + " order by HEntryID ", "Sc_MESBeginWorkBillSub");
       
                // Cleared so lines from a previously shown bill do not remain. After the loop the
                // list holds exactly one object per detail row.
                DetailColl.Clear();
                // Rows arrive in HEntryID order from the query, and the long counter is cast to
                // int wherever a row is indexed.
                for (lngCount = 0; lngCount < oDataSet.Tables[0].Rows.Count; lngCount++)
                {
                    Model.ClsSc_MESBeginWorkBillSub itemDetail = new Model.ClsSc_MESBeginWorkBillSub();
                   
                    DetailColl.Add(itemDetail);
                }

                sReturn = "显示单据成功！";
                return true;

            }
            catch (Exception err)
            {
                sReturn = err.Message;
                throw (err);
            }

        }
        //审核单据
        public bool CheckBill(long lngBillKey, ref string sReturn)
        {
            // Writes the current user and a server date string into HChecker and HCheckDate of the
            // table named by MvarItemKey, for the row whose HInterID is lngBillKey. A key that
            // matches no row changes nothing, and the method still returns true with an empty
            // sReturn.
            try
            {
               
                string sCurUser, sCurDate;
                sCurUser = ClsPub.CurUserName;
                // The date arrives as a string and is quoted into the statement through SqlStr,
                // like the user name.
                sCurDate = ClsPub.GetServerDate(-1);

                oCn.RunProc(" Update " + MvarItemKey + " set HChecker='" + SqlStr(sCurUser) + "',HCheckDate='" + SqlStr(sCurDate) + "' Where HInterID=" + lngBillKey.ToString());
               
                sReturn = "";
                return true;
            }
            catch (Exception err)
            {
                // No transaction was opened here, so the catch only records the message and
                // rethrows.
                sReturn = err.Message;  
                throw (err);
            }
        }
    }
}
