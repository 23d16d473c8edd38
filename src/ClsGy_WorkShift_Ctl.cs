/*
 * Keeps work shifts as a header row in Gy_WorkShift (held in omodel) and its time slots in
 * Gy_WorkShiftSub (held in DetailColl), both keyed by HInterID. AddBill takes a new ID from
 * ClsPub.CreateBillID and inserts the header and then the slots; ModifyBill updates the header,
 * deletes all slots and reinserts DetailColl; DeleteBill removes the slots and then the header.
 * Each of these runs in one transaction on oCn and reports through sReturn and a bool instead of
 * throwing. ShowBill fills omodel and DetailColl from the database, and isUse checks for slots
 * whose HRelationQty is non-zero.
 */
using System;
using System.Data;
using Pub_Class;
using SQLHelper;
using Model;
using System.Collections.Generic;
using DBUtility;

namespace DAL
{
    public class ClsGy_WorkShift_Ctl : ClsGy_Base_Ctl
    {
        private ClsCN oCn = new ClsCN();
        /// <summary>
        /// Header of the shift being added, edited or shown; AddBill and ModifyBill read it and
        /// ShowBill overwrites its fields.
        /// </summary>
        public ClsGy_WorkShiftMain omodel = new ClsGy_WorkShiftMain();
        //定义一个列表
        public List<ClsGy_WorkShiftSub> DetailColl = new List<ClsGy_WorkShiftSub>();
        public ClsGy_WorkShift_Ctl()
        {
            // Item key passed to ClsPub.CreateBillID when AddBill asks for a new HInterID.
            MvarItemKey = "3701";
            MvarReportTitle = "班次表";
        }

