/*
 * Writes error type records into the Gy_ErrType table from the public oModel, which callers fill
 * before calling AddNew or ModifyByID. Both writers run their statements inside one transaction on
 * the instance's ClsCN. They commit only after the last statement, and on any exception they roll
 * back and rethrow. Records point to a parent through HParentID, and each write clears HEndflag on
 * that parent row. HavParentCode looks for another active row with a given number.
 */
using System;
using System.Data;
using SQLHelper;
using Model;
using DBUtility;
using Pub_Class;
namespace DAL
{
    public class ClsGy_ErrType_Ctl : ClsGy_Base_Ctl
	{
        SQLHelper.ClsCN oCn = new ClsCN();
        /// <summary>
        /// The caller sets this to the record's number before editing; ModifyByID passes it to
        /// h_p_Gy_UpdateNumber alongside the new number.
        /// </summary>
        public string HOldNumber;    
        public Model.ClsGy_ErrType_Model oModel = new ClsGy_ErrType_Model();
        public ClsGy_ErrType_Ctl()
		{
            MvarItemKey="Gy_ErrType";
            MvarReportTitle = "异常类型设置";
            oModel = new ClsGy_ErrType_Model();
		}
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }
        ////////////////////
        //
        //增加新记录
        //
        ////////////////////
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // No HItemID is supplied. Booleans go in as 1 or 0, and text fields pass through
                // SqlText.
                oCn.RunProc("Insert into "+MvarItemKey+ "  "
                    
                    + "(HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HBarCode) "
					+" Values('"+ SqlText(oModel.HNumber) +"','"
					        + SqlText(oModel.HName) +"','"
                            + SqlText(oModel.HHelpCode) + "','"
                            + SqlText(oModel.HShortNumber) + "',"
                            + oModel.HParentID.ToString() +","
                            + oModel.HLevel.ToString() +","

                            + Convert.ToString(oModel.HEndFlag ? 1 : 0) +","
                            + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'"
                            + SqlText(oModel.HRemark) + "','" 
                            + SqlText(oModel.HBarCode) + "')"
                    , ref ClsPub.sExeReturnInfo);

                // Clears the end flag on the row whose HItemID equals HParentID, since that row
                // now has a child. If no row has that id, nothing changes.
                oCn.RunProc("Update "+MvarItemKey+ " set HEndflag=0 where HItemID="+ oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);

                oCn.Commit();
                return true;
            }
            catch (System.Exception ex)
            {
                oCn.RollBack();
                throw ex;
            }
        }
        ////////////////////
        //
        //修改原来的记录
        //
        ////////////////////
        public override bool ModifyByID(Int64 sItemID)
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("Update " + MvarItemKey + " set  "
                    + "HNumber='" + SqlText(oModel.HNumber) + "',"
                    + "HName='" + SqlText(oModel.HName) + "',"
                    + "HShortNumber='" + SqlText(oModel.HShortNumber) + "',"
                    + "HHelpCode='" + SqlText(oModel.HHelpCode) + "',"
                    + "HLevel=" + oModel.HLevel.ToString() + ","
                    + "HParentID=" + oModel.HParentID.ToString() + ","
                    + "HBarCode='" + SqlText(oModel.HBarCode) + "',"
                    + "HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ","
                    + "HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) + ","
                    + "HRemark= '" + SqlText(oModel.HRemark) + "' "
                    + "Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);

                // Both numbers get a trailing dot, e.g. new 02 and old 01 are passed as '02.' and
                // '01.'; a null HOldNumber is passed as '.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(oModel.HNumber) + ".','" + SqlText(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);

                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (System.Exception ex)
            {
                oCn.RollBack();
                throw ex;
            }
        }

        ////
        //判断是否有儿子节点
        public override bool HavParentCode(string sCode,Int64 sItemID)
        {
            try
            {
                DataSet oData;
                // Finds another active row with number sCode. Excluding sItemID keeps a record
                // being edited from matching its own number.
                oData = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID.ToString(),MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oData.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                // Overwrites oModel.HItemID with the first match's id. AddNew ignores HItemID and
                // ModifyByID uses its parameter, so the statements they run are unaffected.
                oModel.HItemID = Convert.ToInt64(oData.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
