/*
 * Loads one bill of this kind by its HInterID, in four steps. The header row from
 * Sec_ProductRepairBillMain is copied into omodel. Then three child tables, each ordered by
 * HEntryID, are read into their own lists: Sec_ProductRepairBillSub into DetailColl,
 * Sec_ProductRepairBillSub1 into DetailColl2, and Sec_ProductRepairBillEmp into DetailEmpColl. The
 * header is read first; if it is missing, the method returns false before any of the three lists
 * is cleared. Every query runs through the oCn connection inherited from ClsXt_BaseBill.
 */
using System;
using System.Collections.Generic;
using DBUtility;
using System.Data.SqlClient;
using System.Data;
using Pub_Class;

namespace DAL
{
    public class ClsSec_ProductRepairBill : ClsXt_BaseBill
    {

        //主表
        public Model.ClsSec_ProductRepairBillMain omodel = new Model.ClsSec_ProductRepairBillMain();
        //明细表1
        public List<Model.ClsSec_ProductRepairBillSub> DetailColl = new List<Model.ClsSec_ProductRepairBillSub>();
        //明细表2
        public List<Model.ClsSec_ProductRepairBillSub1> DetailColl2 = new List<Model.ClsSec_ProductRepairBillSub1>();
         //明细表3
        public List<Model.ClsSec_ProductRepairBillEmp> DetailEmpColl = new List<Model.ClsSec_ProductRepairBillEmp>();
        //构造函数
        public ClsSec_ProductRepairBill()
        {
            // Only Sec_ProductRepairBillSub is registered with the base class as a detail key. The
            // Sub1 and Emp tables are read directly inside ShowBill.
            MvarItemKeySub = "Sec_ProductRepairBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Sec_ProductRepairBillMain";
            MvarReportTitle = "产品维修清单";
            // The bill type and the subtype are set to the same code.
            BillType = "3026";
            HBillSubType = "3026";
        }
        ~ClsSec_ProductRepairBill()
        {
            DetailColl = null;
        }



        /// <summary>
        /// On success, the header and all three lists are replaced. On a missing header, the method
        /// returns false and every earlier value stays as it was. On an exception, sReturn gets the
        /// message and the exception is rethrown, so lists already refilled keep their new rows
        /// while later lists keep the old ones.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {

