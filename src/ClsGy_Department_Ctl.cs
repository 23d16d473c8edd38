/*
 * Writes department rows to Gy_Department by building SQL text from the public oModel and running
 * it on one ClsCN connection. A caller fills oModel, and also HOldNumber before an edit, then
 * calls AddNew or ModifyByID. Each of these runs its statements in one transaction and commits
 * after the last one. On any exception it rolls back and rethrows. HavParentCode finds another
 * active row that already uses a number.
 */
using System;
using System.Data;
using Pub_Class;
using SQLHelper;

namespace DAL
{
    public class ClsGy_Department_Ctl:DBUtility.ClsGy_Base_Ctl
    {
        //定义对象
        private ClsCN oCn=new ClsCN();
        public Model.ClsGy_Department_Model oModel = new Model.ClsGy_Department_Model();
        /// <summary>
        /// Number the row had before editing; ModifyByID sends it to h_p_Gy_UpdateNumber. If it is
        /// left null, SqlText turns it into an empty string.
        /// </summary>
        public string HOldNumber;
        public ClsGy_Department_Ctl()
        {            
            MvarItemKey = "Gy_Department";
            MvarReportTitle = "部门设置";
            oModel = new Model.ClsGy_Department_Model();
        }

        /// <summary>
        /// Doubles single quotes so a value fits inside a quoted SQL literal, e.g. O'Neil becomes
        /// O''Neil; null becomes an empty string.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // Booleans become 1 or 0 through Convert.ToInt16, and numeric fields are written
                // unquoted.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HEmpID,HBarCodeForBase,HEntityID)"
                           + "  Values('" + SqlText(oModel.HNumber) + "','" + SqlText(oModel.HName) + "','" + SqlText(oModel.HHelpCode) + "','"
                           + SqlText(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + "," + oModel.HLevel.ToString() + ","
                           + Convert.ToString(System.Convert.ToInt16(oModel.HEndFlag)) + "," + Convert.ToString(System.Convert.ToInt16(oModel.HStopflag))
                           + ",'" + SqlText(oModel.HRemark) + "'," + oModel.HEmpID.ToString() + ",'" + SqlText(oModel.HBarCode) + "'," + oModel.HEntityID.ToString() + ")",
                           ref ClsPub.sExeReturnInfo);


                //更新父节点的是否末级为否
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);

                // Commits only after both the insert and the parent's HEndflag=0 update have run.
                // If no row has HItemID equal to HParentID, that update changes nothing.
                oCn.Commit();
                return true;

            }
            catch (Exception e)
            {
                //回滚在提交之前
                oCn.RollBack();
                throw e;
            }
        }
        /// <summary>
        /// Overwrites every editable column of row sItemID from oModel, then calls
        /// h_p_Gy_UpdateNumber and clears HEndflag on the new parent, all in one transaction.
        /// </summary>
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();

                //更新明细专用
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlText(oModel.HNumber) + "',"
                                       + "HName='" + SqlText(oModel.HName) + "',HShortNumber='" + SqlText(oModel.HShortNumber) + "',HHelpCode='" + SqlText(oModel.HHelpCode) + "',"
                                       +"HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString()+ ",HEmpID=" + oModel.HEmpID.ToString()+ ",HBarCodeForBase='" + SqlText(oModel.HBarCode)
                                       +"',HEntityID=" + oModel.HEntityID.ToString()+",HEndflag=" + Convert.ToString(System.Convert.ToInt16(oModel.HEndFlag))
                                       + ",HStopflag=" + Convert.ToString(System.Convert.ToInt16(oModel.HStopflag)) + ",HRemark= '" + SqlText(oModel.HRemark) + "'"
                                       + " Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);


            
                // Both numbers get a trailing dot, so new 01 and old 02 are passed as '01.' and
                // '02.'. This runs inside the transaction, so a throw here also undoes the row
                // update.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(oModel.HNumber) + ".','" + SqlText(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);

                //更新父节点的是否末级为否
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);

                oCn.Commit();
                return true;

            }
            catch (Exception e)
            {
                //回滚在提交之前
                oCn.RollBack();
                throw e;
            }
        }
        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                DataSet ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID.ToString(), MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0)
                    return false;
                                
                // Reached only when another non-stopped row has number sCode. The query has no
                // ORDER BY, so when several rows match, which ID is stored is not fixed.
                oModel.HItemID = Convert.ToInt64(ds.Tables[0].Rows[0]["HItemID"]);                
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        
    }
}
