/*
 * Writes port rows to Gy_Port from the public oModel, building SQL text and running it on one
 * ClsCN connection. A caller fills oModel, and HOldNumber before an edit, then calls AddNew or
 * ModifyByID. Each wraps its statements in one transaction, commits after the last one, and rolls
 * back and rethrows on any exception. Rows carry the tree columns plus HEngName and HCIQNo.
 * HavParentCode tests whether another active row already holds a number.
 */
using System;
using System.Data;
using Pub_Class;
using SQLHelper;

namespace DAL
{
    public class ClsGy_Port_Ctl:DBUtility.ClsGy_Base_Ctl
    {
        //定义对象
        private ClsCN oCn=new ClsCN();
        public Model.ClsGy_Port_Model oModel = new Model.ClsGy_Port_Model();
        /// <summary>
        /// Number the row had before editing, passed to h_p_Gy_UpdateNumber by ModifyByID; a null
        /// value reaches it as an empty string.
        /// </summary>
        public string HOldNumber;
        public ClsGy_Port_Ctl()
        {
            MvarItemKey = "Gy_Port";
            MvarReportTitle = "港口设置";
            oModel = new Model.ClsGy_Port_Model();
        }

        /// <summary>
        /// Doubles single quotes (O'Neil to O''Neil) so text stays inside a quoted literal; null
        /// becomes an empty string.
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
                // Unlike the department and group inserts, no bar-code column is written here.
                // Booleans go in as 1 or 0.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HEngName,HCIQNo)"
                           + "  Values('" + SqlText(oModel.HNumber) + "','" + SqlText(oModel.HName) + "','" + SqlText(oModel.HHelpCode) + "','"
                           + SqlText(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + "," + oModel.HLevel.ToString() + ","
                           + Convert.ToString(System.Convert.ToInt16(oModel.HEndFlag)) + "," + Convert.ToString(System.Convert.ToInt16(oModel.HStopflag))
                           + ",'" + SqlText(oModel.HRemark) + "','"+SqlText(oModel.HEngName)+"','"+SqlText(oModel.HCIQNo)+"')",
                           ref ClsPub.sExeReturnInfo);


                //更新父节点的是否末级为否
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);

                // Reached only after the insert and the parent's HEndflag=0 update have both run.
                // A parent ID that matches no row leaves that update without effect.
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
        /// Overwrites row sItemID from oModel, then calls h_p_Gy_UpdateNumber and clears the new
        /// parent's HEndflag, all in one transaction.
        /// </summary>
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();

                //更新明细专用
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlText(oModel.HNumber) + "',"
                                       + "HName='" + SqlText(oModel.HName) + "',HShortNumber='" + SqlText(oModel.HShortNumber) + "',HHelpCode='" + SqlText(oModel.HHelpCode) + "',"
                                       +"HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString()
                                       +",HEndflag=" + Convert.ToString(System.Convert.ToInt16(oModel.HEndFlag))
                                       + ",HStopflag=" + Convert.ToString(System.Convert.ToInt16(oModel.HStopflag)) + ",HEngName='" + SqlText(oModel.HEngName) 
                                       + "',HCIQNo='" + SqlText(oModel.HCIQNo)+ "',HRemark= '" + SqlText(oModel.HRemark) + "'"
                                       + " Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);


            
                // Each number is sent with a dot appended, so new 12 and old 10 arrive as '12.'
                // and '10.'. A throw here also rolls back the row update.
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
        /// <summary>
        /// sItemID keeps the edited row out of the search, and stopped rows are never counted as
        /// clashes.
        /// </summary>
        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                DataSet ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID.ToString(), MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0)
                    return false;
                                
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