            try
            {
                // The numeric key is concatenated without quotes. Only the first header row
                // returned is read.
                DataSet dsMain = (DataSet)oCn.RunProcReturn("Select * from Sec_ProductRepairBillMain Where HInterID=" + lngBillKey.ToString(), "Sec_ProductRepairBillMain");
                if (dsMain.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }





                // Typed columns go through the ClsPub converters. Plain text columns use
                // ToString().Trim(), so a DBNull becomes an empty string.
                omodel.HYear = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(dsMain.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = dsMain.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(dsMain.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = dsMain.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = dsMain.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = dsMain.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = dsMain.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = dsMain.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = dsMain.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = dsMain.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = dsMain.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = dsMain.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = dsMain.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = dsMain.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(dsMain.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = dsMain.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = dsMain.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                // Unlike the material bill, this header carries its own material, unit, barcode
                // and batch number. The manager id is read from the column HMangerID, spelled as
                // it stands here.
                omodel.HDeptID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HDeptID"]);
                omodel.HMaterID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HMaterID"]);
                omodel.HUnitID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HUnitID"]);
                omodel.HEmpID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HEmpID"]);
                omodel.HMangerID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HMangerID"]);
                omodel.HExplanation = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HBarCode = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HBarCode"]);
                omodel.HBatchNo = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HBatchNo"]);
                omodel.HRunTimes = ClsPub.isDoule(dsMain.Tables[0].Rows[0]["HRunTimes"]);
                // HSumMoney is taken as stored. It is not recomputed from the HMoney values of the
                // detail, maintenance or employee rows loaded below.
                omodel.HSumMoney = ClsPub.isDoule(dsMain.Tables[0].Rows[0]["HSumMoney"]);

                // Sorting by HEntryID makes the list index follow the entry order. For example,
                // entries stored as 3,1,2 load as 1,2,3.
                DataSet ds = (DataSet)oCn.RunProcReturn("Select * from Sec_ProductRepairBillSub Where HInterID=" + lngBillKey.ToString()+" order by HEntryID ", "Sec_ProductRepairBillSub");
                // Clearing first keeps lines from an earlier bill out of DetailColl.
                DetailColl.Clear();
                for (Int32 i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    Model.ClsSec_ProductRepairBillSub oDetail = new Model.ClsSec_ProductRepairBillSub();
                    oDetail.HInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HInterID"]);
                    oDetail.HEntryID = ClsPub.isLong(ds.Tables[0].Rows[i]["HEntryID"]);
                    oDetail.HSourceInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSourceInterID"]);
                    oDetail.HSourceEntryID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSourceEntryID"]);
                    oDetail.HSourceBillType = ds.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oDetail.HSourceBillNo = ds.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oDetail.HRelationQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HRelationQty"]);
                    oDetail.HRelationMoney = ClsPub.isDoule(ds.Tables[0].Rows[i]["HRelationMoney"]);
                    oDetail.HCloseMan = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HCloseMan"]);
                    oDetail.HCloseType = ClsPub.isBool(ds.Tables[0].Rows[i]["HCloseType"]);
                    oDetail.HEntryCloseDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oDetail.HRemark = ds.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    oDetail.HMaterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HMaterID"]);
                    oDetail.HUnitID = ClsPub.isLong(ds.Tables[0].Rows[i]["HUnitID"]);
                    oDetail.HQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HQty"]);
                    oDetail.HPrice = ClsPub.isDoule(ds.Tables[0].Rows[i]["HPrice"]);
                    oDetail.HMoney = ClsPub.isDoule(ds.Tables[0].Rows[i]["HMoney"]);
                    // Each line keeps its own batch number, separate from the header's HBatchNo.
                    oDetail.HBatchNo = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HBatchNo"]);
                    DetailColl.Add(oDetail);
                }


                // The empty DataSet is replaced immediately by the query result.
                DataSet ds1=new DataSet ();
                ds1 = (DataSet)oCn.RunProcReturn("Select * from Sec_ProductRepairBillSub1 Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sec_ProductRepairBillSub1");
                // Cleared separately from DetailColl. An exception in the first loop therefore
                // leaves DetailColl2 still holding the earlier bill's rows.
                DetailColl2.Clear();
                for (Int32 i = 0; i < ds1.Tables[0].Rows.Count; i++)
                {
                    Model.ClsSec_ProductRepairBillSub1 oDetail = new Model.ClsSec_ProductRepairBillSub1();
                    oDetail.HInterID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HInterID"]);
                    oDetail.HEntryID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HEntryID"]);
                    oDetail.HSourceInterID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HSourceInterID"]);
                    oDetail.HSourceEntryID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HSourceEntryID"]);
                    oDetail.HSourceBillType = ds1.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oDetail.HSourceBillNo = ds1.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oDetail.HRelationQty = ClsPub.isDoule(ds1.Tables[0].Rows[i]["HRelationQty"]);
                    oDetail.HRelationMoney = ClsPub.isDoule(ds1.Tables[0].Rows[i]["HRelationMoney"]);
                    oDetail.HCloseMan = ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HCloseMan"]);
                    oDetail.HCloseType = ClsPub.isBool(ds1.Tables[0].Rows[i]["HCloseType"]);
                    oDetail.HEntryCloseDate = ClsPub.isDate(ds1.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oDetail.HRemark = ds1.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    // Each maintenance row carries a maintenance id, free-text notes, a result
                    // string and its own amount. Nothing is totalled here.
                    oDetail.HMaintainID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HMaintainID"]);
                    oDetail.HMaintainNote = ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HMaintainNote"]);
                    oDetail.HResult = ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HResult"]);
                    oDetail.HMoney = ClsPub.isDoule(ds1.Tables[0].Rows[i]["HMoney"]);
                    DetailColl2.Add(oDetail);
                }
   
                // The employee rows are loaded last, so a failure anywhere above leaves
                // DetailEmpColl as it was from an earlier call.
                DataSet ds2 = new DataSet();
                ds2 = (DataSet)oCn.RunProcReturn("Select * from Sec_ProductRepairBillEmp Where HInterID=" + lngBillKey.ToString()+ " order by HEntryID ", "Sec_ProductRepairBillMain");
                // Clearing first stops employee rows from piling up across repeated calls.
                DetailEmpColl.Clear();
                for (Int32 i = 0; i < ds2.Tables[0].Rows.Count; i++)
                {
                    Model.ClsSec_ProductRepairBillEmp oEmpDetail = new Model.ClsSec_ProductRepairBillEmp();
                    oEmpDetail.HInterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HInterID"]);
                    oEmpDetail.HEntryID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HEntryID"]);
                    oEmpDetail.HSourceInterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSourceInterID"]);
                    oEmpDetail.HSourceEntryID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSourceEntryID"]);
                    oEmpDetail.HSourceBillType = ds2.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oEmpDetail.HSourceBillNo = ds2.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oEmpDetail.HRelationQty = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HRelationQty"]);
                    oEmpDetail.HRelationMoney = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HRelationMoney"]);
                    oEmpDetail.HCloseMan = ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HCloseMan"]);
                    oEmpDetail.HCloseType = ClsPub.isBool(ds2.Tables[0].Rows[i]["HCloseType"]);
                    oEmpDetail.HEntryCloseDate = ClsPub.isDate(ds2.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oEmpDetail.HRemark = ds2.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    oEmpDetail.HEmpID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HEmpID"]);
                    // HMoney is each employee's amount, read as stored. It is not checked against
                    // the header's HSumMoney.
                    oEmpDetail.HMoney = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HMoney"]);


                   // Rows are added in HEntryID order, as the query sorts them.
                   DetailEmpColl.Add(oEmpDetail);
                }
               


                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception  ex)
            {
                // sReturn is filled before the rethrow so that a caller who catches the exception
                // can still show the message.
                sReturn = ex.Message;
                throw ex;
            }

        }
    }
}
