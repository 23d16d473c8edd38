/*
 * Maintains Gy_SourceShift rows, each pairing an HSourceID with an HWorkShiftID over a date range
 * with a stop flag, with DetailColl holding the rows to save or the rows last read. AddNew inserts
 * DetailColl in one transaction; ModifyByID first calls the inherited DeleteByID and then inserts
 * the same way. ShowBill reloads DetailColl by HItemID, and CheckBill and AbandonCheck set or
 * clear the checker fields.
 */
using System.Data;
using Pub_Class;
using System;
using SQLHelper;
using System.Collections.Generic;
using Model;
using DBUtility;

namespace DAL
{
    public class ClsGy_SourceShift_Ctl:ClsGy_Base_Ctl
    {
        /// <summary>
        /// Connection shared by every statement and transaction in this class.
        /// </summary>
        ClsCN oCn = new ClsCN();
        public string HOldNumber;
        public List<ClsGy_SourceShift_Model> DetailColl = new List<ClsGy_SourceShift_Model>();
        public ClsGy_SourceShift_Ctl(){
            MvarItemKey="Gy_SourceShift";
            MvarReportTitle="工序工价资料";
        }

        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        /// <summary>
        /// Clears HChecker and HCheckDate on every row with this HItemID; on error returns false
        /// with the message.
        /// </summary>
        public bool AbandonCheck(long lngBillKey, ref string sReturn)
        {
            try
            {
                oCn.RunProc(" Update " + "Gy_SourceShift" + " set HChecker='',HCheckDate=null Where HItemID=" + lngBillKey.ToString());
                sReturn = "";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Besides stamping the current user and server date, sets HStopflag to 0, so checking a
        /// row also clears its stop flag.
        /// </summary>
        public bool CheckBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                oCn.RunProc(" Update " + "Gy_SourceShift" + " set HStopflag=0,HChecker='" + SqlText(ClsPub.CurUserName) + "',HCheckDate='"+ClsPub.GetServerDate(-1)+"' Where HItemID=" + lngBillKey.ToString());
                sReturn = "";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// If any insert throws, the rollback discards the rows already inserted and the exception
        /// is rethrown; an empty DetailColl commits and returns true.
        /// </summary>
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                for (int i = 0; i < DetailColl.Count; i++){
                    // ToShortDateString drops the time part and formats the date with the current
                    // culture's short pattern. HMaker is always the current user and HMakeDate the
                    // server's getdate(), whatever the model holds.
                    oCn.RunProc("Insert into " + MvarItemKey + "  (HSourceID,HWorkShiftID,HBeginDate,HEndDate,HStopflag,HRemark,HMaker,HMakeDate) values(" + DetailColl[i].HSourceID.ToString() + "," + DetailColl[i].HWorkShiftID.ToString() + ",'" + DetailColl[i].HBeginDate.ToShortDateString() + "','" + DetailColl[i].HEndDate.ToShortDateString() + "'," + Convert.ToString(DetailColl[i].HStopflag ? 1 : 0) + ",'" + SqlText(DetailColl[i].HRemark) + "','" + SqlText(ClsPub.CurUserName) + "',getdate() ) ");

              }

                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                oCn.RollBack();
                throw (ex);
            }
        }

        /// <summary>
        /// Calls the inherited DeleteByID, then inserts each DetailColl entry; with an empty list
        /// nothing is inserted back.
        /// </summary>
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                base.DeleteByID(sItemID);
                for (int i = 0; i < DetailColl.Count; i++){
                    oCn.RunProc("Insert into " + MvarItemKey + "  (HSourceID,HWorkShiftID,HBeginDate,HEndDate,HStopflag,HRemark,HMaker,HMakeDate) values(" + DetailColl[i].HSourceID.ToString() + "," + DetailColl[i].HWorkShiftID.ToString() + ",'" + DetailColl[i].HBeginDate.ToShortDateString() + "','" + DetailColl[i].HEndDate.ToShortDateString() + "'," + Convert.ToString(DetailColl[i].HStopflag ? 1 : 0) + ",'" + SqlText(DetailColl[i].HRemark) + "','" + SqlText(ClsPub.CurUserName) + "',getdate() ) ");

                }
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                oCn.RollBack();
                throw (ex);
            }
        }

        /// <summary>
        /// Rebuilds DetailColl from every row with this HItemID; no match gives an empty list and
        /// still returns true, and errors return false instead of throwing.
        /// </summary>
        public bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet ods = new DataSet();
                ods = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HitemID=" + lngBillKey.ToString(), MvarItemKey);
                DetailColl.Clear();
                for (int n = 0; n < ods.Tables[0].Rows.Count; n++)
                {
                    ClsGy_SourceShift_Model omodel = new ClsGy_SourceShift_Model();
                    omodel.HSourceID = ClsPub.isLong(ods.Tables[0].Rows[n]["HSourceID"]);
                    omodel.HWorkShiftID = ClsPub.isLong(ods.Tables[0].Rows[n]["HWorkShiftID"]);
                    omodel.HSourceID = ClsPub.isLong(ods.Tables[0].Rows[n]["HSourceID"]);
                    omodel.HBeginDate = ClsPub.isDate(ods.Tables[0].Rows[n]["HBeginDate"]);
                    omodel.HEndDate = ClsPub.isDate(ods.Tables[0].Rows[n]["HEndDate"]);
                    omodel.HRemark = ClsPub.isStrNull(ods.Tables[0].Rows[n]["HRemark"]);
                    omodel.HMaker = ClsPub.isStrNull(ods.Tables[0].Rows[n]["HMaker"]);
                    omodel.HMakeDate = ClsPub.isDate(ods.Tables[0].Rows[n]["HMakeDate"]);
                    omodel.HChecker = ClsPub.isStrNull(ods.Tables[0].Rows[n]["HChecker"]);
                    omodel.HCheckDate = ClsPub.isDate(ods.Tables[0].Rows[n]["HCheckDate"]);
                    omodel.HStopflag = ClsPub.isBool(ods.Tables[0].Rows[n]["HStopflag"]);
                    DetailColl.Add(omodel);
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
    }
}
