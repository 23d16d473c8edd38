/*
 * Loads and completes an employee dimission bill whose type and subtype are both 2311. ShowBill
 * reads the HR_EmpDimissionBillMain header into omodel and the HR_EmpDimissionBillSub rows into
 * DetailColl. DimissionBill passes the bill key to h_p_Gy_Employee_DimissionUpdate. On failure
 * both methods put the message in sReturn and rethrow, so callers must catch exceptions rather
 * than rely on false, which comes back only when ShowBill finds no header.
 */
using System;
using System.Collections.Generic;
using Pub_Class;
using System.Data;
using Model;
namespace DAL
{
    public class ClsHR_EmpDimissionBill : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// Header model reused by every ShowBill call on this instance.
        /// </summary>
        public ClsHR_EmpDimissionBillMain omodel = new ClsHR_EmpDimissionBillMain();

        /// <summary>
        /// Detail rows of the loaded bill, rebuilt on each successful ShowBill.
        /// </summary>
        public List<ClsHR_EmpDimissionBillSub> DetailColl = new List<ClsHR_EmpDimissionBillSub>();
        public ClsHR_EmpDimissionBill()
        {
            MvarItemKeySub = "HR_EmpDimissionBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "HR_EmpDimissionBillMain";
            MvarReportTitle = "离职申请";
            BillType = "2311";
            // Subtype is set to the same code as the bill type.
            HBillSubType = "2311";
        }
        ~ClsHR_EmpDimissionBill()
        {
            DetailColl = null;
        }
        public override bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet oDs = new DataSet();
                oDs = oCn.RunProcReturn("Select * from HR_EmpDimissionBillMain Where HInterID=" + lngBillKey.ToString(), "HR_EmpDimissionBillMain");
                // A missing header returns false before the detail query, leaving omodel and
                // DetailColl as an earlier load left them.
                if (oDs.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Numeric, date and flag fields go through ClsPub converters, while audit names
                // and dates are kept as trimmed text, where DBNull reads as an empty string.
                omodel.HYear = ClsPub.isLong(oDs.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(oDs.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(oDs.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = oDs.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(oDs.Tables[0].Rows[0]["HBillStatus"]);
                // These three IDs carry the bill's place in its check flow: the current step, the
                // next step and the flow itself.
                omodel.HCheckItemNowID  = ClsPub.isLong(oDs.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = oDs.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = oDs.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = oDs.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = oDs.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = oDs.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = oDs.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = oDs.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = oDs.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = oDs.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = oDs.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = oDs.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(oDs.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = oDs.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = oDs.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                // The dimission details below are read through ClsPub.isStrNull, isLong and
                // isDate, not through ToString.
                omodel.HDimissionType = ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HDimissionType"]);
                omodel.HDeptID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HDeptID"]);
                omodel.HEmpID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HEmpID"]);
                omodel.HInComDate = ClsPub.isDate(oDs.Tables[0].Rows[0]["HInComDate"]);
                omodel.HPostID= ClsPub.isLong(oDs.Tables[0].Rows[0]["HPostID"]);
                omodel.HBlighty = ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HBlighty"]);
                omodel.HDimissionDate = ClsPub.isDate(oDs.Tables[0].Rows[0]["HDimissionDate"]);
                omodel.HExplanation = ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HExplanation"]);
                omodel.HDeptAdvice = ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HDeptAdvice"]);
                omodel.HAssManagerAdvice = ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HAssManagerAdvice"]);
                omodel.HGManagerAdvice = ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HGManagerAdvice"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HInnerBillNo"]);
                DataSet oDs1 = new DataSet();
                // Entries are read in HEntryID order, so DetailColl matches the entry numbering.
                oDs1 = oCn.RunProcReturn("Select * from HR_EmpDimissionBillSub Where HInterID=" + lngBillKey.ToString()+" order by HEntryID ", "HR_EmpDimissionBillSub");
                DetailColl.Clear();
                for (int i = 0; i < oDs1.Tables[0].Rows.Count; i++)
                {
                    ClsHR_EmpDimissionBillSub omodel1 = new ClsHR_EmpDimissionBillSub();
                    omodel1.HInterID = ClsPub.isLong(oDs1.Tables[0].Rows[i]["HInterID"]);
                    omodel1.HEntryID= ClsPub.isLong(oDs1.Tables[0].Rows[i]["HEntryID"]);
                    // The source fields link each entry back to the bill line it came from by
                    // interior ID, entry ID, bill type and bill number.
                    omodel1.HSourceInterID = ClsPub.isLong(oDs1.Tables[0].Rows[i]["HSourceInterID"]);
                    omodel1.HSourceEntryID = ClsPub.isLong(oDs1.Tables[0].Rows[i]["HSourceEntryID"]);
                    omodel1.HSourceBillType = oDs1.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    omodel1.HSourceBillNo = oDs1.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    // Quantity and money are read with ClsPub.isDoule.
                    omodel1.HRelationQty  = ClsPub.isDoule(oDs1.Tables[0].Rows[i]["HRelationQty"]);
                    omodel1.HRelationMoney  = ClsPub.isDoule(oDs1.Tables[0].Rows[i]["HRelationMoney"]);
                    omodel1.HCloseMan   = ClsPub.isStrNull(oDs1.Tables[0].Rows[i]["HCloseMan"]);
                    omodel1.HCloseType  = ClsPub.isBool(oDs1.Tables[0].Rows[i]["HCloseType"]);
                    omodel1.HEntryCloseDate  =ClsPub.isDate(oDs1.Tables[0].Rows[i]["HEntryCloseDate"]);                   
                    omodel1.HRemark   = oDs1.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                  
                    DetailColl.Add(omodel1);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                // The message is set before the rethrow, so it is visible through the ref
                // parameter as well as in the exception.
                throw ex;

            }
        }


        public bool DimissionBill(Int64 lngBillKey, ref string sReturn)
        {


            try
            {
                // The whole update is left to the stored procedure, which receives only the bill
                // key.
                oCn.RunProc("exec h_p_Gy_Employee_DimissionUpdate " + lngBillKey.ToString());
                sReturn = "";
                return true;

            }
            catch (Exception ex)
            {
                // The failure message goes to sReturn, and the exception is still rethrown to the
                // caller.
                sReturn = ex.Message;
             
                throw ex;
            }



        }
    }
}
