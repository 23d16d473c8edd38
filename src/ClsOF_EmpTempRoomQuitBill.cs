/*
 * Loads a temporary check-in request bill from the database into memory. It reads one header row
 * from OF_EmpTempRoomRequestBillMain and its detail rows from OF_EmpTempRoomRequestBillSub, both
 * matched on HInterID. The constructor fills the inherited table keys, report title and bill type
 * codes. ShowBill then fills the public omodel header and the DetailColl list, which callers read
 * after a successful call. Each call overwrites the header fields and rebuilds the list, so one
 * instance holds one bill at a time.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Collections.Generic;

using Pub_Class;

namespace DAL
{
    /// <summary>
    /// 临时入住退房表
    /// </summary>
    public class ClsOF_EmpTempRoomQuitBill : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the bill most recently loaded by ShowBill. The same instance is reused, so
        /// each load overwrites its fields instead of creating a new object.
        /// </summary>
        public Model.ClsOF_EmpTempRoomQuitBillMain omodel = new Model.ClsOF_EmpTempRoomQuitBillMain();

        /// <summary>
        /// Detail lines of the loaded bill in HEntryID order; ShowBill clears and refills this
        /// list.
        /// </summary>
        public List<Model.ClsOF_EmpTempRoomQuitBillSub> DetailColl = new List<Model.ClsOF_EmpTempRoomQuitBillSub>();

        public ClsOF_EmpTempRoomQuitBill()
        {

            // Only one detail table is used by this bill, so the three further sub-table keys are
            // set to empty strings.
            MvarItemKeySub = "OF_EmpTempRoomQuitBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";

            MvarItemKey = "OF_EmpTempRoomQuitBillMain";
            MvarReportTitle = "临时入住退房表";

            // BillType and HBillSubType are given the same code, 7823.
            BillType = "7823";
            HBillSubType = "7823";
        }

        ~ClsOF_EmpTempRoomQuitBill()
        {
            // Drops the reference to the detail list when the object is finalized.
            DetailColl = null;
        }

        /// <summary>
        /// Loads the bill whose HInterID equals lngBillKey. It returns false with a message when no
        /// header row exists, and true once the header and details are loaded. On any exception,
        /// sReturn receives the exception message and the exception is rethrown.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                //显示主表内容
                DataSet MyDataSet = oCn.RunProcReturn("Select * from OF_EmpTempRoomQuitBillMain Where HInterID=" + lngBillKey.ToString(), "OF_EmpTempRoomQuitBillMain");
                // Only the first row of the result is read. With zero rows the detail query never
                // runs, so omodel and DetailColl keep whatever an earlier call left in them.
                if (MyDataSet.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Numeric, date and boolean columns pass through the ClsPub converters, and most
                // text columns use ToString().Trim(). Audit columns such as HBackDate, HCheckDate
                // and HMakeDate are kept as trimmed strings, not converted to dates.
                omodel.HYear = ClsPub.isLong(MyDataSet.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(MyDataSet.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(MyDataSet.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(MyDataSet.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(MyDataSet.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(MyDataSet.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = MyDataSet.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(MyDataSet.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(MyDataSet.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(MyDataSet.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(MyDataSet.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = MyDataSet.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = MyDataSet.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = MyDataSet.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = MyDataSet.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = MyDataSet.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = MyDataSet.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = MyDataSet.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = MyDataSet.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = MyDataSet.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = MyDataSet.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = MyDataSet.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(MyDataSet.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = MyDataSet.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = MyDataSet.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HManagerID = ClsPub.isLong(MyDataSet.Tables[0].Rows[0]["HManagerID"]);
                omodel.HKeepID = ClsPub.isLong(MyDataSet.Tables[0].Rows[0]["HKeepID"]);
                omodel.HRequestNote = MyDataSet.Tables[0].Rows[0]["HRequestNote"].ToString().Trim();
                omodel.HMainSourceBillType = ClsPub.isStrNull(MyDataSet.Tables[0].Rows[0]["HMainSourceBillType"]);
                omodel.HMainSourceInterID = ClsPub.isLong(MyDataSet.Tables[0].Rows[0]["HMainSourceInterID"]);
                omodel.HMainSourceEntryID = ClsPub.isLong(MyDataSet.Tables[0].Rows[0]["HMainSourceEntryID"]);
                omodel.HMainSourceBillNo = ClsPub.isStrNull(MyDataSet.Tables[0].Rows[0]["HMainSourceBillNo"]);

                //显示子表内容
                DataSet sDataSet = oCn.RunProcReturn("Select * from OF_EmpTempRoomQuitBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "OF_EmpTempRoomQuitBillSub");
                // Clearing first keeps lines of a previously loaded bill out of the list. A bill
                // with no detail rows leaves the list empty, and the call still succeeds.
                DetailColl.Clear();
                for (int i = 0; i < sDataSet.Tables[0].Rows.Count; i++)
                {
                    // A fresh model per row, so every list entry is a separate object.
                    Model.ClsOF_EmpTempRoomQuitBillSub m = new Model.ClsOF_EmpTempRoomQuitBillSub();
                    m.HInterID = ClsPub.isLong(sDataSet.Tables[0].Rows[i]["HInterID"]);
                    m.HEntryID = ClsPub.isLong(sDataSet.Tables[0].Rows[i]["HEntryID"]);
                    m.HSourceInterID = ClsPub.isLong(sDataSet.Tables[0].Rows[i]["HSourceInterID"]);
                    m.HSourceEntryID = ClsPub.isLong(sDataSet.Tables[0].Rows[i]["HSourceEntryID"]);
                    m.HSourceBillType = sDataSet.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    m.HSourceBillNo = sDataSet.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    m.HRelationQty = ClsPub.isDoule(sDataSet.Tables[0].Rows[i]["HRelationQty"]);
                    m.HRelationMoney = ClsPub.isDoule(sDataSet.Tables[0].Rows[i]["HRelationMoney"]);
                    m.HCloseMan = ClsPub.isStrNull(sDataSet.Tables[0].Rows[i]["HCloseMan"]);
                    m.HCloseType = ClsPub.isBool(sDataSet.Tables[0].Rows[i]["HCloseType"]);
                    m.HEntryCloseDate = ClsPub.isDate(sDataSet.Tables[0].Rows[i]["HEntryCloseDate"]);
                    m.HRemark = sDataSet.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    m.HEmpName = sDataSet.Tables[0].Rows[i]["HEmpName"].ToString().Trim();
                    m.HCompName = sDataSet.Tables[0].Rows[i]["HCompName"].ToString().Trim();
                    m.HLinkPhone = sDataSet.Tables[0].Rows[i]["HLinkPhone"].ToString().Trim();
                    // In this check-out bill HDeptID is read per detail line, whereas the request
                    // bill reads it from the header.
                    m.HDeptID = ClsPub.isLong(sDataSet.Tables[0].Rows[i]["HDeptID"]);
                    m.HBuildingID = ClsPub.isLong(sDataSet.Tables[0].Rows[i]["HBuildingID"]);
                    m.HHouseTypeID = ClsPub.isLong(sDataSet.Tables[0].Rows[i]["HHouseTypeID"]);
                    m.HDormID = ClsPub.isLong(sDataSet.Tables[0].Rows[i]["HDormID"]);
                    DetailColl.Add(m);
                }

                // Reached only when the header row exists, even if no detail rows were found.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // The message is stored before rethrowing, so a caller that catches the exception
                // can still read sReturn.
                sReturn = ex.Message;
                throw ex;
            }
        }

    }
}
