/*
 * Writes Gy_WorkCenter rows from the public oModel field and keeps the parent's leaf flag in step.
 * AddNew inserts the model as a new row, and ModifyByID overwrites the row with the given ID and
 * then calls h_p_Gy_UpdateNumber with the new and old numbers. Each runs its statements on oCn
 * inside one transaction, commits at the end, and on any exception rolls back and rethrows. Both
 * finish by clearing HEndflag on the row named by HParentID. Callers fill oModel first, and for
 * ModifyByID they also set HOldNumber.
 */
using System;
using System.Linq;
using SQLHelper;
using Model;
using System.Data;
using System.Data.SqlClient;
using Pub_Class;

namespace DAL
{
    public class ClsGy_WorkCenter_Ctl : DBUtility.ClsGy_Base_Ctl
    {
       
        /// <summary>
        /// Number the row had before editing. ModifyByID passes it to h_p_Gy_UpdateNumber next to
        /// the new number, so set it before calling ModifyByID.
        /// </summary>
        public string HOldNumber;
 

        SQLHelper.ClsCN oCn = new ClsCN();

        private static string SqlStr(object value)
        {
            return value == null ? "" : value.ToString().Replace("'", "''");
        }

        /// <summary>
        /// Source of every column AddNew and ModifyByID write. HavParentCode overwrites its HItemID
        /// with the matched row's ID.
        /// </summary>
        public ClsGy_WorkCenter_Model oModel = new Model.ClsGy_WorkCenter_Model();
        public ClsGy_WorkCenter_Ctl()
           
		{
            MvarItemKey = "Gy_WorkCenter";
            MvarReportTitle = "工作中心设置";
            oModel = new Model.ClsGy_WorkCenter_Model();
        }
        public override bool AddNew()
        {

            try
            {
                oCn.BeginTran();
                // Text fields go through SqlStr inside quotes. Numbers are written unquoted via
                // ToString, and booleans are written as 1 or 0. The model's HBarCode is stored in
                // the HBarCodeForBase column.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber," +
                                               "HParentID,HDeptNumber,HWorkTimes,HQty,HLevel,HEndFlag,HStopflag,HRemark,HDeptID,"+
                                               "HBarCodeForBase,HProcID,HDayMoney) "+
                                 " Values('" + SqlStr(oModel.HNumber) + "','" + SqlStr(oModel.HName) + "','" + SqlStr(oModel.HHelpCode) + "','" + SqlStr(oModel.HShortNumber) + "',"+
                                              oModel.HParentID.ToString() + ",'"+SqlStr(this.oModel.HDeptNumber)+"',"+this.oModel.HWorkTimes.ToString()+","+
                                              this.oModel.HQty.ToString()+","+
                                              oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'"+ SqlStr(oModel.HRemark) + "',"+this.oModel.HDeptID.ToString()+",'"+SqlStr(this.oModel.HBarCode)+"',"+this.oModel.HProcID.ToString()+","+
                                              this.oModel.HDayMoney.ToString()+")", ref ClsPub.sExeReturnInfo);
                //更新上级为 非末级
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                // Reached only after both the insert and the parent update succeed, so the new row
                // and its parent's non-leaf flag are saved together.
                oCn.Commit();
                return true;
            }
            catch (Exception err)
            {

                // Undoes whichever statements already ran in this transaction, then passes the
                // exception on to the caller.
                oCn.RollBack();

                throw err;

            }
        }
        public override bool ModifyByID(Int64 sItemID)
        {
            try
            {
                oCn.BeginTran();
                // Every column is overwritten from oModel, so a field left unset on the model
                // replaces the stored value. The row is chosen by sItemID, not oModel.HItemID. The
                // next call passes both numbers with a trailing period, e.g. 0102 and 0101 become
                // '0102.' and '0101.'.
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlStr(oModel.HNumber) + "',HName='" + SqlStr(oModel.HName) +
                            "',HShortNumber='" + SqlStr(oModel.HShortNumber) +
                            "',HHelpCode='" + SqlStr(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() +
                            ",HDeptID=" + this.oModel.HDeptID.ToString() + 
                            ",HQty=" + this.oModel.HQty.ToString() +
                            ",HWorkTimes=" + this.oModel.HWorkTimes.ToString() +
                            ",HDeptNumber='" + SqlStr(this.oModel.HDeptNumber) +
                              "',HBarCodeForBase='" + SqlStr(this.oModel.HBarCode) +
                              "',HProcID=" + this.oModel.HProcID.ToString() +
                              ",HDayMoney=" + this.oModel.HDayMoney.ToString() +
                              ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ",HStopflag=" +
                              Convert.ToString(oModel.HStopflag ? 1 : 0) + ",HRemark= '" + SqlStr(oModel.HRemark) + "' Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);
                //在更新编号体系
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlStr(oModel.HNumber) + ".','"+SqlStr(HOldNumber)+".'", ref ClsPub.sExeReturnInfo);

                //更新上级为 非末级
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                // The row update, the number update and the parent flag commit as one unit, so a
                // failure in h_p_Gy_UpdateNumber also undoes the row update.
                oCn.Commit();
                return true;
            }
            catch (Exception err)
            {
                oCn.RollBack();
                throw err;

            }

        }
        /// <summary>
        /// Returns true when an active row other than sItemID has the number sCode. Example: sCode
        /// '01' with sItemID 7, where active row 3 is numbered '01', returns true. Excluding
        /// sItemID keeps a row being edited from matching itself.
        /// </summary>
        public override bool HavParentCode(string sCode, Int64 sItemID)
        {
            DataSet Ds = new DataSet();
            try
            {
                Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlStr(sCode) + "' and HItemID<>" + sItemID.ToString(), MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;
                // Only the first match is kept, and writing it over oModel.HItemID replaces the
                // model's own ID after a true return.
                oModel.HItemID = Convert.ToInt64(Ds.Tables[0].Rows[0]["HItemID"]);
                return true;

            }
            catch (Exception err)
            {
                throw err;

            }
        }
    }
}