        /// <summary>
        /// Doubles single quotes and maps null to an empty string for use inside quoted SQL
        /// literals.
        /// </summary>
        private static string SqlStr(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        /// <summary>
        /// Runs without opening its own transaction, so it joins whatever transaction the caller
        /// has open on oCn.
        /// </summary>
        public void DeleteBillSub(Int64 lngBillKey)
        {
            string sSql = "Delete From Gy_WorkShiftSub where HInterID=" + lngBillKey.ToString();
            this.oCn.RunProc(sSql);
        }
        public void DeleteBillMain(Int64 lngBillKey)
        {
            string sSql = "Delete From Gy_WorkShift where HInterID=" + lngBillKey.ToString();
            this.oCn.RunProc(sSql);
        }
        /// <summary>
        /// Deletes slots before the header, all in one transaction. Any error rolls back every step
        /// and returns false with the message.
        /// </summary>
        public bool DeleteBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                oCn.BeginTran();
                //删除单据关联关系
                DeleteRelation(ref sReturn,lngBillKey);
                DeleteBillSub(lngBillKey);
                DeleteBillMain(lngBillKey); 
                sReturn = "删除单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                oCn.RollBack();
                return false;
            }
        }
        /// <summary>
        /// A true result means the shift is in use: at least one slot has a non-zero HRelationQty,
        /// and sReturn carries the refusal text. False means either no such slot or a query error;
        /// in the error case sReturn holds the exception message, so callers must look at sReturn
        /// to tell the two apart.
        /// </summary>
        public bool isUse(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet oRelationDs = new DataSet();
                oRelationDs = oCn.RunProcReturn("Select HinterID from Gy_WorkShiftSub Where HInterID="
                    + lngBillKey.ToString() + " and isnull(HRelationQty,0)<>0 ", "Gy_WorkShift");
                if (oRelationDs.Tables[0].Rows.Count != 0)
                {
                    sReturn = "单据已被关联,不能操作！";
                    return true;
                }
                sReturn = "";
                return false;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                return false;
            }
        }
        /// <summary>
        /// Sub rows are reinserted under this.omodel.HInterID, not under lngBillKey. The header's
        /// HInterID must therefore equal lngBillKey (as it does after ShowBill of the same key), or
        /// the slots end up under another ID.
        /// </summary>
        public bool ModifyBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                oCn.BeginTran();
                string sSql = "UpDate Gy_WorkShift set  HNumber='" + SqlStr(this.omodel.HNumber)
                    + "',HName='" + SqlStr(this.omodel.HName)
                    + "',HNote='" + SqlStr(this.omodel.HNote)
                    + "',HDeptID=" + this.omodel.HDeptID.ToString()
                    + ",HWorkTimes=" + this.omodel.HWorkTimes.ToString()
                    + ",HStopflag='" + ClsPub.BoolToString(this.omodel.HStopflag)
                    + "',HRemark='" + SqlStr(this.omodel.HRemark)
                    + "' where HInterID=" + lngBillKey.ToString();
                oCn.RunProc(sSql);
                DeleteRelation(ref sReturn, lngBillKey);
                // All existing slots are removed first, so DetailColl must hold the complete slot
                // list; an empty list leaves the shift with no slots.
                DeleteBillSub(lngBillKey);
                foreach (ClsGy_WorkShiftSub VarOmodel in DetailColl)
                {
                    sSql = "Insert into Gy_WorkShiftSub "
                        + " (HInterID,HEntryID,HSno,HStartDate,HEndDate,HOverDay )"
                        + "values(" + this.omodel.HInterID.ToString() + ","
                        + VarOmodel.HEntryID.ToString() + ","
                        + VarOmodel.HSno.ToString() + ",'"
                        + VarOmodel.HStartDate.ToShortTimeString() + "','"
                        + VarOmodel.HEndDate.ToShortTimeString()   + "',"
                        + Convert.ToString(VarOmodel.HOverDay ? 1 : 0) + ") ";
                    oCn.RunProc(sSql);
                }
                sReturn = "修改单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                oCn.RollBack();
                return false;
            }
        }
        /// <summary>
        /// CreateBillID is called before BeginTran, so an ID is taken even when the inserts later
        /// fail and roll back.
        /// </summary>
        public bool AddBill(ref string sReturn)
        {
            try
            {
                this.omodel.HInterID = ClsPub.CreateBillID(MvarItemKey, ref ClsPub.sExeReturnInfo);
                oCn.BeginTran();
                string sSql = "Insert Into Gy_WorkShift  "
                    + " (HInterID,HNumber,HName,HNote,HDeptID,HWorkTimes,HStopflag,HRemark)  values("
                    + this.omodel.HInterID.ToString() + ",'"
                    + SqlStr(this.omodel.HNumber) + "','"
                    + SqlStr(this.omodel.HName) + "','"
                    + SqlStr(this.omodel.HNote) + "',"
                    + this.omodel.HDeptID.ToString() + ","
                    + this.omodel.HWorkTimes.ToString() + "," 
                    + Convert.ToString(omodel.HStopflag ? 1 : 0) + ",'"
                    + SqlStr(this.omodel.HRemark) + "') ";
                this.oCn.RunProc(sSql);
                foreach (ClsGy_WorkShiftSub VarOmodel in DetailColl)
                {
                    sSql = "Insert into Gy_WorkShiftSub "
                        + " (HInterID,HEntryID,HSno,HStartDate,HEndDate,HOverDay )"
                        + "values(" + this.omodel.HInterID.ToString() + ","
                        + VarOmodel.HEntryID.ToString() + ","
                        + VarOmodel.HSno.ToString() + ",'"
                        + VarOmodel.HStartDate.ToShortTimeString() + "','"
                        + VarOmodel.HEndDate.ToShortTimeString() + "',"
                        + Convert.ToString(VarOmodel.HOverDay ? 1 : 0) + ") ";
                    oCn.RunProc(sSql);
                }
                sReturn = "新增单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                oCn.RollBack();
                return false;
            }
        }
        /// <summary>
        /// Returns false with "not found" when no header row matches. Otherwise it overwrites
        /// omodel's fields from the first header row and rebuilds DetailColl from every slot row
        /// with the same HInterID.
        /// </summary>
        public bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet oD = new DataSet();
                oD = this.oCn.RunProcReturn("Select * from Gy_WorkShift Where HInterID=" + lngBillKey.ToString(), "Gy_WorkShift");
                if (oD.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                this.omodel.HInterID = ClsPub.isLong(oD.Tables[0].Rows[0]["HInterID"].ToString());
                // Text fields are trimmed, so trailing padding from fixed-width columns does not
                // reach the caller.
                this.omodel.HNumber = oD.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                this.omodel.HName = oD.Tables[0].Rows[0]["HName"].ToString().Trim();
                this.omodel.HNote = oD.Tables[0].Rows[0]["HNote"].ToString().Trim();
                this.omodel.HDeptID = ClsPub.isLong(oD.Tables[0].Rows[0]["HDeptID"].ToString());
                this.omodel.HWorkTimes = ClsPub.isDoule(oD.Tables[0].Rows[0]["HWorkTimes"]);
                this.omodel.HStopflag = ClsPub.isBool(oD.Tables[0].Rows[0]["HStopflag"]);
                this.omodel.HRemark = oD.Tables[0].Rows[0]["HRemark"].ToString().Trim();


                DataSet oD1 = oCn.RunProcReturn("Select * from Gy_WorkShiftSub Where HInterID=" + lngBillKey.ToString(),
                    "Gy_WorkShiftSub");

                // Cleared before loading so that slots from a previous bill are not kept.
                DetailColl.Clear();
                ClsGy_WorkShiftSub ooModel;
                for (int i = 0; i < oD1.Tables[0].Rows.Count; i++)
                {
                    ooModel = new ClsGy_WorkShiftSub();
                    ooModel.HInterID = ClsPub.isLong(oD1.Tables[0].Rows[i]["HInterID"].ToString());
                    ooModel.HEntryID = ClsPub.isLong(oD1.Tables[0].Rows[i]["HEntryID"].ToString());
                    ooModel.HSno = ClsPub.isInt(oD1.Tables[0].Rows[i]["HSno"].ToString());
                    ooModel.HStartDate = ClsPub.isDate(oD1.Tables[0].Rows[i]["HStartDate"].ToString());
                    ooModel.HEndDate = ClsPub.isDate(oD1.Tables[0].Rows[i]["HEndDate"].ToString());
                    ooModel.HOverDay = ClsPub.isBool(oD1.Tables[0].Rows[i]["HOverDay"].ToString());
                    

                    DetailColl.Add(ooModel);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                return false;
            }
        }

        public bool IsExistMainID(ref string sReturn, Int64 lngBillKey)
        {
            sReturn = "";
            return false;
        }

        public void DeleteRelation(ref string sReturn,Int64 lngBillKey)
        {
            sReturn = "";
        }
    }
}
