/*
 * Loads one employee change bill into public fields and marks a bill as checked. ShowBill reads
 * the single header row from HR_EmpChangeBillMain that matches HInterID into omodel. It then
 * rebuilds DetailColl from that bill's HR_EmpChangeBillSub rows in HEntryID order, so callers
 * should read both fields only after it returns true. CheckBill writes the checker and check date
 * on the header, then runs h_p_Gy_Employee_Update for the same bill key. When a database call
 * fails, both methods put the error text in sReturn and rethrow.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Pub_Class;
using SQLHelper;
using System.Data.SqlClient;
using System.Data.OleDb;
using Model;


namespace DAL
{
    public class ClsHR_EmpChangeBill : DBUtility.ClsXt_BaseBill
    {
        
        /// <summary>
        /// Header of the bill last loaded by ShowBill. The same instance is reused and overwritten
        /// on each call.
        /// </summary>
        public ClsHR_EmpChangeBillMain omodel = new ClsHR_EmpChangeBillMain();
        
        /// <summary>
        /// Lines of the bill last loaded by ShowBill, one entry per HR_EmpChangeBillSub row
        /// carrying that bill's HInterID.
        /// </summary>
        public List<ClsHR_EmpChangeBillSub> DetailColl = new List<ClsHR_EmpChangeBillSub>();

        public ClsHR_EmpChangeBill()
            : base()
        {
            // The header table goes in MvarItemKey and the line table in MvarItemKeySub. The other
            // three sub keys are left empty, so only one line table is named for this bill.
            MvarItemKeySub = "HR_EmpChangeBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "HR_EmpChangeBillMain";
            MvarReportTitle = "人员异动表";
            // BillType and HBillSubType are both given the same code.
            BillType = "2310";
            HBillSubType = "2310";
        }



        ~ClsHR_EmpChangeBill()
        {
            DetailColl = null;
        }


        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet ds = new DataSet();


                //主表
                ds = ((ClsSqlHelper)oCn).RunProcReturn("Select * from HR_EmpChangeBillMain Where HInterID=" + lngBillKey.ToString(), "HR_EmpChangeBillMain");
                // When no header matches, the method returns false before any field or line is
                // touched. omodel and DetailColl then still hold the previous bill's data, and
                // nothing is thrown.
                if (ds.Tables[0].Rows.Count == 0) { sReturn = "单据未找到！"; return false; }

                omodel.HYear = ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = ds.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(ds.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckFlowID"]);

                // The date and user columns in this block are kept as trimmed strings. ToString on
                // a DBNull yields an empty string, so an unset date arrives as "".
                omodel.HRemark = ds.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = ds.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = ds.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = ds.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = ds.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = ds.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = ds.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = ds.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = ds.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = ds.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = ds.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(ds.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = ds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = ds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                omodel.HDeptID = ClsPub.isLong(ds.Tables[0].Rows[0]["HDeptID"]);
                omodel.HExplanation = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HInnerBillNo"]);




                //明细表
                ds = ((ClsSqlHelper)oCn).RunProcReturn("Select * from HR_EmpChangeBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "HR_EmpChangeBillSub");
                // The line query runs before this clear. If that query throws, omodel already
                // holds the new header while DetailColl still holds the old lines. Rows are added
                // in HEntryID order: entries stored as 3, 1, 2 come out as 1, 2, 3.
                DetailColl.Clear();
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    ClsHR_EmpChangeBillSub defectlevelDetail = new ClsHR_EmpChangeBillSub();

                    defectlevelDetail.HInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HInterID"]);
                    defectlevelDetail.HEntryID = ClsPub.isLong(ds.Tables[0].Rows[i]["HEntryID"]);
                    defectlevelDetail.HSourceInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSourceInterID"]);
                    defectlevelDetail.HSourceEntryID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSourceEntryID"]);
                    defectlevelDetail.HSourceBillType = ds.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    defectlevelDetail.HSourceBillNo = ds.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    defectlevelDetail.HRelationQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HRelationQty"]);
                    defectlevelDetail.HRelationMoney = ClsPub.isDoule(ds.Tables[0].Rows[i]["HRelationMoney"]);

                    defectlevelDetail.HCloseMan = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HCloseMan"]);
                    defectlevelDetail.HCloseType = ClsPub.isBool(ds.Tables[0].Rows[i]["HCloseType"]);
                    defectlevelDetail.HEntryCloseDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HEntryCloseDate"]);
                    defectlevelDetail.HRemark = ds.Tables[0].Rows[i]["HRemark"].ToString().Trim();

                    // Each line keeps the employee together with paired old and new IDs for
                    // department, group and post.
                    defectlevelDetail.HEmpID = ClsPub.isLong(ds.Tables[0].Rows[i]["HEmpID"]);
                    defectlevelDetail.HOldDeptID = ClsPub.isLong(ds.Tables[0].Rows[i]["HOldDeptID"]);
                    defectlevelDetail.HDeptID = ClsPub.isLong(ds.Tables[0].Rows[i]["HDeptID"]);
                    defectlevelDetail.HOldGroupID = ClsPub.isLong(ds.Tables[0].Rows[i]["HOldGroupID"]);
                    defectlevelDetail.HGroupID = ClsPub.isLong(ds.Tables[0].Rows[i]["HGroupID"]);
                    defectlevelDetail.HOldPostID = ClsPub.isLong(ds.Tables[0].Rows[i]["HOldPostID"]);
                    defectlevelDetail.HPostID = ClsPub.isLong(ds.Tables[0].Rows[i]["HPostID"]);
                    defectlevelDetail.HReason = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HReason"]);

                    DetailColl.Add(defectlevelDetail);
                }

                sReturn = "显示单据成功！";
                return true;
            }

            catch (Exception err)
            {
                // Because sReturn is a ref argument, the caller's variable holds the message even
                // though the call ends in an exception rather than a return.
                sReturn = err.Message;
                throw err;
            }


        }




        public bool CheckBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // The user name is written inside single quotes, with each quote doubled and a
                // null name written as an empty string. The header update runs before the
                // procedure call, and no transaction is begun in this method.
                string SCheck = ClsPub.CurUserName;
                string SCheck2 = ClsPub.GetServerDate(-1);
                ((ClsSqlHelper)oCn).RunProc(" Update HR_EmpChangeBillMain set HChecker='" + (SCheck ?? "").Replace("'", "''") + "',HCheckDate='" + SCheck2 + "' Where HInterID=" + lngBillKey.ToString());
              ((ClsSqlHelper)oCn).RunProc("exec h_p_Gy_Employee_Update " + lngBillKey.ToString());

                sReturn = "";



                return true;
            }
            catch (Exception err)
            {
                sReturn = err.Message;
                throw err;
            }


        }








    }




}
