/*
 * Writes stock-in type records to the Gy_StockInStyle table from the public oModel, with the same
 * insert, edit and duplicate-number flow as the other setup controllers but only the hierarchy,
 * flag and remark columns. AddNew and ModifyByID run their statements in one transaction on a
 * shared connection. Any failure rolls that transaction back and rethrows. HOldNumber must be set
 * before ModifyByID. HavParentCode reports another active record with the same number through
 * oModel.HItemID.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Pub_Class;
using System.Windows.Forms;
using DBUtility;

namespace DAL
{
    public class ClsGy_StockInStyle_Ctl : ClsGy_Base_Ctl
    {
        /// <summary>
        /// All statements, including the transaction calls, go through this one connection.
        /// </summary>
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public Model.ClsGy_StockInStyle_Model oModel = new Model.ClsGy_StockInStyle_Model();
        /// <summary>
        /// Previous number; ModifyByID passes it to h_p_Gy_UpdateNumber, so set it before calling.
        /// </summary>
        public string HOldNumber;
        public ClsGy_StockInStyle_Ctl()
        {
            MvarItemKey = "Gy_StockInStyle";
            MvarReportTitle = "入库类型设置";
            oModel = new Model.ClsGy_StockInStyle_Model();
        }

        /// <summary>
        /// Doubling single quotes keeps text inside its SQL literal; a null value becomes ''.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? sValue : sValue.Replace("'", "''");
        }

        override public bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // The nine columns and nine values must stay aligned in order, with the two flags
                // written as 1 or 0.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark) "
                               + " Values('" + SqlText(oModel.HNumber) + "','"
                               + SqlText(oModel.HName) + "','"
                               + SqlText(oModel.HHelpCode) + "','"
                               + SqlText(oModel.HShortNumber) + "',"
                               + oModel.HParentID .ToString()+ ","
                               + oModel.HLevel .ToString()+ ","
                               + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ","
                               + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'"
                               + SqlText(oModel.HRemark) + "')", ref ClsPub.sExeReturnInfo);
                // The parent's HEndflag is cleared in the same transaction, since it now has a
                // child.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID + "", ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception Exp)
            {
                oCn.RollBack();
                throw Exp;
            }
        }

        override public bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                // Overwrites every editable column of row sItemID from oModel; a sItemID with no
                // row changes nothing.
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='"
                    + SqlText(oModel.HNumber) + "',HName='" + SqlText(oModel.HName) + "',HShortNumber='" + SqlText(oModel.HShortNumber) + "',HHelpCode='" + SqlText(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel.ToString()
                    + ",HParentID=" + oModel.HParentID + ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ",HStopflag="
                    + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",HRemark= '" + SqlText(oModel.HRemark) + "' Where HItemID=" + sItemID + "", ref ClsPub.sExeReturnInfo);
                // The new number and HOldNumber each go to the procedure with a period appended,
                // before the commit, so a later failure undoes this too.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(oModel.HNumber) + ".','" + SqlText(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString() + "", ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception Exp)
            {
                oCn.RollBack();
                throw Exp;
            }
        }
        override public bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                DataSet oDS;
                // Returns true only for an active row with this number and an ID other than
                // sItemID. With sCode 02 and sItemID 3, an active row 4 numbered 02 sets
                // oModel.HItemID to 4.
                oDS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID .ToString()+ "", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oDS.Tables[0].Rows.Count == 0)
                    return false;
                oModel.HItemID = Convert.ToInt64(oDS.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception Exp)
            {
                throw Exp;
            }
        }
    }
}
