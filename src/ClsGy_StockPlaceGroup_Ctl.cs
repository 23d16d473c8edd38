/*
 * Writes stock-place group records to the Gy_StockPlaceGroup table from the public oModel,
 * including the HWHID link. AddNew and ModifyByID each run inside a transaction on the private
 * oCn. They write the row, then set HEndflag=0 on the row named by HParentID, and roll back and
 * rethrow on any exception. ModifyByID also runs h_p_Gy_UpdateNumber with the new number and
 * HOldNumber, so HOldNumber must hold the number from before the edit. HavParentCode reports
 * whether another active group already uses a number.
 */
using System;
using System.Data;
using SQLHelper;
using Pub_Class;
using Model;
using DBUtility;

namespace DAL
{
    public class ClsGy_StockPlaceGroup_Ctl : ClsGy_Base_Ctl
    {
        private ClsCN oCn = new ClsCN();
        public ClsGy_StockPlaceGroup_Model oModel = new ClsGy_StockPlaceGroup_Model();
        /// <summary>
        /// Read only by ModifyByID; it is never set in this class, so the caller must assign it
        /// before an edit.
        /// </summary>
        public string HOldNumber;

        public ClsGy_StockPlaceGroup_Ctl()
        {
            MvarItemKey = "Gy_StockPlaceGroup";
            MvarReportTitle = "仓位组设置";
            oModel = new ClsGy_StockPlaceGroup_Model();
        }

        private static string SqlText(string sValue)
        {
            // Escapes single quotes by doubling them, e.g. Shelf'B becomes Shelf''B; a null value
            // ends up as an empty quoted string.
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // Flags are written as 1 or 0 and HWHID, HParentID and HLevel go in unquoted;
                // HItemID is not in the column list.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HWHID,HRemark)  Values('" + SqlText(oModel.HNumber) + "','" 
                    + SqlText(oModel.HName) + "','" + SqlText(oModel.HHelpCode) + "','" + SqlText(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + "," + oModel.HLevel.ToString() + "," + 
                    Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag ? 1 : 0) + "," +
                    oModel.HWHID.ToString() + ",'" + SqlText(oModel.HRemark) + "')", ref ClsPub.sExeReturnInfo);
                //将父节点下的结束标志为改为否
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // The rollback precedes the rethrow so the insert is not kept when the parent
                // update fails.
                oCn.RollBack();
                throw (ex);
            }
        }

        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                // sItemID chooses the row, so oModel.HItemID plays no part here even if
                // HavParentCode has changed it.
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlText(oModel.HNumber) + "',HName='" + SqlText(oModel.HName) + "',HShortNumber='" + SqlText(oModel.HShortNumber) + 
                    "',HHelpCode='" + SqlText(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() + 
                             ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) + 
                             ",HWHID=" + oModel.HWHID.ToString() + 
                             ",HRemark= '" + SqlText(oModel.HRemark) + "' Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);
                // Each number gets a trailing dot, e.g. new G02 and old G01 become 'G02.' and
                // 'G01.'; if HOldNumber is null the old value is just '.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(oModel.HNumber) + ".','" + SqlText(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                //将父节点下的结束标志为改为否
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                oCn.RollBack();
                throw (ex);
            }
        }

        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                // Counts only rows with HStopflag=0 and skips sItemID itself; for a new record, an
                // ID that matches no row, such as 0, makes every active row eligible.
                DataSet oDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID.ToString(), MvarItemKey, ref ClsPub.sExeReturnInfo);
                // No rows means the number is unused; on a match, oModel.HItemID is overwritten
                // with the first matching row's ID.
                if (oDs.Tables[0].Rows.Count == 0)
                {
                    return false;
                }

                //如果找到，则记录相关数据信息
                oModel.HItemID = Convert.ToInt64(oDs.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception ex)
            {
                throw (ex);
            }
        }
    }
}
